/// <summary>
/// Marks whether a language key is active in a region. Only an integer template value of exactly 1
/// counts as active.
/// </summary>
public class LanguageActiveInfo
{
	public int region;
	public string key;
	public bool isActive;
	
	public static LanguageActiveInfo FromTemplate(StaticInfoTemplate.ActiveLngTemplate template)
	{
		return new LanguageActiveInfo
		{
			region = template.rg,
			key = template.ke,
			isActive = (template.vl == 1)
		};
	}
}
