/// <summary>
/// Pairs a panel decoration id with one chance value copied from its template.
/// </summary>
public class PanelDecorationInfo
{
	public int id;
	public float chance1;
	
	public static PanelDecorationInfo FromTemplate(StaticInfoTemplate.PanelDecorationTemplate template)
	{
		return new PanelDecorationInfo
		{
			id = template.id,
			chance1 = template.c1
		};
	}
}
