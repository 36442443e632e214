/// <summary>
/// What a buy button does when buying is impossible: enable (0), disable or hide.
/// </summary>
public enum BuyButtonCantBuyBehavior
{
    enable,
    disable,
    hide,
}
