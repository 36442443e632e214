/// <summary>
/// A handler told an ability id and the level it has reached.
/// </summary>
public delegate void OnAbilityUpgraded(int abilityId, int level);
