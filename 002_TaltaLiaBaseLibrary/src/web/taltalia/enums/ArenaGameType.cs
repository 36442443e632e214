namespace taltalia.enums {
    public enum ArenaGameType {
		multiplayer = 0, //поиск соперника по матчмейкинг
		singleplayer = 1 //быстрая игра с ботом
	}
}
