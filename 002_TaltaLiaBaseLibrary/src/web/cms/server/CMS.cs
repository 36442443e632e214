using System.Collections.Generic;
using Newtonsoft.Json;
using taltalia.model.collections;
using taltalia.enums;
using System.Linq;

namespace taltalia.cms.server
{
    public class CMSCollection
    {
        public int ID;
        public int RewardID;
        public List<SharedCollectionItem> Items = new List<SharedCollectionItem>();
    }

    public class CMSConfig
    {
        public int ArenaRoundDurationSec;

		public int ArenaRoundFailCountLose;

		public int TicketsPerDay;

		public int ChickenCycleHourStart;

		public int FriendSeaMinDistance;

		public int fbFirstLoginTeethReward;

		public int arenaWaitingForSlowDev;
    }

    public class CMSEggEffect
    {
        public int RewardID;
        public List<int> Graduations;
    }

    /// <summary>
    /// Данные по герою
    /// </summary>
    public class CMSHero
    {
        public int ID;

        /// <summary>
        /// Базовое здоровье
        /// </summary>
        public double BaseHP;

        /// <summary>
        /// Прирост здоровья за единицу прокачки
        /// </summary>
        public double HPMod;

        /// <summary>
        /// Базовая атака
        /// </summary>
        public double BaseAttack;

        /// <summary>
        /// Прирост атаки за единицу прокачки
        /// </summary>
        public double AttackMod;

        /// <summary>
        /// Базовая броня
        /// </summary>
        public double BaseArmor;

		/// <summary>
		/// Базовая величина уклонения
		/// </summary>
		public int BaseEvade;

		/// <summary>
		/// Базовая величина критического шанса
		/// </summary>
		public int BaseCrit;

        /// <summary>
        /// Здесь указываются способности и уровень прокачки героя необходимый для доступа к этой способности
        /// </summary>
        public SortedDictionary<int, int> AbilityUpsRestrictions;

        public bool IsAbleToUse(int heroUpgrade, int abiId, int abiLevel)
        {
            if (AbilityUpsRestrictions == null) return false;

            if (AbilityUpsRestrictions.ContainsKey(abiId))
            {
                return (heroUpgrade >= AbilityUpsRestrictions[abiId]);
            }
            return false;
        }
    }

    public class CMSInviteReward
    {
        public int SlotID;
        public int RewardID;
    }

    public class CMSPet
    {
        public int ID;
        public int SkillID;
        public double Attack;
    }

    public class CMSSceneChips
    {
        public int ID;
		public int HammerRate;
        public List<ChipKind> chips = new List<ChipKind>();
    }

    public class CMSServerData
    {
        public string BuildTime;
        public string BuildBy;

        public CMSConfig Config = new CMSConfig();

        /// <summary>
        /// Список юнитов возможных приходящих бонусом за куриц
        /// </summary>
        public List<CMSUnit> Units = new List<CMSUnit>();

        /// <summary>
        /// The invite rewards.
        /// </summary>
        public List<CMSInviteReward> InviteRewards = new List<CMSInviteReward>();

        public List<CMSCollection> Collections = new List<CMSCollection>();

        public List<CMSArenaReward> ArenaRewards = new List<CMSArenaReward>();

        public List<CMSArenaRankReward> ArenaRankRewards = new List<CMSArenaRankReward>();

        public List<CMSTower> Towers = new List<CMSTower>();

        public List<CMSHero> Heroes = new List<CMSHero>();

        public List<CMSEggEffect> EggEffects = new List<CMSEggEffect>();

        public List<CMSChipTransform> ChipTransforms = new List<CMSChipTransform>();

        /// <summary>
        /// Список всех существующих скилов
        /// </summary>
        public List<CMSAbility> Skills = new List<CMSAbility>();

        /// <summary>
        /// Список всех существующих боссов
        /// </summary>
        public List<CMSBoss> Bosses = new List<CMSBoss>();

        public List<CMSAbilityUp> AbilitiesUp = new List<CMSAbilityUp>();

        public List<CMSPet> Pets = new List<CMSPet>();

        public List<CMSSceneChips> Scenes = new List<CMSSceneChips>();


    }

    public class CMSChipTransform
    {
        public ChipKind Type;
        public int Len;
        public int Rate;
        public ChipKind Bonus;
        //Необходимое кол-во свободных ходов, что фишка появилась на поле
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public int? StartGameCount;
    }

    public class CMSTower
    {
        /// <summary>
        /// Уровень героя начиная с которого есть выгода от выбора башни
        /// </summary>
        public int Level;

        /// <summary>
        /// HP башни
        /// </summary>
        public int HP;

        /// <summary>
        /// Броня башни
        /// </summary>
        public double Armor;
    }

    public class CMSUnit
    {
        /// <summary>
        /// Идентификатор юнита
        /// </summary>
        public int ID;

        /// <summary>
        /// Размер юнита чтобы знать в какое параллельное поле его помещать
        /// </summary>
        public int Size;

        public CMSUnitUpgrade GetUpgrade(int upgradeLevel)
        {
            return Upgrade.First(up => up.Level == upgradeLevel);
        }

        public Dictionary<ChipKind, int> SummonCosts = new Dictionary<ChipKind, int>();

        public List<CMSUnitUpgrade> Upgrade = new List<CMSUnitUpgrade>();
    }

    public class CMSUnitUpgrade
    {
        public int Level;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public double? Armor;

        public double Attack;

        public double HP;

        public int SkillID;

        [JsonIgnore]
        public int ID;
    }
}
