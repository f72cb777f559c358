/*
 * Gizmo for a shooter config. Initial places the gizmo at the gun unit's position plus the
 * config's offset and clones the arrow template once per branch angle, rotated about Z from the
 * unit's rotation. Each frame, Update writes the gizmo's offset from the gun back into offsetPos,
 * so moving the gizmo edits the config.
 */
using GS2;
using UnityEngine;
using UnityEngine.UI;

public class ShooterGizmo : MonoBehaviour
{
    public GameObject arrow;
    private ShooterCommonAffectCD shooterCD;
    private Unit gun;

    public void Initial(Unit unit, ShooterCommonAffectCD cd)
    {
        gun = unit;
        shooterCD = cd;
        transform.position = unit.transform.position + cd.offsetPos;
        for(int i = 0; i < cd.branchs.Count; ++i)
        {
            float angle = cd.branchs[i];
            GameObject newArrow = GameObject.Instantiate(arrow);
            newArrow.transform.SetParent(arrow.transform.parent);
            newArrow.transform.localPosition = Vector3.zero;
            newArrow.SetActive(true);
            newArrow.transform.rotation = unit.transform.rotation * Quaternion.Euler(0, 0, angle);
        }
        gameObject.SetActive(true);
    }

    void Update()
    {
        // Initial must run before the first Update, since gun and shooterCD start null.
        shooterCD.offsetPos = transform.position - gun.transform.position;
    }
}
