/// <summary>
/// Describes one music track for a region and scene, with a play chance. The track is enabled only
/// when the template flag equals 1, so 0 or 2 give false.
/// </summary>
public class MusicInfo
{
	public int region;
	public string sceneId;
	public string name;
	public bool enabled;
	public float chance;
	
	public static MusicInfo FromTemplate(StaticInfoTemplate.MusicTemplate template)
	{
		return new MusicInfo
		{
			region = template.rg,
			sceneId = template.sc,
			name = template.nm,
			enabled = (template.ke == 1),
			chance = template.ch
		};
	}
}
