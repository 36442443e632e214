/*
 * Shared ArenaService whose OnGameEnd hook does nothing; the public constructor still allows other
 * instances to be made.
 */
using ixdatra.model;

namespace ixdatra.service
{
	public class ArenaService
	{
		
		private static readonly ArenaService instance = new ArenaService();
		
		public static ArenaService Instance()
		{
			return instance;
		}

		public ArenaService() {}

		public void OnGameEnd(ArenaGame arenaGame) {}
	}
}
