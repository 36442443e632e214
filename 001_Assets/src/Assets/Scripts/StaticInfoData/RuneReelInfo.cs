/// <summary>
/// Describes one rune reel entry with names, quantity, weight, display and drop chances, type and
/// icon id, all copied from its template.
/// </summary>
public class RuneReelInfo
{
	public int id;
	public string nameEn;
	public string nameRu;
	public float quantity;
	public float weight;
	public float displayChance;
	public int type;
	public float dropChance;
	public int iconId;
	
	public static RuneReelInfo FromTemplate(StaticInfoTemplate.RuneReelTemplate template)
	{
		return new RuneReelInfo
		{
			id = template.id,
			nameEn = template.ne,
			nameRu = template.nr,
			quantity = template.qn,
			weight = template.wg,
			displayChance = template.dc,
			type = template.tp,
			dropChance = template.ch,
			iconId = template.ic
		};
	}
	
	public override string ToString()
	{
		// Labels dropChance as DC, and leaves out nameRu, quantity and iconId.
		return string.Format("id:{0}, name:{1}, weight:{2}, type:{3}, DC:{4}, displayChance:{5}", id, nameEn, weight, type, dropChance, displayChance);
	}
}
