/*
 * Turns this object once at start to follow the first field unit with a fixed unitPName.
 */
using UnityEngine;
using GS2;
public class RotateCtrl : MonoBehaviour {

	void Start () {
        Unit RandomUnit=new Unit();
        foreach (var item in SingletonBehaviour<FieldManager>.Instance.units)
        {
            if (item.unitPName == "39ceca75-8f40-4511-80c4-f79047d26e4e")
            {
                RandomUnit = item;
                break;
            }
        }
        if (RandomUnit)
        {
            // e.g. unit Y 30 gives 120, then -60; unit Y 200 gives 290, kept.
            var OriAngle = RandomUnit.transform.eulerAngles.y + 90;
            if (OriAngle<180) OriAngle -= 180;
            RotateCube(OriAngle);
        }
    }
	private void RotateCube(float angle)
    {
        Quaternion quate = Quaternion.Euler(new Vector3(0, angle , 0));
        // A blend factor of 1 returns the target, so this sets the rotation at once.
        transform.rotation = Quaternion.Lerp(transform.rotation, quate, 1f);
    }
	void Update () {
		
	}
}
