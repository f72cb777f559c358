/*
 * Config for RandomBrickMapAffect: the floor unit to place, plus the x and z ranges as start and
 * length. CDPanel has the editor call GetField_unitPName to build a picker over all unit names.
 */
using GS2;
using UnityEngine;

public class RandomBrickMapCD : AffectConfigData
{
    [CDPanel(typeof(Battlehub.RTEditor.ObjSelectEditor), "GetField_unitPName")]
    public string floorUnitPName;
    public RangeInt width = new RangeInt(10, 20);
    public RangeInt depth = new RangeInt(10, 20);

    public RandomBrickMapCD()
    {
        typeName = "RandomBrickMapAffect";
    }

    private object GetField_unitPName()
    {
        return SelectRTOptionHelp.CreateSelectRTOWindowParam(SelectRTOptionHelp.GetAllUnitPName);
    }
}
