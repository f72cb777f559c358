using System;

/// <summary>
/// Player input events that shooters listen to.
/// </summary>
public class GS2Event : SingleBase<GS2Event>
{
    public event Action playerAttackStartEvent;
    public event Action playerAttackEndEvent;
}
