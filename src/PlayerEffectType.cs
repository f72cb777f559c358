/// <summary>
/// Kind of a merge item (the Item table's type column); the values follow the five racket effects.
/// </summary>
public enum PlayerEffectType
{
    Hp = 1,
    Recover = 2,
    Width = 3,
    Speed = 4,
    Length = 5
}
