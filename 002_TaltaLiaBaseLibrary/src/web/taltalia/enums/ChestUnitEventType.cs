namespace taltalia.enums {
    /// <Summary>сообщение от ботов, что данный сундук больше не активен</Summary>
	public enum ChestUnitEventType {
		PickUp = 0,
		Drop = 1,
		Used = 2
	}
}
