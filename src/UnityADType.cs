/// <summary>
/// Ad placements; the member name is what analytics records.
/// </summary>
public enum UnityADType
{
    FullHp,
    PreProp,
    Double,
    Resurgence,
    SpecialResurgence,
    Slot,
}
