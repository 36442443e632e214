/*
 * Matches fighters into games. Fighters wait in a shared dictionary, and as soon as two are
 * waiting, the first two entries are paired into a new ArenaGame and removed from the pool. A
 * fighter can also be put straight into a game against a generated bot. Created games are tracked
 * in activeGames until OnGameEnd removes them. TryJoin and OnOut take the same lock on ticket, so
 * pool changes from those two paths never interleave.
 */
namespace ixdatra.model
{
    using ixdatra.enums;
    using taltalia.cms.server;
    using taltalia.enums;
    using taltalia.interfaces;
    using taltalia.model;
    using taltalia.network.data;
    using ExitGames.Logging;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.CompilerServices;

    public class ArenaPool
    {
        private readonly ILogger log = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Waiting fighters keyed by their ID. A fighter stays here until it is paired or OnOut
        /// removes it.
        /// </summary>
        public Dictionary<long, Fighter> fighters = new Dictionary<long, Fighter>();
        private List<ArenaGame> activeGames = new List<ArenaGame>();
        /// <summary>
        /// Lock object that TryJoin and OnOut use to guard fighters.
        /// </summary>
        private object ticket = new object();

        public ArenaPool()
        {
        }

        private Fighter CreateBot()
        {
            // The bot's ID and its army's OwnerID are the same fixed value, so every bot created
            // here has the same ID.
            return new Fighter { 
                ID = 0x499602d2L, 
                army = new SharedArmy { OwnerID = 0x499602d2L }, 
                IsBOT = true, 
                Tower = new CMSTower { HP = 500, Armor = 100.0, Level = 1 }
             };
        }

        private void CreateGame(Fighter fighter1, Fighter fighter2)
        {
            // The game receives this pool, which lets it report back through OnGameEnd.
            ArenaGame item = new ArenaGame(fighter1, fighter2, this);
            item.ScheduleReadyTimeout();
            this.activeGames.Add(item);
            this.log.InfoFormat("CreatedGame: {0} vs. {1}", new object[] { fighter1.ID, fighter2.ID });
        }

        public void CreateGameWithBot(Fighter fighter)
        {
            this.CreateGame(fighter, this.CreateBot());
        }

        public void OnGameEnd(ArenaGame game)
        {
            this.activeGames.Remove(game);
        }

        public void OnOut(long fighterId)
        {
            lock (this.ticket)
            {
                // Removing an ID that is not in the pool does nothing.
                if (this.fighters.ContainsKey(fighterId))
                {
                    this.fighters.Remove(fighterId);
                }
            }
        }

        public void TryJoin(Fighter fighter)
        {
            lock (this.ticket)
            {
                // A duplicate join sends ALREADY_JOINED_POOL and leaves the stored fighter in
                // place. The pairing check below still runs.
                if (!this.fighters.ContainsKey(fighter.ID))
                {
                    this.fighters.Add(fighter.ID, fighter);
                    // Size is the count after adding, so the second fighter to join is told 2 just
                    // before being paired.
                    fighter.SendData(new IData[] { new PlayerStatusData {
                        Status = PlayerStatus.JOINED_POOL,
                        Size = this.fighters.Count
                    }
                 });
                }
                else
                {
                    fighter.SendData(new IData[] { new PlayerStatusData {
                        Status = PlayerStatus.ALREADY_JOINED_POOL,
                        Size = this.fighters.Count
                    }
                 });
                }
                // Two waiting fighters are matched in the same call. Pairing takes the first two
                // entries in the dictionary's enumeration order, not an explicit join order.
                if (this.fighters.Count >= 2)
                {
                    KeyValuePair<long, Fighter> pair = this.fighters.ElementAt<KeyValuePair<long, Fighter>>(0);
                    KeyValuePair<long, Fighter> pair2 = this.fighters.ElementAt<KeyValuePair<long, Fighter>>(1);
                    this.CreateGame(pair.Value, pair2.Value);
                    this.fighters.Remove(pair.Key);
                    this.fighters.Remove(pair2.Key);
                }
            }
        }

        public List<ChipKind> Chips { get; internal set; }

        public int ID { get; internal set; }

        public int HammerRate { get; internal set; }
    }
}
