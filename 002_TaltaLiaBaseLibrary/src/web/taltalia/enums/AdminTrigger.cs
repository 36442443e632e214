namespace taltalia.enums {
	/// <summary>
	/// The type of admin log in
	/// </summary>
	public enum AdminTrigger {
		/// <summary>
		/// Добавить все коллекционные предметы в ваш кабинет с заморозкой коллекции
		/// </summary>
		AddAllCollectableItems = 0,
		/// <summary>
		/// Убрать задержку при попытке отправления инвайтов на одного друга, 
		/// что позволит протестировать систему инвайтов. 
		/// А также начисляет награду за записи друга
		/// </summary>
		ClearFriendInviteDelay = 1,
		/// <summary>
		/// Set Facebook current main collection count of items
		/// </summary>
		TwistMainCollection = 2,
		/// <summary>
		/// Set Facebook current support collection count of items
		/// </summary>
		TwistSupportCollection = 3,
		/// <summary>
		/// Добавить Игрока в Арена пул и если найден напарник запустить быструю 
		/// игру с ним при помощи бота, если не найден - будем ожидать пока первый
		/// игрок не наберет вторая система сама подключит бота в этом случае
		/// </summary>
		JoinArenaWithBot = 4,
		/// <summary>
		/// Суммонится юнит послав запрос роботу через 3й сервер
		/// </summary>
		SummonMyUnitByBot = 5,

		AdminSummonPet = 6,

		/// <summary>
		/// Адмнский вызов юнита для указанного игрока
		/// </summary>
		AdminSummonUnit = 7
    }
}
