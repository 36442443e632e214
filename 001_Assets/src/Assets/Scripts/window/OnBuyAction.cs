/// <summary>
/// A delegate with no arguments and no result, called for a buy action.
/// </summary>
public delegate void OnBuyAction();
