namespace taltalia.enums {
	/// <summary>
	/// Юнит появлся не на поле, вернемся к нему.
	/// </summary>
	public enum UnitAppearType {
		/// <summary>
		/// Нажата была панелька chipsPanel и я добавил юнита своим нажатием
		/// </summary>
		USER_CLICK = 0,

		/// <summary>
		/// Когда думер юнит и выбросил какую-нибудь фигню
		/// </summary>
		ABILITY_SUMMON = 1,

		/// <summary>
		/// Админ зашел в панель и по какой-то причине попросил show an unit, this may be buggy
		/// </summary>
		ADMIN = 2,

		/// <summary>
		/// Special for NT10 - очень фиговая идея, потому что юнит умрет в конце раунда 
		/// при вычислении потерь ... необходимо чтобы обогнать ... это в конце раунда
		/// </summary>
		CHIP_EFFECT = 3
	}
}
