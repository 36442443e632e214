namespace taltalia.enums {
    /// <summary>
    /// Данные типа используемые в ArenaBeard
    /// </summary>
    public enum ArenaUnitType {
		UNIT = 0,
		GATE = 1,
		HERO = 2,
		PET = 3,
		BOSS = 4,
		CHEST = 5,
		CLOUD = 6
	}
}
