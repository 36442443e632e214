/*
 * Runtime state of one unit in an arena fight. Ten properties form the serialized contract, while
 * the public fields hold local battle state such as minions, skills, counters and carry links.
 * Effects drive the derived stats: GetAttackDamage, GetArmor and GetSuccessSkillRate each add
 * per-effect modifiers to a base of 1 and scale the raw stat by the result. Carrying is a two-way
 * link between a unit and a chest unit; SetCarrying makes it and ClearCarryingData breaks it.
 * Skills react to spawning through OnEventSummoned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;
using taltalia.enums;
using taltalia.cms.server;
using taltalia.cms;
using taltalia.model.holder;
using taltalia.utils;
using taltalia.abilities;
using taltalia.abilities.logic;

namespace taltalia.model
{
    [ProtoContract]
    public class SharedArenaUnit
    {
        public int TemplateUpgradeLevel;

        public RageAbilityData rageData;

        public int attackCounter;

        public int deadCount;

        public List<SharedArenaUnit> minions;

        public int DistanceSpawned;

        public int OneTimeFlag;

        public int EvadeChance;

        public int CritChance;

        /// <summary>
        /// Chest unit this unit holds; that chest's CarryingMe points back here while the link
        /// lasts.
        /// </summary>
        public SharedArenaUnit CarryingChest;

        /// <summary>
        /// Unit holding this one, or null when it is not carried.
        /// </summary>
        public SharedArenaUnit CarryingMe;

        public List<CMSAbility> skills;

        

        [ProtoMember(1)]
        public long OwnerID { get; set; }

        [ProtoMember(2)]
        public int ID { get; set; }

        [ProtoMember(3)]
        public int TemplateID { get; set; }

        [ProtoMember(4)]
        public double HP { get; set; }

        [ProtoMember(5)]
        public double MaxHP { get; set; }

        [ProtoMember(6)]
        public double Attack { get; set; }

        [ProtoMember(7)]
        public double Armor { get; set; }

        [ProtoMember(8)]
        public List<SharedAbilityEffect> Effects { get; set; }

        /// <summary>
        /// Starts as NORMAL; any other state makes IsAbleToAct return false.
        /// </summary>
        [ProtoMember(9)]
        public UnitStateType StateType = UnitStateType.NORMAL;

        [ProtoMember(10)]
        public ArenaUnitType Type { get; set; }

        /// <summary>
        /// The HP part prints HP, MaxHP and Armor in that order, separated by slashes.
        /// </summary>
        public override string ToString()
        {
            return String.Format("ID:{0} TID:{1} HP:{2}/{3}/{4} ATK:{5}", ID, TemplateID, HP, MaxHP, Armor, Attack);
        }
        
        public bool IsCarried()
        {
            return CarryingMe != null;
        }
        public bool IsCarryingChest()
        {
            return CarryingChest != null;
        }
        /// <summary>
        /// True only when the unit is carried and the carrier's ID equals attackerId.
        /// </summary>
        public bool IsCarriedMe(int attackerId)
        {
            return IsCarried() && CarryingMe.ID == attackerId;
        }
        /// <summary>
        /// Links both directions, and chest must not be null. A chest held before is not unlinked
        /// here, so call ClearCarryingData first when replacing it.
        /// </summary>
        public void SetCarrying(SharedArenaUnit chest)
        {
            this.CarryingChest = chest; 
            chest.CarryingMe = this;
        }
        /// <summary>
        /// Breaks the link from both sides and returns the released chest's ID, or 0 when nothing
        /// was carried.
        /// </summary>
        public int ClearCarryingData()
        {
            int id = 0;
            if (this.CarryingChest != null)
            {
                this.CarryingChest.CarryingMe = null;
                id = CarryingChest.ID;
                CarryingChest = null;
            }
            return id;
        }

        /// <summary>
        /// Holds a single handler, which SetInteractEvent replaces rather than adds to. OnInteract
        /// calls it with this unit first and the attacker second.
        /// </summary>
        private Action<SharedArenaUnit, SharedArenaUnit> OnInteractEvent;
        public object IsOwnedLockObject = new object();

        public void OnInteract(SharedArenaUnit attacker)
        {
            if (this.OnInteractEvent != null)
                this.OnInteractEvent(this, attacker);
        }

        public void SetInteractEvent(Action<SharedArenaUnit, SharedArenaUnit> action)
        {
            this.OnInteractEvent = action;
        }

        /// <summary>
        /// Creates the list on first use, so Effects stays null until an effect is added.
        /// </summary>
        public void AddEffect(SharedAbilityEffect e)
        {
            if (this.Effects == null)
                this.Effects = new List<SharedAbilityEffect>();
            this.Effects.Add(e);
        }
        /// <summary>
        /// Uses mod = 1 + the sum of DamageMul − the sum of DamageDiv over all effects. Example:
        /// Attack 100, one effect with DamageMul 0.5 and one with DamageDiv 0.2, gives mod 1.3 and
        /// 130 damage.
        /// </summary>
        public double GetAttackDamage()
        {
            double dmg = this.Attack;
            if (this.Effects != null)
            {
                double mod = 1;
                this.Effects.ForEach((e) =>
                {
                    mod = mod + e.DamageMul;
                    mod -= e.DamageDiv;//remove damageDiv from stat      
                });
                if (mod != 1)
                {
                    dmg = dmg * mod;
                    
                }
                
            }
            return dmg;
        }
        /// <summary>
        /// Armor of zero or below returns 0 whatever the effects. Otherwise Armor is scaled by 1 +
        /// the sum of ArmorMul, so 40 with ArmorMul 0.25 gives 50.
        /// </summary>
        public double GetArmor()
        {
            double armor = 0;
            if (this.Armor > 0)
            {
                armor = this.Armor;
                if (this.Effects != null)
                {
                    double mod = 1;
                    this.Effects.ForEach((e) =>
                    {
                        mod = mod + e.ArmorMul;
                    });
                    if (mod != 1)
                    {
                        armor = armor * mod;
                    }
                    
                }
            }
            return armor;
        }
        public SharedAbilityEffect GetEffect(int id)
        {
            if (this.Effects != null)
            {
                return this.Effects.Find((e) => e.ID == id);
            }
            return null;
        }
        /// <summary>
        /// Removes only the first effect with that ID and returns it, or returns null when none
        /// matched.
        /// </summary>
        public SharedAbilityEffect RemoveEffect(int id)
        {
            SharedAbilityEffect e = GetEffect(id);
            if (e != null)
            {
                this.Effects.Remove(e);
            }
            return e;
        }
        /// <summary>
        /// Scales baseRate by 1 + the sum of ChanceMul and rounds, so 50 with ChanceMul 0.1 gives
        /// 55. Math.Round rounds halves to even, so 12.5 becomes 12.
        /// </summary>
        public int GetSuccessSkillRate(int baseRate)
        {
            int rate = baseRate;
            if (Effects != null)
            {
                double mod = 1;
                this.Effects.ForEach(e => mod += e.ChanceMul);
                if (mod != 1)
                    rate = (int)Math.Round(rate * mod);
            }
            return rate;
        }
        public bool IsAbleToAct() 
        {
            return this.StateType == UnitStateType.NORMAL;
        }

        public void AddMinion(SharedArenaUnit unit)
        {
            if (this.minions == null)
                this.minions = new List<SharedArenaUnit>();
            this.minions.Add(unit);
        }

        /// <summary>
        /// Resets the field to null rather than to an empty list, so the next AddMinion starts a
        /// new list.
        /// </summary>
        public void ClearMinions()
        {
            if (this.minions != null)
                this.minions.Clear();
            this.minions = null;
        }
        public void AddSkill(CMSAbility skill)
        {
            if (skill != null)
            {
                if (this.skills == null)
                    this.skills = new List<CMSAbility>();
                this.skills.Add(skill);
            }
        }
        /// <summary>
        /// Calls OnOwnerSpawn for each skill that has Logic and Status APP, in list order; skills
        /// without Logic are passed over.
        /// </summary>
        public void OnEventSummoned(SharedGame game)
        {
            if (skills != null)
            {
                skills.ForEach(skill =>
                {
                    if (skill.Logic != null && skill.Status == AbilityStatus.APP)
                    {
                        skill.Logic.OnOwnerSpawn(game, this);
                    }
                });
            }
        }
        public CMSAbility GetSkill(int id)
        {
            if (this.skills != null)
            {
                return this.skills.Find((e) => e.ID == id);
            }
            return null;
        }

        /// <summary>
        /// Uses &gt;=, so HP above MaxHP also counts as full.
        /// </summary>
        public bool IsAtMaxHP()
        {
            return this.HP >= this.MaxHP;
        }

        /// <summary>
        /// Compares raw HP with the given damage only, so a hit equal to HP counts as lethal.
        /// </summary>
        public bool IsProbablyDieAfterHit(double damage)
        {
            return this.HP <= damage;
        }
    }
}
