/// <summary>
/// Currency that FlyCoinWin flies to its counter.
/// </summary>
public enum CurrencyEnum
{
    Gold,
    Gem
}
