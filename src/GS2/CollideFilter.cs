using GS2;

public static class CollideFilter
{
    /// <summary>
    /// Whether a contact between self and other may give affects; a contact with no unit never does.
    /// </summary>
    public static bool CanCollideFilter(string filterName, Unit self, Unit other)
    {
        return other != null;
    }
}
