namespace taltalia.enums {
	/// <summary>
	/// Параметр, который изменяет предмет
	/// </summary>
	public enum ItemParamKind {
		None = 0,
		Attack = 1,
		AttackSpeed = 2,
		Hp = 3,
		Armor = 4,
		CritChance = 5,
		Evade = 6,
		CooldownTime = 7,
		Range = 8
	}
}
