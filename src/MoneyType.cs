/// <summary>
/// The two currencies; ShopManager pays shop income as Gold.
/// </summary>
public enum MoneyType
{
    Gold,
    Diamond
}
