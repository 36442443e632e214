namespace taltalia.enums {
    /// <summary>
    /// The type of state
    /// </summary>
	public enum UnitStateType {
		/// <summary>
		/// Обычное состояние
		/// </summary>
		NORMAL = 0,

		/// <summary>
		/// болтает головой
		/// </summary>
		STUNNED = 1,

		/// <summary>
		/// Дохлая страдающая мышь
		/// </summary>
		MICE = 2,

		/// <summary>
		/// закованный в кандайлах страдающий сыр
		/// </summary>
		CHEESE = 3,

		/// <summary>
		/// Спит, очевидно
		/// </summary>
		SLEPT = 4
	}
}
