/*
 * One side of an arena match. It ties together its army, chosen hero, tunnel, hero, defender and
 * pet units, and the join request it came with.
 */
using ProtoBuf;
using taltalia.enums;

namespace taltalia.model
{
    public abstract class SharedFighter
    {
        public long ID { get; set; }

        public SharedArmy army;

        public SharedHero SelectedHero { get; set; }

        public SharedTunnel Tunnel;

        public SharedArenaUnit HeroUnit { get; set; }
        public SharedArenaUnit defender;

        public SharedArenaUnit Pet;

        public taltalia.network.data.RequestJoinArena JoinData;

        /// <summary>
        /// Adds chips to the army's wallet, and does nothing when no army is attached.
        /// </summary>
        public void AddChip(ChipKind kind, int count)
        {
            if (this.army != null)
            {
                this.army.Wallet.Add(kind, count);
            }
        }
    }
}
