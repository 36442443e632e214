/// <summary>
/// Pairs a starting resource id with the count copied from its template.
/// </summary>
public class StartResInfo
{
	public int resourceId;
	public int count;
	
	public static StartResInfo FromTemplate(StaticInfoTemplate.StartResTemplate template)
	{
		return new StartResInfo
		{
			resourceId = template.id,
			count = template.cn
		};
	}
}
