/// <summary>
/// Scene names kept as string constants; GameDataFilesUpdater loads "App" by literal rather than
/// through app.
/// </summary>
public class Scenes
{
	public const string app = "App";

	public const string empty = "Empty";

	public const string login = "StartLogin";

	public const string videoSplash = "VideoSplash";

	public const string checkOutVersion = "CheckOutVersion";

	public const string preloadCms = "PreloadCms";

	public const string menu = "Menu";

	public const string game = "Game";

	public const string ship = "Ship";
}
