// window and scroll-window content names: the prefab names under GUI/Windows
public static class WindowNames
{
	public const string AssaultWindowContent = "AssaultWindowContent";
	public const string AchieveWindowContent = "AchieveWindowContent";
	public const string ArenaWindow = "ArenaWindow";
	public const string BossEnslaveWindowContent = "BossEnslaveWindowContent";
	public const string ChestsWindowContent = "ChestsWindowContent";
	public const string HeroesWindowContent = "HeroesWindowContent";
	public const string MineWindowContent = "MineWindowContent";
	public const string RaidWindowContent = "RaidWindowContent";
	public const string ReelWindowContent = "ReelWindowContent";
	public const string StorageWindowContentWithPages = "StorageWindowContentWithPages";
	public const string StoreWindowContentWithPages = "StoreWindowContentWithPages";
	public const string StoreWindowContentWithPagesSmall = "StoreWindowContentWithPagesSmall";
}
