using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace GS2.UI
{
    /// <summary>
    /// Shows the fields of the selected config, and of a unit config's affects.
    /// </summary>
    public class CDInfoPanelList : MonoBehaviour
    {
        public Text infoText;
        public ShooterGizmo gizmo;

        public void SetCD(BaseConfigData cd)
        {
            StringBuilder sb = new StringBuilder();
            AppendFields(sb, cd);
            UnitConfigData unitCD = cd as UnitConfigData;
            if (unitCD != null)
            {
                foreach (AffectConfigData affectCD in unitCD.affectCDs)
                {
                    AppendFields(sb.AppendLine(), affectCD);
                    // A shooter on the field gets the muzzle handle, which writes its offset back.
                    Unit gun = SingletonBehaviour<FieldManager>.Instance.units.Find(u => u.unitPName == unitCD.pName);
                    if (affectCD is ShooterCommonAffectCD shooterCD && gun != null)
                        gizmo.Initial(gun, shooterCD);
                }
            }
            infoText.text = sb.ToString();
        }

        static void AppendFields(StringBuilder sb, BaseConfigData cd)
        {
            foreach (FieldInfo field in cd.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (field.Name != "affectCDs")
                    sb.AppendLine(field.Name + ": " + field.GetValue(cd));
            }
        }
    }
}
