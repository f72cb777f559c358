/*
 * Each Refresh destroys the previous buttons, then clones itemTemplate once per unit config. Each
 * clone is placed under the template's parent, labelled with the config's uName and wired to open
 * that config in ShooterEditPanel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace GS2.UI
{
    /// <summary>
    /// Lists the unit configs, one button each (cloned from itemTemplate); a click opens the config.
    /// </summary>
    public class CDListPanel : MonoBehaviour
    {
        public Button itemTemplate;
        /// <summary>
        /// Holds only the clones made by the last Refresh, so the template itself is never
        /// destroyed.
        /// </summary>
        List<GameObject> items = new List<GameObject>();

        public void Refresh()
        {
            for (int i = 0; i < items.Count; i++)
                Destroy(items[i]);
            items.Clear();
            foreach (UnitConfigData cd in SingleBase<ConfigDataManager>.Instance.units)
            {
                GameObject item = Instantiate(itemTemplate.gameObject);
                item.transform.SetParent(itemTemplate.transform.parent, false);
                item.SetActive(true);
                item.GetComponentInChildren<Text>().text = cd.uName;
                UnitConfigData selected = cd;
                item.GetComponent<Button>().onClick.AddListener(() => ShooterEditPanel.Instance.OpenCDInfoPanel(selected));
                items.Add(item);
            }
        }
    }
}
