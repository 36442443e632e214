/// <summary>
/// A handler that receives the UpgradeDataSource whose upgrade progress is reported.
/// </summary>
public delegate void UpgradeProgressHandler(UpgradeDataSource source);
