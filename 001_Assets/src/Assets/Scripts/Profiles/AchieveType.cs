/// <summary>
/// Eleven achievement types; GetItems comes first, with the default value 0.
/// </summary>
public enum AchieveType
{
    GetItems,
    UpgradeItems,
    WinWithPets,
    BeatBoss,
    BeatUnits,
    CashDoubloons,
    ControlMines,
    EnslaveBoss,
    HireUnits,
    InviteHeroes,
    ReachLevel,
}
