/*
 * Pool statuses numbered from 1; later members take 2, 3 and 4 implicitly.
 */
namespace taltalia.enums {
	public enum PlayerStatus {
		ALREADY_JOINED_POOL = 1,

		JOINED_POOL,

		LEAVED_POOL,

		ADMIN_CLEARED_ALL_FRIEND_INVITES
	}
}
