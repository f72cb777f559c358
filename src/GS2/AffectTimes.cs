/// <summary>
/// Passed along with affect data; no affect reads it yet.
/// </summary>
public class AffectTimes
{
}
