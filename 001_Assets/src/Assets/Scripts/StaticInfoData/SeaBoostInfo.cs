/// <summary>
/// Describes a sea booster's effect values, quantity and price. FromTemplate casts the template
/// price to int and wraps it as a Teeth ResourceCount, so the price is always counted in Teeth.
/// </summary>
public class SeaBoostInfo
{
	public int id;
	public string nameEn;
	public string nameRu;
	public float duration;
	public float damage;
	public float freezeTime;
	public float slowQuality;
	public float quantity;
	public ResourceCount price;
	
	public static SeaBoostInfo FromTemplate(StaticInfoTemplate.SeaBoostTemplate template)
	{
		return new SeaBoostInfo
		{
			id = template.id,
			nameEn = template.ne,
			nameRu = template.nr,
			duration = template.du,
			damage = template.dm,
			freezeTime = template.ft,
			slowQuality = template.sq,
			quantity = template.qn,
			price = new ResourceCount(ResourceKind.Teeth, (int)template.pr)
		};
	}
}
