/*
 * Byte-backed values starting at 1, so the zero default matches no member.
 */
namespace taltalia.enums {
	public enum EggPostType : byte {
		facebook = 1,
		twitter = 2,
        instagramm = 3
	}
}
