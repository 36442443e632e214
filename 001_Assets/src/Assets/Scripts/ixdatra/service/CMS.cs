using System;
using System.Collections.Generic;
using System.Linq;


using taltalia.cms.server;

#if __CLIENT__
using crypto;
#endif
using taltalia.model;
using taltalia.network;
using taltalia.network.data;
using taltalia.model.collections;

using ExitGames.Logging;
using taltalia.cms;

using ExitGames.Logging;
using LitJson;
using System.Xml.Serialization;
using taltalia.enums;
using System.Reflection;

namespace ixdatra.service
{
	public class CMS
	{
		private readonly ILogger log = LogManager.GetCurrentClassLogger();

        private System.Action<string> OnLoadEnd;
        
		public static CMSConfig config { get; private set; }

		public static int COLLECTION_SUPPORT = 8600;
		public static int COLLECTION_MAIN = 8602;

		public static int COLLECTION_SUPPORT_SIZE = 9;
		public static int COLLECTION_MAIN_SIZE = 5;
        
        private SortedDictionary<int, int> InviteRewards = new SortedDictionary<int, int>();
		private Dictionary<int, CMSUnit> units = new Dictionary<int, CMSUnit>();
		private Dictionary<int, CMSTower> towers = new Dictionary<int, CMSTower>();

		private Dictionary<int, CMSCollection> collections = new Dictionary<int, CMSCollection>();
		private List<SharedCollectionItem> collectableItems = new List<SharedCollectionItem>();
		public static int collectableTotalRate = 0;
		private Dictionary<int, CMSHero> heroes = new Dictionary<int, CMSHero>();
		private List<CMSArenaRankReward> arenaRankRewards = new List<CMSArenaRankReward>();
		private List<CMSEggEffect> eggEffects = new List<CMSEggEffect>();
		private Dictionary<ChipKind, CMSChipTransform> chipTransforms = new Dictionary<ChipKind, CMSChipTransform>();
        private List<CMSChipTransform> chipGameStartCount = new List<CMSChipTransform>();
		private Dictionary<int, CMSAbility> abilities = new Dictionary<int, CMSAbility>();
		private Dictionary<int, CMSBoss> bosses = new Dictionary<int, CMSBoss>();
		private Dictionary<int, ixdatra.model.HeroAbilityTemplate> heroAbilityUpTemplates = new Dictionary<int, ixdatra.model.HeroAbilityTemplate>();
        private Dictionary<int, CMSPet> pets = new Dictionary<int, CMSPet>();
        private Dictionary<int, CMSSceneChips> scenes = new Dictionary<int, CMSSceneChips>();

        

        private static readonly CMS instance = new CMS();

        public static CMS Instance()
        {
            return instance;
        }
		private string BuildTime;
		private string BuildBy;

        private CMSServerData ParseCMSData(string fileAddr)
        {
	        var dataString = ixdatra.serverModelFakes.ServerCmsLoader.getResourceContent();
	        
		    return Json.ToObject<CMSServerData>(dataString);
        }

        private taltalia.network.data.ContentData cdata = null;
        
		public void load()
		{
            var data = ParseCMSData ("http://cms.example/web/cms/file3/");
            
            InviteRewards.Clear();
            if (data.InviteRewards != null)
            {
                data.InviteRewards.ForEach(i =>
                {
                    InviteRewards.Add(i.SlotID, i.RewardID);
                });
            }

            units.Clear();
			if (data.Units != null)
			{
				data.Units.ForEach(u =>
				{
					units.Add(u.ID, u);

				});
			}

			towers.Clear();
            if (data.Towers != null)
            {
                data.Towers.ForEach(tower =>
                {
                    towers.Add(tower.Level, tower);

                });
			}
			collections.Clear();
			collectableItems.Clear();
			collectableTotalRate = 0;
            if (data.Collections != null)
            {
                data.Collections.ForEach(c =>
                {
                    collections.Add(c.ID, c);
					collectableItems.AddRange(c.Items);

					c.Items.ForEach(item => { collectableTotalRate += item.Rate; });
                });
            }

			heroes.Clear();
            if (data.Heroes != null)
            {
                data.Heroes.ForEach(h =>
                {
                    heroes.Add(h.ID, h);
                });
            }

            config = data.Config;

			arenaRankRewards.Clear();
			if (data.ArenaRankRewards != null)
			{
				arenaRankRewards.AddRange(data.ArenaRankRewards);
			}

			eggEffects.Clear();
			if (data.EggEffects != null)
			{
				eggEffects.AddRange(data.EggEffects);
			}

			chipTransforms.Clear();
            chipGameStartCount.Clear();
			if (data.ChipTransforms != null)
            {
                data.ChipTransforms.ForEach(chip =>
                {
                    chipTransforms.Add(chip.Type, chip);
                    if(chip.StartGameCount != null)
                        chipGameStartCount.Add(chip);
                });
            }

			abilities.Clear();
			if (data.Skills != null)
			{
				Dictionary<string, Type> dict = new Dictionary<string, Type>();
			    var tList = GetClasses(typeof(taltalia.abilities.logic.AbilityLogic));
                
				log.Warn("abil total " + tList.Count);

				tList.ForEach(type =>
				{
					dict.Add(type.Name, type);
					log.Warn("abil " + type.Name);
				});

				data.Skills.ForEach(sk =>
				{
					if (dict.ContainsKey(sk.Type.ToString()))
					{
						var t = dict[sk.Type.ToString()];
						try
						{
							object abilityObj = Activator.CreateInstance(t, sk.ID, sk.Chance, sk.Parameters);
							sk.Logic = abilityObj as taltalia.abilities.logic.AbilityLogic;
						}
						catch (Exception exc)
						{
							log.Error("failed to create ability " + t);
							throw exc;
						}
					}
					else
					{
						log.Error("abil logic not found " + sk.Type.ToString());
					}
					abilities.Add(sk.ID, sk);
				});
			}
            
            bosses.Clear();
            if (data.Bosses != null)
            {
                data.Bosses.ForEach(h =>
                {
                    bosses.Add(h.ID, h);
                });
            }
	            
			heroAbilityUpTemplates.Clear();
            if (data.AbilitiesUp != null)
            {
                data.AbilitiesUp.ForEach(
                    aup =>
                        {
                            if (!heroAbilityUpTemplates.ContainsKey(aup.ID))
                            {
                                heroAbilityUpTemplates.Add(aup.ID, new ixdatra.model.HeroAbilityTemplate
                                {
                                    upgrades =
                                        new Dictionary<int, taltalia.model.HeroAbilityUpgradeTemplate>
                                            {{
                                                 aup.Level, new taltalia.model.HeroAbilityUpgradeTemplate()
                                                 {
                                                     Param = aup.Param,
                                                     Value = aup.Value
                                                 }
                                             }}
                                        
                                }
                                );
                            }
                            else
                            {
                                heroAbilityUpTemplates[aup.ID].upgrades.Add(
                                    aup.Level,
                                    new taltalia.model.HeroAbilityUpgradeTemplate { Param = aup.Param, Value = aup.Value });
                            }

                        });
            }
			pets.Clear();
		    if (data.Pets != null)
		    {
                data.Pets.ForEach(pet =>
                {
                    pets.Add(pet.ID, pet);
                });
            }
            
            scenes.Clear();
            if (data.Scenes != null)
            {
                data.Scenes.ForEach(scene =>
                {
                    scenes.Add(scene.ID, scene);
                });
            }

			BuildTime = data.BuildTime;
			BuildBy = data.BuildBy;

			log.InfoFormat("Loaded {0} ({1})",BuildTime,BuildBy);
			log.InfoFormat("-- friend rewards: {0}", InviteRewards.Count);
			log.InfoFormat("-- units: {0}", units.Count);
			log.InfoFormat("-- towers: {0}", towers.Count);
			log.InfoFormat("-- collections: {0} items:{1} rate:{2}", collections.Count, collectableItems.Count, collectableTotalRate);
			log.InfoFormat("-- heroes: {0}", heroes.Count);
            log.InfoFormat("-- bosses: {0}", bosses.Count);
			log.InfoFormat("-- pets: {0}", pets.Count);
			log.InfoFormat("-- chipTransforms: {0}", chipTransforms.Count);
			log.InfoFormat("-- arenaRankRewards: {0}", arenaRankRewards.Count);
			log.InfoFormat("-- eggEffects: {0}", eggEffects.Count);
			log.InfoFormat("-- abilities: {0}", abilities.Count);
			log.InfoFormat("-- abilities with logic: {0}", abilities.Values.Where(sk => sk.Logic != null).Count());
			log.InfoFormat("-- heroAbilityUpTemplates: {0}", heroAbilityUpTemplates.Count);
			log.InfoFormat("-- scenes: {0}", scenes.Count);

			cdata = new taltalia.network.data.ContentData() { FriendRewardIds = InviteRewards.Keys.ToList() };
            
            OnLoadEnd.Invoke("done");
		}

		public List<CMSChipTransform> GetChipStartGameCounts()
        {
	        return chipGameStartCount;
        }

		public CMSChipTransform GetChipTransform(ChipKind kind)
		{
			if (chipTransforms.ContainsKey(kind))
			{
				return chipTransforms[kind];
			}
			return null;
		}
        
        public taltalia.model.HeroAbilityUpgradeTemplate GetAbilityUp (int id, int upgradeLevel)
        {
	        if (heroAbilityUpTemplates.ContainsKey(id))
	        {
		        var template = heroAbilityUpTemplates[id];
		        if (template.upgrades.ContainsKey(upgradeLevel))
		        {
			        return template.upgrades[upgradeLevel];
		        }
	        }
	        return null;
        }
        
        public CMSBoss GetBoss(int  id)
		{
			if (bosses.ContainsKey(id))
			{
				return bosses[id];
			}
			log.WarnFormat("GetBoss not found: {0}", id);
			return null;
		}

		public CMSPet GetPet(int id)
		{
            if (pets.ContainsKey(id))
            {
                return pets[id];
            }
            log.WarnFormat("CMSPet not found: {0}", id);
            return null;
		}

		public List<Type> GetClasses(Type baseType)
		{
			return Assembly.GetCallingAssembly().GetTypes().Where(type => type.IsSubclassOf(baseType)).ToList();
		}

        public void SetLoadEndEvent(System.Action<string> evt)
        {
            this.OnLoadEnd = evt;
        }


        public CMSTower GetTower(int lvl)
        {
			if (towers.ContainsKey(lvl))
                return towers[lvl];
			log.WarnFormat("GetTower not found: {0}", lvl);
			return null;
        }

		public CMSHero GetHero(int id)
		{
			if (heroes.ContainsKey(id))
				return heroes[id];
			log.WarnFormat("GetHero not found: {0}", id);
			return null;
		}

		public void FillCollectionsData(SharedCollectionsField field)
		{
			field.main.Items = collections[COLLECTION_MAIN].Items;
			field.support.Items = collections[COLLECTION_SUPPORT].Items;
		}

		public int GetFriendRewardById(int id)
		{
			if (InviteRewards.ContainsKey(id))
				return InviteRewards [id];
			log.WarnFormat("GetFriendRewardById not found: {0}", id);
			return 0;
		}

		public ContentData GetContentData()
		{
			return cdata;
		}
		public CMSUnit GetUnit(int id)
		{
			if (units.ContainsKey(id))
				return units[id];

			log.WarnFormat("GetUnit not found: {0}", id);
			return null;
		}
		public int GetArenaRankReward(int position)
		{
			foreach (var r in arenaRankRewards)
			{
				if (position >= r.Min && position <= r.Max)
					return r.RewardID;
			}
			return 0;
		}
		public List<SharedCollectionItem> GetCollectable()
		{
			return collectableItems;
		}
		public int GetCollectableReward(int id)
		{
			if (collections.ContainsKey(id))
				return collections[id].RewardID;

			log.WarnFormat("GetCollectableReward null collection {0}", id);
			return 0;
		}
		public List<CMSEggEffect> GetEggEffects()
		{
			return eggEffects;
		}

		public CMSAbility GetAbility(int abilityID)
		{
			if (abilities.ContainsKey(abilityID))
				return abilities[abilityID];

			log.WarnFormat("GetAbility {0} not found.", abilityID);
			return null;
        }

		public Dictionary<int,CMSSceneChips> GetScenes()
		{
			return scenes;
		}
    }

}
