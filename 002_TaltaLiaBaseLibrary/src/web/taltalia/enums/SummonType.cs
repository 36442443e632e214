namespace taltalia.enums {
	/// <summary>
	/// Тип помещения юнита в слот
	/// </summary>
	public enum SummonType {
		/// <summary>
		/// Помещение наземного юнита
		/// </summary>
		Unit = 0,

		/// <summary>
		/// Помещение питомца
		/// </summary>
		Pet
	}
}
