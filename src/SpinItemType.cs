/// <summary>
/// The prizes of the lucky wheel.
/// </summary>
public enum SpinItemType
{
    Lucky,
    Coin50,
    Coin100,
    Coin150,
    Coin200,
    NoAds3Day
}
