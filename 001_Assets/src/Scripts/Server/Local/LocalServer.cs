/*
 * Runs a two-fighter arena match inside the client with no network. init builds a join request and
 * creates the local fighter and a bot fighter, then a LocalArenaGame, then schedules the ready
 * timeout. Player actions arrive through the overridden request methods, which resolve a Fighter
 * and call into _game. The local fighter's connection is this object, so game output comes back
 * through SendData. SendData rewrites packets, snapshots their lists and queues them, and Update
 * hands the queue to packetRecieved on the following frame.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using ixdatra.enums;
using ixdatra.model;
using ixdatra.network;
using ixdatra.service;
using taltalia;
using taltalia.cms.server;
using taltalia.enums;
using taltalia.@field;
using taltalia.@field.events;
using taltalia.interfaces;
using taltalia.model;
using taltalia.network.data;

public class LocalServer : Server, ClientPeer
{
	/// <summary>
	/// True when the session mode is SimpleGame; it selects the bot army generator and which branch
	/// of preprocessPacket runs.
	/// </summary>
	private bool _isNormalGame;
	private LocalArenaGame _game;
	private Fighter[] _fighters;
	/// <summary>
	/// Packets queued by SendData and delivered by Update, so game output reaches the receiver a
	/// frame later instead of inside the call that produced it.
	/// </summary>
	private List<IData> _commandsToSend = new List<IData>();

	/// <summary>
	/// Count of Update calls, used only in the log timestamp from getTime.
	/// </summary>
	private int _frame;
	private DateTime _startGameTime = DateTime.Now;

	[SerializeField]
	GameObject humanPlayerView;

	[SerializeField]
	GameObject humanPlayerShipView;

	[SerializeField]
	GameObject aiPlayerView;

	[SerializeField]
	GameObject aiPlayerShipView;

	[SerializeField]
	GameObject remotePlayerView;
		
	/// <summary>
	/// _isNormalGame must be set before startGame, because joinDataForBot and preprocessPacket read
	/// it; the session id is also set before any game packet can be queued.
	/// </summary>
	public override void init()
	{
		_isOnlineArena = false;
		_isNormalGame = _sessionData.gameMode == GameMode.SimpleGame;

		var data = CommandFactory.joinArena();

		_myId = data.UserID;
		_state = State.joinedPool;

		gameSession.setMyId(_myId);
		startGame(data);
	}

	public override void stop()
	{
		
	}

	public override void breakGame()
	{
		
	}

	/// <summary>
	/// The turn is checked first for whose move it is and then for an empty selection. Ids with no
	/// matching cell are dropped silently, so if no id matches, DoTurn receives an empty list.
	/// </summary>
	public override void doTurn(long playerId, List<int> selectedChips)
	{
		Fighter f = getFighter(playerId);
		RequestTurnData turn = (RequestTurnData)CommandFactory.doTurn(selectedChips);

		ArenaGame game = f.Game;

		if (!game.IsMyTurn(f))
		{
			f.SendError(ErrorCode.NOT_YOUR_TURN, 0, 0);
		}
		else if (turn.SelectedCells.Count == 0)
		{
			f.SendError(ErrorCode.NO_CELLS_SELECTED, 0, 0);
		}
		else
		{
			var cells = new List<BeardmanFieldCell>();
			turn.SelectedCells.ForEach ((id) => {

				var cell = game.GetCell(id);
				if (cell != null)
					cells.Add(cell);
			});

			game.DoTurn(f, cells);
		}
	}

	/// <summary>
	/// Any id that does not match fighter 0 resolves to fighter 1; for example an unknown id 42
	/// returns the bot.
	/// </summary>
	Fighter getFighter(long userId)
	{
		return _fighters[_fighters[0].ID == userId ? 0 : 1];
	}

	/// <summary>
	/// Regular units come from the fighter's own army, and pets come straight from the CMS
	/// template.
	/// </summary>
	public override void requestUnit(long playerId, int unitId)
	{
		Fighter f = getFighter(playerId);

		if (!UnitType.isPet(unitId))
		{
			SharedServerUnit myUnit = f.GetUnit(unitId);
			_game.DoUnitSummon(f, myUnit, f.ID);
		}
		else
		{
			var pet = CMS.Instance().GetPet(unitId);
			_game.DoPetSummon(f, pet);
		}
	}

	/// <summary>
	/// A SummonMyUnitByBot event is summoned as a pet; any other admin event is summoned as a unit.
	/// </summary>
	public override void requestAdminSummon(long playerId, int unitId)
	{
		var data = (RequestTriggerAdmin)CommandFactory.adminSummonUnit(unitId);
		Fighter f = getFighter(playerId);
		adminSummon(f, data.SubParam, data.Event == AdminTrigger.SummonMyUnitByBot ? SummonType.Pet : SummonType.Unit);
	}

	/// <summary>
	/// Every error path leaves unitForSummon null, so at most one unit is added at the end and none
	/// is added after an error.
	/// </summary>
	void adminSummon(Fighter fighter, int templateId, SummonType type)
	{
		ArenaGame game = fighter.Game;
		if (game == null)
		{
			fighter.SendError(ErrorCode.NO_ACTIVE_GAME_FOUND, 0, 0);
			return;
		}

		SharedArenaUnit unitForSummon = null;
		switch (type)
		{
			case SummonType.Unit:
				CMSUnit cms = CMS.Instance().GetUnit(templateId);
				if (cms == null)
				{
					fighter.SendError(ErrorCode.TEMPLATE_NOT_FOUND, 0, 0);
				}
				else
				{
					// The last upgrade entry is used, so admin-summoned units take the stats of
					// the final upgrade listed; a null Armor becomes 0.
					CMSUnitUpgrade upgrade = cms.Upgrade.Last();

					unitForSummon = new SharedArenaUnit
					{
						OwnerID = fighter.ID,
						TemplateID = cms.ID,
						TemplateUpgradeLevel = upgrade.ID,
						HP = upgrade.HP,
						MaxHP = upgrade.HP,
						Armor = upgrade.Armor != null ? upgrade.Armor.Value : 0,
						Attack = upgrade.Attack,
						Type = ArenaUnitType.UNIT
					};

					if (upgrade.SkillID > 0)
					{
						var skill = CMS.Instance().GetAbility(upgrade.SkillID);
						if (skill != null)
						{
							unitForSummon.AddSkill(skill);
						}
					}
				}
			break;
			case SummonType.Pet:
				CMSPet pet = CMS.Instance().GetPet(templateId);

				// An existing pet blocks the summon even when the template is valid.
				if(fighter.Pet != null)
				{
					fighter.SendError(ErrorCode.PET_SUMMONED, 0, 0);
					break;
				}

				if (pet == null)
				{
					fighter.SendError(ErrorCode.TEMPLATE_NOT_FOUND, 0, 0);
				}
				else
				{
					unitForSummon = new SharedArenaUnit
					{
						OwnerID = fighter.ID,
						TemplateID = pet.ID,
						TemplateUpgradeLevel = 1,
						Attack = pet.Attack,
						Type = ArenaUnitType.PET
					};

					if (pet.SkillID > 0)
					{
						var skill = CMS.Instance().GetAbility(pet.SkillID);
						if (skill != null)
						{
							unitForSummon.AddSkill(skill);
						}
					}
				}
			break;
			default:
				fighter.SendError(ErrorCode.REQUEST_IS_UNKNOWN, 0, 0);
				break;
		}

		if (unitForSummon != null)
		{
			game.AddUnitToBattle(unitForSummon);
		}
	}

	/// <summary>
	/// The command is converted to the same request packet a remote client would send, then
	/// dispatched by its DataID. Unknown ids are only logged and send no error to the fighter.
	/// </summary>
	public override void requestCustomCommand(long playerId, DynamicUnitCommand cmd)
	{
		Debug.LogFormat("<color=green>send command: playerId={2}, type={0}: {1}</color>", cmd.GetType().Name, Json.ToJson(cmd, true), playerId);

		Fighter f = getFighter(playerId);
		IData data = DynamicUnitCommandSerializer.createCommnad(cmd);
		switch (data.GetID()) {
			case DataID.UNIT_ATTACK:
				_game.DoUnitAttack(f, (RequestUnitAttack)data);
				break;
			case DataID.REQUEST_UNIT_ABILITY:
				_game.DoUnitAbility (f, (RequestUnitAbility)data);
				break;
			case DataID.REQUEST_USE_ABILITY:
				RequestUseAbility dataAbility = (RequestUseAbility)data;
				CMSAbility ab = CMS.Instance().GetAbility(dataAbility.AbilityID);
				_game.DoAbility(f, ab, dataAbility);
				break;
			case DataID.TRIGGER_REQUEST:
				OnTrigger(f, (RequestTrigger)data);
				break;
			case DataID.CUSTOM_UNIT_EVENT:
				RequestUnitCustomEvent requestUnitCustomEvent = (RequestUnitCustomEvent)data;
				_game.OnCustomData(f, requestUnitCustomEvent.UnitID, requestUnitCustomEvent.TargetID, requestUnitCustomEvent.EventID, requestUnitCustomEvent.Param);
				break;
			case DataID.REQUEST_HERO_ABILITY: {
				RequestHeroAbility requestHeroAbility = (RequestHeroAbility)data;
				_game.DoHeroAbility(f, requestHeroAbility);
				break;
			}
			case DataID.REQUEST_HERO_ABILITY_STOP: {
				RequestHeroAbilityStop requestHeroAbilityStop = (RequestHeroAbilityStop)data;
				_game.DoHeroAbilityStop(f, requestHeroAbilityStop);
				break;
			}
			case DataID.REQUEST_UNIT_ENTER_TUNNEL: {
				OnUnitEnterTunnel(f, _game, (RequestUnitEnterTunnel)data);
				break;
			}
			default:
				Debug.LogError("unknown command: " + data.GetType().Name);
				break;
		}
	}

	/// <summary>
	/// Only LeaveGame and ArenaUnitRemoved are handled; any other trigger sends REQUEST_IS_UNKNOWN
	/// back to the fighter.
	/// </summary>
	public void OnTrigger(Fighter fighter, RequestTrigger data)
	{
		switch (data.Event)
		{
			case TriggerType.LeaveGame:
				OnGameLeave(fighter);
				break;
			case TriggerType.ArenaUnitRemoved:
				OnArenaUnitRemoved(fighter, data.SubParam);
				break;
			default:
				fighter.SendError(ErrorCode.REQUEST_IS_UNKNOWN, 0, 0);
				break;
		}
	}

	/// <summary>
	/// Surrender takes the same LeaveGame trigger path as a leave request from the client.
	/// </summary>
	public override void surrender(long playerId)
	{
		Fighter f = getFighter(playerId);
		OnTrigger(f, (RequestTrigger)CommandFactory.leaveGame());
	}

	/// <summary>
	/// Always marks fighters[0] as ready, whatever playerId is passed.
	/// </summary>
	public override void readyForArenaGame(long playerId)
	{
		_game.SetIAmReady(_fighters[0]);
	}

	#region processing trigger
	private void OnGameLeave(Fighter fighter)
	{
		_game.DoLeave(fighter);
	}

	/// <summary>
	/// A fighter without a tunnel gets NO_TUNNEL and the game is not called.
	/// </summary>
	public void OnUnitEnterTunnel(Fighter fighter, ArenaGame game, RequestUnitEnterTunnel data)
	{
		if (fighter.Tunnel == null) {
			fighter.SendError(ErrorCode.NO_TUNNEL, 0, 0);
			return;
		}

		game.DoEnterTunnel(fighter, data.UnitID);
	}

	void OnArenaUnitRemoved(Fighter fighter, int unitID)
	{
		_game.DoUnitRemove(fighter, unitID);
	}

	#endregion
	/// <summary>
	/// The end-of-game packet is queued like any other and reaches the receiver on the next Update.
	/// </summary>
	public void winLocalPlayer()
	{
		SendData(new GameEndData
		{
			Status = GameEndReason.BASE_DESTROYED,
			WinnerID = _myId
		});
	}

	#region preparing

	/// <summary>
	/// Order matters: the fighters must exist before the game is built, and customizeGame runs
	/// after createGame, so boss skills are added to the bot's HeroUnit only once the game has been
	/// constructed.
	/// </summary>
	void startGame(RequestJoinArena data)
	{
		_fighters = createFighters(data);

		createGame(_fighters[0], _fighters[1]);

		customizeGame();

		_game.ScheduleReadyTimeout();
	}

	/// <summary>
	/// The static preset and mode are set before the constructor reads them. chipSequencePreset is
	/// reset to null afterwards so a later game does not reuse it. An Arena battlefield runs as
	/// multiplayer and anything else runs as singleplayer.
	/// </summary>
	void createGame(Fighter f1, Fighter f2)
	{
		LocalArenaGame.isNormalGame = _isNormalGame;
		LocalArenaGame.chipSequencePreset = _sessionData.chipSequencePreset;
		ArenaPool arenaPool = LocalArenaGame.makeArenaPool(_sessionData.sceneId);

		ArenaGameType mode = _sessionData.battlefieldType == BattlefieldType.Arena? ArenaGameType.multiplayer : ArenaGameType.singleplayer;
		_game = new LocalArenaGame(_fighters[0], _fighters[1], arenaPool, mode);

		LocalArenaGame.chipSequencePreset = null;
	}

	public void unlockTurnTimer()
	{
		_game.unlockTurnTimer();
	}

	/// <summary>
	/// Only the bot, fighters[1], gets the extra boss skills.
	/// </summary>
	void customizeGame()
	{
		additionalFillFighter(_fighters[1]);
	}

	#region create_player

	/// <summary>
	/// Index 0 is always the local player and index 1 is the bot; getFighter and readyForArenaGame
	/// depend on this order.
	/// </summary>
	Fighter[] createFighters(RequestJoinArena playersArmy)
	{
		Fighter[] fighters = new Fighter[2];

		fighters[0] = createLocalFighter(playersArmy);
		fighters[1] = createBotFighter(playersArmy);

		return fighters;
	}
	/// <summary>
	/// SetConnection(this) routes this fighter's outgoing data into SendData. Starting chip counts
	/// from the CMS go into the wallet before units and hero are filled.
	/// </summary>
	Fighter createLocalFighter(RequestJoinArena data)
	{
		CMS cms = CMS.Instance();

		Fighter fighter = new Fighter
		{
			IsNew = true,
			ID = data.UserID,
			TimeCreated = DateTime.Now
		};

		fighter.SetConnection(this);
		fighter.Tower = cms.GetTower(data.TowerUpgrade);
		fighter.JoinData = data;
		fighter.army = new SharedArmy
		{
			Units = new Dictionary<int, SharedServerUnit>(),
			OwnerID = fighter.ID,
			Wallet = new SharedWallet()
		};
		fighter.Level = data.Level;

		var chipsAtStartGame = cms.GetChipStartGameCounts();
		if (chipsAtStartGame.Count > 0)
			chipsAtStartGame.ForEach(chip => fighter.army.Wallet.Add(chip.Type, chip.StartGameCount.Value));

		fillUnits(fighter, data);
		fillHero(fighter, data);

		return fighter;
	}
	/// <summary>
	/// Built like the local fighter, but the join data comes from joinDataForBot and no connection
	/// is set.
	/// </summary>
	Fighter createBotFighter(RequestJoinArena playersArmy)
	{
		var data = joinDataForBot(playersArmy);

		CMS cms = CMS.Instance();

		Fighter fighter = new Fighter
		{
			IsNew = true,
			IsBOT = true,
			ID = data.UserID,
			TimeCreated = DateTime.Now,
			JoinData = data
		};
		fighter.Tower = cms.GetTower(data.TowerUpgrade);
		fighter.army = new SharedArmy
		{
			Units = new Dictionary<int, SharedServerUnit>(),
			OwnerID = fighter.ID,
			Wallet = new SharedWallet()
		};
		fighter.Level = data.Level;

		var chipsAtStartGame = cms.GetChipStartGameCounts();
		if (chipsAtStartGame.Count > 0)
			chipsAtStartGame.ForEach(chip => fighter.army.Wallet.Add(chip.Type, chip.StartGameCount.Value));

		fillUnits(fighter, data);
		fillHero(fighter, data);

		return fighter;
	}

	/// <summary>
	/// Each selected entry is looked up first as a CMS unit and, failing that, as a boss. Power
	/// grows by Power times Count, so power 10 with count 3 adds 30. Units are keyed by ID, so a
	/// duplicate ID in SelectedUnits makes Dictionary.Add throw.
	/// </summary>
	void fillUnits(Fighter fighter, RequestJoinArena data)
	{
		CMS cms = CMS.Instance();

		if (data.SelectedUnits != null)
		{
			fighter.SelectedUnits = data.SelectedUnits;
			data.SelectedUnits.ForEach(selectedUnit =>
			{

				CMSUnit u = cms.GetUnit(selectedUnit.ID);
				if (u != null)
				{
					// Power is added before the upgrade lookup, so an unknown upgrade level still
					// counts toward power but adds no unit.
					fighter.Power += selectedUnit.Power * selectedUnit.Count;
					CMSUnitUpgrade up = u.GetUpgrade(selectedUnit.UpgradeLevel);
					if (up != null)
					{
						SharedServerUnit myUnit = new SharedServerUnit
						{
							ID = u.ID,
							UpgradeLevel = up.Level,
							Attack = up.Attack,
							HP = up.HP,
							Count = selectedUnit.Count,
							SummonCosts = u.SummonCosts,
							Power = selectedUnit.Power
						};
						myUnit.AddSkill(cms.GetAbility(up.SkillID));

						if (up.Armor != null)
						{
							myUnit.Armor = up.Armor.Value;
						}

						fighter.army.Units.Add(myUnit.ID, myUnit);
					}
				}
				else
				{
					//есть боссы или бойцы для пришельцев
					CMSBoss cmsBoss = cms.GetBoss(selectedUnit.ID);
						
					if (cmsBoss != null)
					{
						fighter.Power += selectedUnit.Power * selectedUnit.Count;
						
						SharedServerUnit myUnit = new SharedServerUnit
						{
							ID = cmsBoss.ID,
							Attack = cmsBoss.BaseAttack,
							UpgradeLevel = selectedUnit.UpgradeLevel,
							HP = cmsBoss.BaseHP,
							Armor = cmsBoss.BaseArmor,
							Count = selectedUnit.Count,
							SummonCosts = cmsBoss.SummonCosts,
							Power = selectedUnit.Power
						};
						myUnit.AddSkill(cms.GetAbility(cmsBoss.Skill1));
						myUnit.AddSkill(cms.GetAbility(cmsBoss.Skill2));

						fighter.army.Units.Add(myUnit.ID, myUnit);
					}
				}

			});
		}
	}
	/// <summary>
	/// An id that is neither a hero nor a boss leaves the fighter without a Hero.
	/// </summary>
	void fillHero(Fighter fighter, RequestJoinArena data)
	{
		if (data.SelectedHero != null)
		{
            if (UnitType.isHero(data.SelectedHero.ID))
            {
				fillAsHero(fighter, data);
			}            
			else if (UnitType.isBoss(data.SelectedHero.ID))
			{
				fillAsBoss(fighter, data);
			}
		}
	}

	/// <summary>
	/// The level is capped at 90, so UpgradeLevel 120 becomes 90. Abilities are added with a null
	/// upgrade template because bosses carry no ability levels here.
	/// </summary>
	void fillAsBoss(Fighter fighter, RequestJoinArena data)
	{
		CMS cms = CMS.Instance();
		CMSBoss cmsBoss = cms.GetBoss(data.SelectedHero.ID);

		if (cmsBoss != null)
		{
			// Конвертируем в CMSHero чтобы не трогать все фазы боя gamestartdata/enterturn/unit used ability/result
			// они работают на героей и найдутся события только у героев
			var cmsHero = new CMSHero
			{
				ID = cmsBoss.ID,
				BaseHP = (int)cmsBoss.BaseHP,
				BaseArmor = cmsBoss.BaseArmor,
				BaseAttack = (int)cmsBoss.BaseAttack
			};
			fighter.SelectedHero = data.SelectedHero;
			fighter.Power += data.SelectedHero.Power;
			int lvl = Math.Min(data.SelectedHero.UpgradeLevel, 90);
			fighter.Hero = new ixdatra.model.Hero
			{
				Template = cmsHero,
				Attack = (int)Math.Round(cmsHero.BaseAttack + cmsHero.AttackMod * lvl),
				HP = cmsHero.BaseHP + cmsHero.HPMod * lvl,
				Upgrade = lvl
			};

			if (data.SelectedHero.AbilityUps!= null)
			{
				foreach (SharedAbilityUpgrade abilityLevel in data.SelectedHero.AbilityUps)
				{
					CMSAbility ability = cms.GetAbility(abilityLevel.ID);
					if (ability != null)
					{
						fighter.Hero.AddAbility(ability.Logic, null);
					}	
				}
			}
		}
	}

	/// <summary>
	/// The extra boss skills come from the local profile's boss entry, not from the join data.
	/// </summary>
	void additionalFillFighter(Fighter fighter)
	{
		CMS cms = CMS.Instance();
		//в клиенте был установлен список со скиллами (доп скиллы забиты на клиенте)
		if (fighter.Hero != null && UnitType.isBoss(fighter.Hero.Template.ID))
		{
			BossProfile bossProfile = Profile.instance.GetBossById(fighter.Hero.Template.ID);
			foreach (int abilityId in bossProfile.AbilityIds)
			{
				CMSAbility ability = cms.GetAbility(abilityId);
				fighter.HeroUnit.AddSkill(ability);
			}
		}
	}

	/// <summary>
	/// Every multiplier starts at 1.0, and each item percent is added as a fraction. For example,
	/// Attack items of 10 and 15 give 1.25, so a base of 100 plus mod 2 at level 50 (200) becomes
	/// 250. Crit and evade add the raw percent. An ability is added only when both its CMS entry
	/// and its upgrade template exist; otherwise the miss is logged.
	/// </summary>
	void fillAsHero(Fighter fighter, RequestJoinArena data)
	{
		CMS cms = CMS.Instance();

		CMSHero cmsHero = cms.GetHero(data.SelectedHero.ID);
		if (cmsHero != null)
		{
			double attackMultiplier = 1.0f;
			double hpMultiplier = 1.0f;
			double armorMultiplier = 1.0f;
			int crit = cmsHero.BaseCrit;
			int evade = cmsHero.BaseEvade;

			if (data.SelectedHero.WearedItems != null)
			{
				foreach (SharedItem itemProfile in data.SelectedHero.WearedItems)
				{
					if (itemProfile.StatParameters != null)
					{
						foreach (SharedItemSecondParam itemProfileStatParameter in itemProfile.StatParameters)
						{
							switch (itemProfileStatParameter.Kind)
							{
								case ItemParamKind.Armor:
									armorMultiplier += itemProfileStatParameter.Percent/100.0;
									break;
								case ItemParamKind.Hp:
									hpMultiplier += itemProfileStatParameter.Percent/100.0;
									break;
								case ItemParamKind.Attack:
									attackMultiplier += itemProfileStatParameter.Percent/100.0;
									break;
								case ItemParamKind.CritChance:
									crit += itemProfileStatParameter.Percent;
									break;
								case ItemParamKind.Evade:
									evade += itemProfileStatParameter.Percent;
									break;
							}
						}
					}
				}
			}

			fighter.SelectedHero = data.SelectedHero;
			fighter.Power += data.SelectedHero.Power;

			int lvl = Math.Min(data.SelectedHero.UpgradeLevel, 90);
			fighter.Hero = new ixdatra.model.Hero
			{
				Template = cmsHero,
				Attack = (cmsHero.BaseAttack + cmsHero.AttackMod * lvl)*attackMultiplier,
				HP = (cmsHero.BaseHP + cmsHero.HPMod * lvl) * hpMultiplier,
				Upgrade = lvl,
				Crit = crit,
				Evade = evade
			};

			// Armor is set only when the template has base armor, so the item armor bonus has no
			// effect on heroes with zero base armor.
			if (cmsHero.BaseArmor > 0.0f)
			{
				fighter.Hero.Armor = cmsHero.BaseArmor*armorMultiplier;
			}

			if (data.SelectedHero.AbilityUps!= null)
			{
				foreach (SharedAbilityUpgrade abilityLevel in data.SelectedHero.AbilityUps)
				{
					CMSAbility ability = cms.GetAbility(abilityLevel.ID);
					if (ability != null)
					{
						HeroAbilityUpgradeTemplate heroAbilityTemplate = cms.GetAbilityUp(abilityLevel.ID, abilityLevel.UpgradeLevel);
						if (heroAbilityTemplate != null)
						{
							fighter.Hero.AddAbility(ability.Logic, heroAbilityTemplate);	
						}
						else
						{
							Debug.LogErrorFormat("ability was not found {0} {1}", abilityLevel.ID, abilityLevel.UpgradeLevel);
						}

					}
				}
			}
		}
	}
	#endregion

	/// <summary>
	/// The bot always gets the fixed UserID, and the chosen generator fills the rest of args from
	/// the player's army. For session types other than local and localArenaSimulation, args carries
	/// only the UserID.
	/// </summary>
	RequestJoinArena joinDataForBot(RequestJoinArena playersArmy)
	{
		var args = new RequestJoinArena {UserID = 1234567890L};

		switch (_sessionData.sessionType)
		{
			case SessionType.local:
				if (_isNormalGame)	
					new BotArmyGeneratorLocalGame().createArmy(args, playersArmy);
				else
					new BotArmyGeneratorForShipGame().createArmy(args, playersArmy);
				break;
			case SessionType.localArenaSimulation:
				if (_sessionData.enemiesPreset == null) {
					new BotArmyGeneratorArenaSimulation().createArmy(args, playersArmy);
				} else {
					new BotArmyGeneratorForTutorEnemyPreset(_sessionData.enemiesPreset).createArmy(args, playersArmy);
				}
				break;
		}

		return args;
	}
	#endregion


	/// <summary>
	/// для корабельных сцен меняет стандартное событие chip_new на новый тип chip_new_bonus с данными об уровне чипа и обработками на клиенте
	/// </summary>
	void preprocessNewKindEvents(List<EvtBase> events)
	{
		// Events are replaced in place in the same list. Events already of the ship type are
		// skipped, so running this twice does not convert them again. Zero-level cells are
		// corrected to level 1 only for the listed bonus and lightning kinds; other kinds stay
		// plain EvtNewKind.
		for (int i = 0; i < events.Count; i++) {
			EvtBase evt = events[i];
			if (evt is EvtNewKind && !(evt is EvtNewKindForShipGame)) {

				EvtNewKind oldEvent = (EvtNewKind) evt;
				BeardmanFieldCell cell = _game.GetCell(oldEvent.Index);

				if (cell.BonusLevel != 0) {
					events [i] = new EvtNewKindForShipGame {
						Index = oldEvent.Index,
						Kind = oldEvent.Kind,
						BonusLevel = cell.BonusLevel
					};
				} else {
					Debug.Log ("bonus level is 0: correct to 1");

					if (oldEvent.Kind == ChipKind.BlueBonus || 
						oldEvent.Kind == ChipKind.GreenBonus || 
						oldEvent.Kind == ChipKind.RedBonus || 
						oldEvent.Kind == ChipKind.Lightning ||
						oldEvent.Kind == ChipKind.LightningToUnit)
					{
						events [i] = new EvtNewKindForShipGame {
							Index = oldEvent.Index,
							Kind = oldEvent.Kind,
							BonusLevel = 1
						};
					}
				}

			}
		}
	}
	void OnGUI()
	{
	}


	#region fake remote server

	/// <summary>
	/// preprocessPacket may return null, and such a packet is dropped. The ability lists are copied
	/// when the packet is queued, so changes the game makes to those lists before the next Update
	/// do not reach the queued packet.
	/// </summary>
	public void SendData(params IData[] data)
	{
		for (int i = 0; i < data.Length; i++) {
			IData packet = preprocessPacket(data[i]);
			if (packet != null) {
				cloneEventList(packet);
				_commandsToSend.Add(packet);
			}
		}
	}

	/// <summary>
	/// Errors are sent as ordinary ErrorCodeData packets through the same queue.
	/// </summary>
	public void SendError(ErrorCode err, int sub1, int sub2)
	{
		SendData(new ErrorCodeData { ErrorID = err, Param1 = sub1, Param2 = sub2 });
	}

	public void SetState(PeerState state)
	{
		Debug.Log("LOCAL_SERVER.SetState: "+ state);
	}

	/// <summary>
	/// The loop reads Count on every pass, so packets queued by packetRecieved during the loop are
	/// delivered in the same frame before the Clear. An exception in one packet is logged and the
	/// remaining packets are still delivered.
	/// </summary>
	void Update()
	{
		for(int i=0; i<_commandsToSend.Count; i++) {
			IData packet = _commandsToSend[i];

			Debug.LogFormat("<color=blue>OnEvent ({3}): code={0}, {1}: {2}</color>", packet.GetID(), packet.GetType().Name, Json.ToJson(packet, true), getTime());

			try
			{
				packetRecieved(packet);
			}
			catch (Exception ex)
			{
				Debug.Log("EXCEPTION IN COMMAND!");
				Debug.LogException(ex);
			}
		}

		_commandsToSend.Clear();

		_frame++;
	}

	/// <summary>
	/// Elapsed whole seconds, then the frame count; for example "12 (640)".
	/// </summary>
	string getTime()
	{
		return string.Format("{0} ({1})", (int)(DateTime.Now - _startGameTime).TotalSeconds, _frame);
	}

	private void cloneEventList(IData data)
	{
		if (data is GameStartData) {
			GameStartData x = (GameStartData)data;
			x.Abilities = cloneList(x.Abilities);
		} else if (data is HeroUsedAbilityData) {
			HeroUsedAbilityData x = (HeroUsedAbilityData)data;
			x.Abilities = cloneList(x.Abilities);
		} else if (data is SummonedUnitData) {
			SummonedUnitData x = (SummonedUnitData)data;
			x.Abilities = cloneList(x.Abilities);
		} else if (data is UnitAttackResultData) {
			UnitAttackResultData x = (UnitAttackResultData)data;
			x.Abilities = cloneList(x.Abilities);
		} else if (data is UsedAbilityData) {
			UsedAbilityData x = (UsedAbilityData)data;
			x.Abilities = cloneList(x.Abilities);
		} else if (data is GameAbilityUpdateData) {
			GameAbilityUpdateData x = (GameAbilityUpdateData)data;
			x.Affected = cloneList(x.Affected);
		}
	}

	/// <summary>
	/// Makes a shallow copy into a new list and leaves null as null.
	/// </summary>
	private static List<T> cloneList<T>(List<T> abilities)
	{
		return abilities != null ? new List<T>(abilities) : null;
	}

	/// <summary>
	/// In a normal game only the opponent guard id in GameAwaitData is rewritten. In ship games,
	/// new-kind events are converted and every turn start is given to the local player. Timeout
	/// packets restore the active fighter and are then dropped by returning null.
	/// </summary>
	private IData preprocessPacket(IData packet) //fake server
	{
		//исправление ID стража (полагается что целевая сторона не знает его ID. иначе - можно отправлять ID=0)
		if (_isNormalGame) {
			GameAwaitData gameStartData = packet as GameAwaitData;
			if (gameStartData != null) {
				fixOpponentGuardId(gameStartData);
			}
		} else {
			GameTurnData turnData = packet as GameTurnData;
			if (turnData != null) {
				preprocessNewKindEvents(turnData.Events);
			}

			GameTurnStartData turnStart = packet as GameTurnStartData;
			if (turnStart != null) {
				// fix turn id: the turn always goes to the local player
				turnStart.TurnID = _myId;
				_game.restoreActiveFighter();
			}

			if (packet is GameTurnTimeoutData) {
				_game.restoreActiveFighter();
				return null;
			}
		}
		return packet;
	}

	/// <summary>
	/// The guard is the first unit not owned by the local player. A tower template is replaced by
	/// the gate id for the current battlefield type and its level's map.
	/// </summary>
	private void fixOpponentGuardId(GameAwaitData gameStartData)
	{
		SharedArenaUnit opponentsGuard = gameStartData.Units.Find((x) => { return x.OwnerID != _myId; });

		if (UnitType.isTower(opponentsGuard.TemplateID)) {
			int mapId = Profile.instance.getLevel(_sessionData.battlefieldType, _sessionData.levelId).basedata.mapId;
			opponentsGuard.TemplateID = GateManager.instance.getGateId(_sessionData.battlefieldType, mapId);
		}

	}

	/// <summary>
	/// Opponent unit and guard selection is handed to ServerHelper; the local player's army is not
	/// used here.
	/// </summary>
	protected override void selectOpponentArmy(SharedArmy localPlayer, SharedArmy remotePlayer, RequestJoinArena remotePlayerArmyConfiguration, SharedArenaUnit remotePlayerGuard)
	{
		ServerHelper.selectOponentUnits(remotePlayer);
		ServerHelper.selectOponentGuard(remotePlayerGuard, remotePlayerArmyConfiguration.SelectedHero);
	}
	#endregion
}
