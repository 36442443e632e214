/// <summary>
/// Pairs a storage sale id with a quantity and a price copied from its template.
/// </summary>
public class SellStorageInfo
{
	public int id;
	public float quantity;
	public float price;
	
	public static SellStorageInfo FromTemplate(StaticInfoTemplate.SellStorageTemplate template)
	{
		return new SellStorageInfo
		{
			id = template.id,
			quantity = template.qn,
			price = template.pr
		};
	}
}
