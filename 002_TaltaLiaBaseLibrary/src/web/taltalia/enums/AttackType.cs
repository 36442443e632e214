/*
 * Attack kinds that AbilityLogic.OnDefendEvent receives alongside the incoming damage.
 */
namespace taltalia.enums {
	public enum AttackType {
		MELEE = 0,
		RANGED = 1,
		TRAP = 2
	}
}
