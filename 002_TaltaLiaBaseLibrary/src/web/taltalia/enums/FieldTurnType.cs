/*
 * Field turn kinds; Turn is zero, so it is the default.
 */
namespace taltalia.enums {
	public enum FieldTurnType {
		Turn = 0,
		Collector = 1
	}
}
