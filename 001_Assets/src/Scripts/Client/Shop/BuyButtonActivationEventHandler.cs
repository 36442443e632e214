/// <summary>
/// A handler told which BuyButton changed and whether it is now activated.
/// </summary>
public delegate void BuyButtonActivationEventHandler(BuyButton sender, bool isActivated);
