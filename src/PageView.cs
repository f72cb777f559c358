using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace GS2Module
{
    /// <summary>
    /// Horizontal pager on the level-name ScrollRect, one page per level of the current chapter.
    /// A swipe turns one page; a short drag springs back. Turning to a page makes its level the
    /// current one and has SelectLevelUI switch the selection. Locked levels cannot be paged to.
    /// </summary>
    public class PageView : MonoBehaviour, IBeginDragHandler, IEndDragHandler
    {
        [Header("翻页滑动距离")]
        public float swipeDistance = 50f;
        public float smoothing = 8f;

        private int pageIndex = -1;
        private float targetPos;
        private bool isDrag;
        private float dragStartX;

        /// <summary>
        /// Jumps to the level with this 1-based OrderId in the chapter.
        /// </summary>
        public void InitLevelByMaxLevelId(int orderId)
        {
            PageTo(orderId - 1);
            GetComponent<ScrollRect>().horizontalNormalizedPosition = targetPos;
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            isDrag = true;
            dragStartX = eventData.position.x;
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            isDrag = false;
            float dx = eventData.position.x - dragStartX;
            // Dragging left shows the next level.
            if (dx <= -swipeDistance)
            {
                PageTo(pageIndex + 1);
            }
            else if (dx >= swipeDistance)
            {
                PageTo(pageIndex - 1);
            }
        }

        void Update()
        {
            if (isDrag)
                return;
            ScrollRect rect = GetComponent<ScrollRect>();
            rect.horizontalNormalizedPosition = Mathf.Lerp(rect.horizontalNormalizedPosition, targetPos, Time.deltaTime * smoothing);
        }

        void PageTo(int index)
        {
            List<LevelDataCsv> levels = LevelDataMgr.instance.GetCurrentChapterDataList();
            int lastOpen = 0;
            for (int i = 0; i < levels.Count; i++)
            {
                if (levels[i].ID <= GamePlayerInfo.Instance.PlayerMaxCanPlayLevel)
                {
                    lastOpen = i;
                }
            }
            index = Mathf.Clamp(index, 0, lastOpen);
            targetPos = levels.Count > 1 ? (float) index / (levels.Count - 1) : 0f;
            if (index == pageIndex)
                return;

            pageIndex = index;
            GameGlobal.CurrentLevelID = levels[index].ID;
            SelectLevelUI.Instance.ChangeLevelStateByIndex(index);
        }
    }
}
