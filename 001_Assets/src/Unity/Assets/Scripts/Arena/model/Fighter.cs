/*
 * Holds the server-side state of one player in an arena: the client connection, the current game,
 * the army's units and chip wallet, and progress counters. SetGame attaches a game and moves the
 * peer into the ARENA_GAME state. CleanUp detaches the game, empties the wallet, drops the pet and
 * returns the peer to ARENA. The summon helpers compare each unit's SummonCosts against the
 * wallet, and ReduceChips pays those costs.
 */
namespace ixdatra.model
{
    using ixdatra.enums;
    using ixdatra.network;
    using taltalia.cms.server;
    using taltalia.enums;
    using taltalia.interfaces;
    using taltalia.model;
    using taltalia.network.data;
    using ExitGames.Logging;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.CompilerServices;

    public class Fighter : SharedFighter
    {
        private readonly ILogger log = LogManager.GetCurrentClassLogger();
        public int FailedTurns;
        public SharedRankedFighter rank;
        public string RewardTaken = "none";

        public Fighter()
        {
        }

        /// <summary>
        /// Reverses SetGame. The army, wallet and connection checks let it run on a fighter that
        /// lacks any of them.
        /// </summary>
        public void CleanUp()
        {
            this.Game = null;
            if ((base.army != null) && (base.army.Wallet != null))
            {
                base.army.Wallet.Clear();
            }
            if (this.Connection != null)
            {
                this.Connection.SetState(PeerState.ARENA);
            }
            base.Pet = null;
            this.IsReady = false;
        }

        /// <summary>
        /// True when the wallet holds every cost multiplied by count. A unit with no costs always
        /// passes, since All over an empty set returns true.
        /// </summary>
        public bool CanSummon(SharedServerUnit unit, int count = 1)
        {
            return unit.SummonCosts.All<KeyValuePair<ChipKind, int>>(delegate (KeyValuePair<ChipKind, int> e) {
                return base.army.Wallet.IsEnought(e.Key, e.Value * count);
            });
        }

        /// <summary>
        /// For each unit type, counts how many copies the current wallet could pay for by testing
        /// 1, 2, 3 copies until one fails. Each type is tested against the full wallet, so the
        /// total can exceed what the wallet covers for all types together. Example: Count 3, a cost
        /// of 10 of one chip and 25 held: 1 copy (10) and 2 copies (20) pass, 3 copies (30) fails,
        /// adding 2.
        /// </summary>
        public int GetSummonableUnitCount()
        {
            int summonableCount = 0;
            if ((base.army != null) && (base.army.Units != null))
            {
                foreach (SharedServerUnit unit in base.army.Units.Values)
                {
                    if (unit.Count > 0)
                    {
                        for (int i = 0; i < unit.Count; i++)
                        {
                            if (this.CanSummon(unit, i + 1))
                            {
                                summonableCount++;
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                }
            }
            return summonableCount;
        }

        public SharedArenaUnit GetMyMainUnit()
        {
            return base.defender;
        }

        /// <summary>
        /// Returns null for an unknown id instead of throwing.
        /// </summary>
        public SharedServerUnit GetUnit(int id)
        {
            return (!base.army.Units.ContainsKey(id) ? null : base.army.Units[id]);
        }

        public int GetTotalUnitCount()
        {
            int totalCount = 0;
            if ((base.army != null) && (base.army.Units != null))
            {
                foreach (SharedServerUnit unit in base.army.Units.Values)
                {
                    totalCount += unit.Count;
                }
            }
            return totalCount;
        }

        /// <summary>
        /// The counters live on JoinData, so nothing is counted without it. A win adds to both
        /// TotalGames and WinCount.
        /// </summary>
        public void IncreaseGames(bool win = false)
        {
            if (base.JoinData != null)
            {
                base.JoinData.TotalGames++;
                if (win)
                {
                    base.JoinData.WinCount++;
                }
            }
        }

        /// <summary>
        /// True as soon as one unit with copies left can be summoned once. A type with Count 0 is
        /// never tested.
        /// </summary>
        public bool IsCanSummonAnyOfWalletUnits()
        {
            foreach (SharedServerUnit unit in from u in base.army.Units.Values
                where u.Count > 0
                select u)
            {
                if (this.CanSummon(unit, 1))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True when at least one unit type has copies left, whatever its cost.
        /// </summary>
        public bool IsUnitsExists()
        {
            return (from u in base.army.Units.Values
                where u.Count > 0
                select u).Count<SharedServerUnit>() > 0;
        }

        /// <summary>
        /// Pays the cost of a single copy by subtracting each chip kind once. It does no balance
        /// check of its own.
        /// </summary>
        public void ReduceChips(SharedServerUnit unit)
        {
            using (Dictionary<ChipKind, int>.Enumerator costs = unit.SummonCosts.GetEnumerator())
            {
                while (costs.MoveNext())
                {
                    KeyValuePair<ChipKind, int> cost = costs.Current;
                    base.army.Wallet.Reduce(cost.Key, cost.Value);
                }
            }
        }

        /// <summary>
        /// Without a connection the data is dropped with no error, and SendError behaves the same
        /// way.
        /// </summary>
        public void SendData(params IData[] data)
        {
            if (this.Connection != null)
            {
                this.Connection.SendData(data);
            }
        }

        public void SendError(ErrorCode err, int sub1 = 0, int sub2 = 0)
        {
            if (this.Connection != null)
            {
                this.Connection.SendError(err, sub1, sub2);
            }
        }

        public void SetConnection(ClientPeer peer)
        {
            this.Connection = peer;
        }

        public void SetGame(ArenaGame game)
        {
            this.Game = game;
            if (this.Connection != null)
            {
                this.Connection.SetState(PeerState.ARENA_GAME);
            }
        }

        public ClientPeer Connection { get; private set; }

        public long Power { get; internal set; }

        public bool IsNew { get; internal set; }

        public DateTime TimeCreated { get; internal set; }

        public DateTime TimeLoggedOff { get; internal set; }

        public List<SharedClientUnit> SelectedUnits { get; internal set; }

        public int Level { get; internal set; }

        public int GamesTotal { get; internal set; }

        public int GamesWon { get; internal set; }

        public Hero Hero { get; internal set; }

        public bool IsBOT { get; internal set; }

        public bool IsReady { get; internal set; }

        public ArenaGame Game { get; internal set; }

        public CMSTower Tower { get; internal set; }
    }
}
