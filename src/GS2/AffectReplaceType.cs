public enum AffectReplaceType
{
    None,
    /// <summary>A new affect of this class replaces the one the unit has.</summary>
    OnlyOne,
}
