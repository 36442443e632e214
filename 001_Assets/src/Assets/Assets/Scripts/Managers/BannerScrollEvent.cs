/// <summary>
/// A delegate with no arguments and no result, for banner scroll notifications.
/// </summary>
public delegate void BannerScrollEvent();
