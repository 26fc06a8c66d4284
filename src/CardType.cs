/// <summary>
/// The kinds of card; CardVizualizer's background sprites follow this order.
/// </summary>
public enum CardType
{
    Player,
    Portal,
    BonusCard
}
