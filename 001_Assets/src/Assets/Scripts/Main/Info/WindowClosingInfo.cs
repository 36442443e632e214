/// <summary>
/// Copies one window-closing row, renaming tr to torsionChance and ct to cuttingChance.
/// </summary>
public class WindowClosingInfo
{
	public int id;
	public float torsionChance;
	public float cuttingChance;

	public static WindowClosingInfo FromTemplate(StaticInfoTemplate.WindowClosingTemplate template)
	{
		return new WindowClosingInfo
		{
			id = template.id,
			torsionChance = template.tr,
			cuttingChance = template.ct
		};
	}
}
