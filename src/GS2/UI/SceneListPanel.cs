/*
 * Writes one line per unit on the field (unitID, object name, unitPName) into listText; each
 * Refresh replaces the whole text.
 */
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace GS2.UI
{
    /// <summary>
    /// Lists the units on the field.
    /// </summary>
    public class SceneListPanel : MonoBehaviour
    {
        public Text listText;

        public void Refresh()
        {
            StringBuilder sb = new StringBuilder();
            foreach (Unit unit in SingletonBehaviour<FieldManager>.Instance.units)
                sb.AppendLine(unit.unitID + " " + unit.name + " " + unit.unitPName);
            listText.text = sb.ToString();
        }
    }
}
