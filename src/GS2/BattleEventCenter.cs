using System;
using GS2;

/// <summary>
/// Units entering and leaving the field (raised by FieldManager).
/// </summary>
public static class BattleEventCenter
{
    public static Action<Unit> OnUnitEnter;
    public static Action<Unit> BeforeUnitExit;
}
