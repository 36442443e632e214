/// <summary>
/// A handler told an ability id and whether that ability is now selected.
/// </summary>
public delegate void OnAbilitySelected(int abilityId, bool isSelected);
