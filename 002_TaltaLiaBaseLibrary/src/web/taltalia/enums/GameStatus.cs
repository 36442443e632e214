/*
 * Game statuses; PlayerTurn takes 1 implicitly, between the explicit 0 and 2.
 */
namespace taltalia.enums {
	public enum GameStatus {
		AnimationDelay = 0,
		PlayerTurn,
		None=2
	}
}
