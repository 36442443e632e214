/// <summary>
/// One upgrade step: its id, level, price, a last-step flag and the raw source data.
/// </summary>
public struct GenericUpgradeData
{
	public string upgradeId;
	public int level;
	public ResourceCount price;
	public bool isLast;
	public object origData;
}
