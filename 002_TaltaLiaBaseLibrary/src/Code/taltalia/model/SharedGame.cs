/*
 * Abstract game session that ability code works against. Subclasses supply combat hooks, unit
 * queries, unit creation, spawning and removal, wallet and fighter lookups, broadcasting,
 * collection turns and unit ID allocation. The base class itself only keeps a shared list of
 * ability events.
 */
using System.Collections.Generic;
using taltalia.abilities;
using taltalia.abilities.events;
using taltalia.abilities.logic;
using taltalia.enums;
using taltalia.field;
using taltalia.interfaces;
using taltalia.network.data;
using taltalia.utils;
using Constants = taltalia.utils.Constants;

namespace taltalia.model
{
    public abstract class SharedGame
    {
        /// <summary>
        /// Public and mutable; AddAbilityEvent appends to it, and overrides of AddAbilityEvent may
        /// do more.
        /// </summary>
        public List<AbilityEvent> abilityEvents = new List<AbilityEvent>();

        public abstract void OnUnitAttack(SharedArenaUnit initiator, SharedArenaUnit target, double damage, AttackType type, bool normalAttack = false);
        public abstract void OnUnitHeal(SharedArenaUnit target, double healAmount);
        public abstract void OnUnitReduceHP(SharedArenaUnit target, double hp);

        public abstract List<SharedArenaUnit> GetAllEnemyUnits(long ownerID, ArenaUnitType type);
        public abstract List<SharedArenaUnit> GetFriendlyUnits(long ownerID);
        public abstract List<SharedArenaUnit> GetAllUnits();

        /// <summary>
        /// Created units default to upgrade level 1 and type UNIT.
        /// </summary>
        public abstract SharedArenaUnit CreateUnit(long ownerId, int templateId, int upgradeLevel = 1, ArenaUnitType unitType = ArenaUnitType.UNIT);
        /// <summary>
        /// The appear type defaults to ABILITY_SUMMON unless a caller passes another.
        /// </summary>
        public abstract void SpawnUnit(SharedArenaUnit unit, int distance, UnitAppearType uat = UnitAppearType.ABILITY_SUMMON);
        public abstract void RemoveUnits(List<int> list);
        public abstract void RemoveUnits(params int[] ids);

        public abstract HeroAbilityUpgradeTemplate GetAbilityUpgrade(SharedArenaUnit unit, int abilityId);

        public abstract SharedArenaUnit GetUnit(int id);
        public abstract SharedArenaUnit GetDeadUnit(int id, bool remove = false);

        public abstract SharedWallet GetOpponentWallet(long myself);
        public abstract SharedWallet GetWallet(long id);

        /// <summary>
        /// Takes any number of messages, each of which can build its own payload through
        /// IData.BuildMe.
        /// </summary>
        public abstract void BroadcastData(params IData[] dataArray);

        public abstract int DoCollectionTurn(ChipKind kind, long fighterID, int max);

        public virtual void AddAbilityEvent(AbilityEvent evt)
        {
            this.abilityEvents.Add(evt);
        }

        public abstract SharedFighter GetFighter(long id);

        public abstract int getNextUnitId();

        
    }
}
