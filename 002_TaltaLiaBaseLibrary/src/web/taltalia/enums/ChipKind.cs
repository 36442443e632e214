namespace taltalia.enums {
    /// <summary>
    /// The kind of chip
    /// </summary>
		public enum ChipKind {
        None = -1,

        /// <summary>
        /// Синяя
        /// </summary>
        Blue = 100,
		
        /// <summary>
        /// Зеленя
        /// </summary>
        Green = 101,
		
        /// <summary>
        /// Фиолетовая
        /// </summary>
        Purple = 102,
		
	    /// <summary>
	    /// Красная
	    /// </summary>
        Red = 103,

        /// <summary>
        /// Красная особая
        /// </summary>
        RedSpecial = 104,
		
        /// <summary>
        /// Пустая ячейка
        /// </summary>
        Empty = 105,

        /// <summary>
        /// Сундук
        /// </summary>
        Chest = 106,

        /// <summary>
        /// Дрим Маромм
        /// </summary>
        Dreaminess = 107,

		/// <summary>
		/// Стрелка
		/// </summary>
		Arrow = 201,

		/// <summary>
		/// Бомба
		/// </summary>
		Bomb = 202,

		/// <summary>
		/// Молния
		/// </summary>
		Lightning = 203,

		/// <summary>
		/// Хаммер
		/// </summary>
		Hammer = 204,

        #region bonus chips
        BlueBonus = 205,
        GreenBonus,
        PurpleBonus,
        RedBonus,
        /// <summary>
        /// Каска
        /// </summary>
        HelmetBonus,
        /// <summary>
        /// Труба
        /// </summary>
        PipeBonus,
        /// <summary>
        /// Неопознанный бонус = УЛЕЙ
        /// </summary>
        BonusDreaminess,
        /// <summary>
        /// Сундук в бонус
        /// </summary>
        BonusChest,
        #endregion

        /// <summary>
        /// Бонус преобразования красной фишки в молнию сглона
        /// </summary>
        LightningToUnit
	}
}
