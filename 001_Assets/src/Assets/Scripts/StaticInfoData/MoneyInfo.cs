/// <summary>
/// Describes a purchasable pack of Teeth together with its store purchase ids.
/// </summary>
public class MoneyInfo
{
	public int id;
	public int teethCount;
	public string applePurchaseId;
	public string googlePurchaseId;

	public string getPurchaseId()
	{
		// Returns the Google id unconditionally.
		return googlePurchaseId;
	}

	public ResourceCount getResource()
	{
		// Wraps teethCount as a Teeth amount; for example, 50 gives (Teeth, 50).
		return new ResourceCount(ResourceKind.Teeth, teethCount);
	}

	public static MoneyInfo FromTemplate(StaticInfoTemplate.MoneyTemplate template)
	{
		return new MoneyInfo
		{
			id = template.id,
			teethCount = template.cn,
			applePurchaseId = template.ap,
			googlePurchaseId = template.gp
		};
	}
}
