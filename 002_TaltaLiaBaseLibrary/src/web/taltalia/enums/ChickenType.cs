/*
 * Chicken kinds; none is zero, so unset fields default to it.
 */
namespace taltalia.enums {
	public enum ChickenType {
		none,
		facebook,
		twitter,
        instagramm,
        bonus1,
        bonus2
	}
}
