/*
 * Keeps the field's unit list, looks units up by id, and raises the enter and exit events.
 */
using System.Collections.Generic;
using GS2;

/// <summary>
/// The units on the field.
/// </summary>
public class FieldManager : SingletonBehaviour<FieldManager>
{
    public List<Unit> units = new List<Unit>();

    public Unit GetUnit(int unitID)
    {
        for (int i = 0; i < units.Count; i++)
        {
            if (units[i].unitID == unitID)
                return units[i];
        }
        return null;
    }

    public void AddUnit(Unit unit)
    {
        units.Add(unit);
        // Enter listeners run after the add, so they can find the unit.
        if (BattleEventCenter.OnUnitEnter != null) BattleEventCenter.OnUnitEnter(unit);
    }

    public void RemoveUnit(Unit unit)
    {
        if (!units.Contains(unit))
            return;
        // Exit listeners run while the unit is still listed.
        if (BattleEventCenter.BeforeUnitExit != null) BattleEventCenter.BeforeUnitExit(unit);
        units.Remove(unit);
    }
}
