/*
 * Keeps a fixed pool of row clones and binds them to whichever rows are in view. InitRendererList
 * must run first: it creates ceil(view height / row height) + 1 inactive clones and sets the
 * select and update handlers on every clone. SetDataProvider returns all shown clones to the pool,
 * builds one rect per data row, sizes the content and renders. From then on, Update calls
 * UpdateRender each frame, which frees the rows that have scrolled out and binds free clones to
 * the rows that have come in, keyed by row index in shownItems.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Recycling vertical list on a ScrollRect's content (the parent is the view). It keeps only
/// enough clones of the row prefab to cover the view, and rebinds them to the rows that come into
/// view as the content scrolls. Row i sits i row-heights below the top of the content.
/// </summary>
public class VerticalLoopListRenderer : MonoBehaviour
{
    private RectTransform content;
    private RectTransform view;
    private float cellHeight;
    private IList dataProvider;
    private VerticalLoopListRect[] rects = new VerticalLoopListRect[0];
    private readonly List<VerticalLoopListItem> freeItems = new List<VerticalLoopListItem>();
    private readonly Dictionary<int, VerticalLoopListItem> shownItems = new Dictionary<int, VerticalLoopListItem>();

    public void InitRendererList(Action<VerticalLoopListItem> onSelect, Action<VerticalLoopListItem> onUpdate, GameObject renderPrefab)
    {
        // Only the first call creates the pool. Later calls only replace the handlers on the
        // clones that already exist.
        if (!content)
        {
            content = transform as RectTransform;
            view = transform.parent as RectTransform;
            cellHeight = (renderPrefab.transform as RectTransform).rect.height;
            // This is one clone more than fits. With a 500 high view and 100 high rows, 5 + 1 = 6
            // clones, because a view scrolled part way shows parts of 6 rows.
            int count = Mathf.CeilToInt(view.rect.height / cellHeight) + 1;
            for (int i = 0; i < count; i++)
            {
                VerticalLoopListItem item = Instantiate(renderPrefab, transform).GetComponent<VerticalLoopListItem>();
                item.gameObject.SetActive(false);
                freeItems.Add(item);
            }
        }
        foreach (VerticalLoopListItem item in AllItems())
        {
            item.OnSelectHandler = onSelect;
            item.OnUpdateHandler = onUpdate;
        }
    }

    public void SetDataProvider(IList data)
    {
        dataProvider = data;
        // Returning every shown clone first makes the next UpdateRender bind the new data from
        // scratch.
        foreach (VerticalLoopListItem item in shownItems.Values)
        {
            item.gameObject.SetActive(false);
            freeItems.Add(item);
        }
        shownItems.Clear();
        rects = new VerticalLoopListRect[data.Count];
        for (int i = 0; i < rects.Length; i++)
        {
            rects[i] = new VerticalLoopListRect(0, i * cellHeight, 1, cellHeight, i);
        }
        // The content is as tall as all the rows, e.g. 20 rows of 100 gives 2000, so the
        // ScrollRect can reach the last row.
        content.sizeDelta = new Vector2(content.sizeDelta.x, data.Count * cellHeight);
        UpdateRender();
    }

    void Update()
    {
        // Nothing renders until SetDataProvider has set the data and built the rects.
        if (dataProvider != null)
        {
            UpdateRender();
        }
    }

    /// <summary>
    /// Frees the rows that left the view, then binds free clones to the rows in view.
    /// </summary>
    private void UpdateRender()
    {
        Rect viewRect = new Rect(0, content.anchoredPosition.y, 1, view.rect.height);
        // The keys are collected first because shownItems cannot be changed while it is being
        // enumerated.
        List<int> gone = new List<int>();
        foreach (KeyValuePair<int, VerticalLoopListItem> pair in shownItems)
        {
            if (!rects[pair.Key].Overlaps(viewRect))
            {
                gone.Add(pair.Key);
            }
        }
        foreach (int i in gone)
        {
            shownItems[i].gameObject.SetActive(false);
            freeItems.Add(shownItems[i]);
            shownItems.Remove(i);
        }
        // The loop stops when the pool runs out. Any rows in view past that point stay unbound
        // until a clone is freed.
        for (int i = 0; i < rects.Length && freeItems.Count > 0; i++)
        {
            if (shownItems.ContainsKey(i) || !rects[i].Overlaps(viewRect))
            {
                continue;
            }
            VerticalLoopListItem item = freeItems[freeItems.Count - 1];
            freeItems.RemoveAt(freeItems.Count - 1);
            shownItems.Add(i, item);
            item.gameObject.SetActive(true);
            (item.transform as RectTransform).anchoredPosition = new Vector2(0, -i * cellHeight);
            item.SetData(dataProvider[i]);
        }
    }

    /// <summary>
    /// This yields every clone, free or shown, so the handlers set in InitRendererList reach all of
    /// them.
    /// </summary>
    private IEnumerable<VerticalLoopListItem> AllItems()
    {
        foreach (VerticalLoopListItem item in freeItems)
        {
            yield return item;
        }
        foreach (VerticalLoopListItem item in shownItems.Values)
        {
            yield return item;
        }
    }
}
