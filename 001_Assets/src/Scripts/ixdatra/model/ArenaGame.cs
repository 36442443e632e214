/*
 * Runs one two-player arena match on a 6x6 chip field. The constructor builds each fighter's
 * defender unit and the field, then picks who moves first. ScheduleReadyTimeout announces the
 * match, and SetIAmReady calls Start once every player is ready. Field moves (DoTurn,
 * DoCollectionTurn) run under gameTicket and change status so no second move is accepted before
 * the animation timer switches the turn. Unit actions run under unitTicket, update the live and
 * dead unit dictionaries, and send the shared abilityEvents list to clients, clearing it
 * afterwards. A dead main unit, missed turns, leaving or a stalemate ends the match through
 * SetWinner and DoEnd.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using taltalia.abilities;
using taltalia.abilities.logic;
using taltalia.cms.server;
using taltalia.@field;
using taltalia.@field.events;
using taltalia.enums;
using taltalia.interfaces;
using taltalia.model;
using taltalia.model.holder;
using taltalia.network.data;
using ExitGames.Concurrency.Fibers;
using ExitGames.Logging;
using taltalia.tools;
using ixdatra.service;

namespace ixdatra.model {
    public partial class ArenaGame : SharedGame {

        private readonly ILogger log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Board width and height, passed to CreateField when the constructor builds the field.
        /// </summary>
        private const int MAP_X = 6;
        private const int MAP_Y = 6;

        /// <summary>
        /// The constructor gives the two defenders IDs 1 and 2 and leaves the counter at 3. Every
        /// later unit path increments the counter before using it, so the first unit created
        /// afterwards gets ID 4.
        /// </summary>
        private int unitIndexCounter = 1; // Монотоный счетчик юнитов на поле
        /// <summary>
        /// Taken by DoTurn and DoCollectionTurn, so the status check and the switch to
        /// AnimationDelay happen as one step.
        /// </summary>
        private object gameTicket = new object(); // для обеспечения атомарности для метода DoTurn
        /// <summary>
        /// Taken by the unit actions (summon, attack, remove, abilities, tunnel, admin add), so
        /// changes to the units dictionary from those requests do not interleave.
        /// </summary>
        private object unitTicket = new object(); // для обеспечения атомарности для метода InteractWithUnit

        private BeardmanGameField bfield;
        /// <summary>
        /// Runs every timer of this match (core interval, animation delay, ready timeout). It is
        /// started in the constructor and disposed in DoEnd.
        /// </summary>
        private PoolFiber fiber;
        private IDisposable coreTimer;
        /// <summary>
        /// At most one animation timer is held. ScheduleAnimationTimer disposes the old one before
        /// it stores a new one.
        /// </summary>
        private IDisposable animationTimer;
        /// <summary>
        /// Reset to ArenaRoundDurationSec by SetTurnTimer at the start of every turn.
        /// </summary>
        private int secondsCycle;
        /// <summary>
        /// None until Start runs, so DoTurn rejects moves before the match begins. PlayerTurn
        /// accepts a move, and AnimationDelay blocks moves until the turn is switched.
        /// </summary>
        private GameStatus status = GameStatus.None; //заморачиваем игру, когда ожидаем изменение состояния игры
        /// <summary>
        /// Always exactly two entries. Helpers such as GetOpponent, GetHero, GetFighter and
        /// GetWallet treat any ID that does not match players[0] as players[1].
        /// </summary>
        private Fighter[] players;
        public Fighter active;
        /// <summary>
        /// Set only through SetWinner, which also sets loser to the opponent. It stays null if
        /// OnReadyTimeout finds no ready player.
        /// </summary>
        public Fighter winner;
        public Fighter loser;

        /// <summary>
        /// Live units keyed by unit ID. Dictionary.Add throws on a duplicate key, so every unit
        /// added here needs a fresh ID from unitIndexCounter.
        /// </summary>
        private Dictionary<int, SharedArenaUnit> units = new Dictionary<int, SharedArenaUnit>();
        /// <summary>
        /// Units removed or killed are moved here, so GetDeadUnit can still find them, for example
        /// as hero ability targets. Each ID can be added only once, because Add throws on a repeat.
        /// </summary>
        private Dictionary<int, SharedArenaUnit> deadUnits = new Dictionary<int, SharedArenaUnit>();

        private IDisposable readyTimeoutTimer;
        /// <summary>
        /// Supplies the hammer rate and extra chip kinds for the field, and is told through
        /// OnGameEnd when the match finishes.
        /// </summary>
        private ArenaPool gamePool;

        /// <summary>
        /// Chooses the end-of-game rules. CalculateLoseCase3 and the timeout stalemate check act
        /// only for multiplayer, and OnUnitDeath notifies both players in multiplayer but only the
        /// owner in singleplayer.
        /// </summary>
        public ArenaGameType gameType;

        // Для ожидания
        public ArenaGame(Fighter f1, Fighter f2, ArenaPool pool) {
            // The pool is stored first because its HammerRate and Chips are read further down the
            // constructor.
            gamePool = pool;
            players = new Fighter[] { f1, f2 };
            // Each fighter gets a defender. A fighter with a hero gets a HERO unit built from the
            // hero's stats, which is also stored as HeroUnit. Otherwise the fighter gets a GATE
            // unit with template 8001, built from its tower's level, HP and armor.
            foreach (Fighter fighter in players) {
                fighter.SetGame(this);
                if (fighter.Hero != null) {
                    // Hero
                    Hero hero = fighter.Hero;
                    // The same object is both HeroUnit and defender, so damage to one is damage to
                    // the other.
                    fighter.HeroUnit = fighter.defender = new SharedArenaUnit() {
                        ID = unitIndexCounter,
                        TemplateID = hero.Template.ID,
                        TemplateUpgradeLevel = hero.Upgrade,
                        Attack = hero.Attack,
                        HP = hero.HP,
                        MaxHP = hero.HP,
                        Armor = hero.Armor,
                        OwnerID = fighter.ID,
                        Type = ArenaUnitType.HERO,
                        EvadeChance = hero.Evade,
                        CritChance = hero.Crit
                    };
                } else {
                    // Tower
                    fighter.defender = new SharedArenaUnit() {
                        ID = unitIndexCounter,
                        TemplateID = 8001,
                        TemplateUpgradeLevel = fighter.Tower.Level,
                        HP = fighter.Tower.HP,
                        MaxHP = fighter.Tower.HP,
                        Armor = fighter.Tower.Armor,
                        OwnerID = fighter.ID,
                        Type = ArenaUnitType.GATE
                    };
                }
                // The defender is added before the counter moves on, so the first fighter's
                // defender gets ID 1 and the second's gets ID 2.
                units.Add(fighter.defender.ID, fighter.defender);
                unitIndexCounter++;
            }

            // Создание игрового поля
            bfield = CreateField(MAP_X, MAP_Y);
            // Применить параметр интенсивности вопросов на поле
            bfield.SetHammerAppearRate(gamePool.HammerRate);

            // Chest, Dreaminess and Hammer are always allowed. If the pool lists extra chips, one
            // of them is picked at random below.
            bfield.AllowCellType(ChipKind.Chest, ChipKind.Dreaminess, ChipKind.Hammer);
            if (gamePool.Chips.Count > 0) {
                bfield.AllowCellType(BeardUtil.GetRandomEntryFromList(gamePool.Chips));
            }

            // Cells are created only after the hammer rate and the allowed kinds are set.
            bfield.CreateCells();
            // Runs after a move on the field. A transform must exist for the matched line kind,
            // the line must have at least transform.Len normal cells, and a roll from 1 to 100
            // must not exceed transform.Rate. For example, with Len 4 and Rate 30, a 5-cell line
            // upgrades on any roll up to 30. The upgrade goes to the last selected cell.
            bfield.SetOnTurnConstructor((List<BeardmanFieldCell> selectedCells, int normalCellsCount, ChipKind lineKind, List<EvtBase> eventList) => {
                CMSChipTransform transform = CMS.Instance().GetChipTransform(lineKind);
                if (transform != null && normalCellsCount >= transform.Len && BeardUtil.GetRandomNumber(1, 100) <= transform.Rate) {
                    BeardmanFieldCell c = selectedCells.Last();
                    // An empty last cell becomes the bonus at once, and the change is reported to
                    // clients through an EvtNewKind event.
                    if (c.Kind == ChipKind.Empty) {
                        c.Kind = transform.Bonus;
                        eventList.Add(new EvtNewKind() {
                            Index = c.Index,
                            Kind = c.Kind
                        });
                    } else if (BeardmanGameLogic.IsBonusCell(c)) {
                        // If the last cell already holds a bonus, the new bonus is only queued in
                        // KindNext and the current bonus is kept.
                        c.KindNext = transform.Bonus;
                    }
                }
            });

            // Создание пула для событий таймеров
            fiber = new PoolFiber();
            // создание пула для таймеров. каждая игра, это отдельный объект

            // кто сделает ход первый?
            active = bfield.random.Next(100) >= 50 ? players[0] : players[1];
            // The fiber is started here so timers scheduled by ScheduleReadyTimeout, Start and the
            // turn logic can run on it.
            fiber.Start();
        }

        /// <summary>
        /// Virtual so a subclass can supply another field type. The base version passes null as the
        /// third constructor argument.
        /// </summary>
        protected virtual BeardmanGameField CreateField(int sizeX, int sizeY) {
            return new BeardmanGameField(sizeX, sizeY, null);
        }

        /// <summary>
        /// Called from SetIAmReady once every player is ready. Status becomes PlayerTurn first,
        /// then the one-second core interval is scheduled (first run after 1000 ms, then every 1000
        /// ms). Hero pre-game abilities run next, and their events travel in GameStartData.
        /// </summary>
        public void Start() {
            // установка интервала начала раунда
            SetTurnTimer(); // очередь хода

            // подготовка игрового интервала
            coreTimer = fiber.ScheduleOnInterval(OnCoreTimer, 1000, 1000);

            foreach (Fighter f in players) {
                OnHeroPreGame(f);
            }

            // сообщаем ИГРОКАм, что игра началась, и начался отсчет 
            BroadcastData(new GameStartData() {
                TurnID = active.ID,
                TurnTime = CMS.config.ArenaRoundDurationSec,
                Abilities = abilityEvents
            });
            // Cleared so the pre-game ability events are not resent with the next broadcast.
            abilityEvents.Clear();
        }

        /// <summary>
        /// Gives each of the fighter's hero abilities its OnPreGame call with that ability's
        /// upgrade. Fighters without a hero (gate defenders) are skipped.
        /// </summary>
        private void OnHeroPreGame(Fighter fighter) {
            // Выставить параметры юнита с учетом способностей героя
            if (fighter.Hero != null) {
                foreach (HeroAbilityHolder skill in fighter.Hero.abilities.Values) {
                    skill.Logic.OnPreGame(this, fighter, skill.Upgrade);
                }
            }
        }

        /// <summary>
        /// Only abilities whose CanUse accepts the fighter's hero unit get OnCollectChips with the
        /// move's response.
        /// </summary>
        private void OnHeroCollectChips(Fighter fighter, CellResponseHolder response) {
            if (fighter.Hero != null) {
                foreach (HeroAbilityHolder skill in fighter.Hero.abilities.Values) {
                    if (skill.Logic.CanUse(this, fighter.HeroUnit)) {
                        skill.Logic.OnCollectChips(this, fighter, skill.Upgrade, response);
                    }
                }
            }
        }

        /// <summary>
        /// Every hero ability is told about the unit's damage and position. The value returned is
        /// the damage passed in, because the results of the ability calls are not used here.
        /// </summary>
        private double OnHeroUnitAttack(Fighter fighter, double damage, int unitPosition) {
            if (fighter.Hero != null) {
                foreach (HeroAbilityHolder skill in fighter.Hero.abilities.Values) {
                    skill.Logic.OnUnitDamage(this, fighter, skill.Upgrade, damage, unitPosition);
                }
            }
            return damage;
        }

        // активация таймера
        private void SetTurnTimer() {
            // No timer is created here. The method only reopens the game for moves and resets the
            // turn seconds counter.
            status = GameStatus.PlayerTurn;
            secondsCycle = CMS.config.ArenaRoundDurationSec;
        }

        /// <summary>
        /// Scheduled by ScheduleAnimationTimer after a field move. When CalculateLoseCase3 did not
        /// end the match, the turn passes to the opponent and both clients get the new turn owner
        /// and its duration.
        /// </summary>
        private void OnTurnAnimationEnd() {
            // проверяем не окончена ли игра? Условия
            if (!CalculateLoseCase3()) {
                SwitchTurn();
                SetTurnTimer();

                /// начался новый ходик! 
                BroadcastData(new GameTurnStartData() {
                    TurnID = active.ID,
                    TurnTime = CMS.config.ArenaRoundDurationSec
                });
            }
        }

        /// <summary>
        /// Handles a turn the active player let run out. When ArenaRoundFailCountLose is above 0,
        /// the active player's FailedTurns grows by one. Reaching the limit (for example the 3rd
        /// miss with a limit of 3) gives the opponent the win with TURNS_FAILED.
        /// </summary>
        private void OnPlayerTurnTimeout() {
            // проигрыш за пропуск подряд указаного количетва ходов
            var IsGameOver = false;
            if (CMS.config.ArenaRoundFailCountLose > 0) {
                active.FailedTurns++; // Общий подсчет
                if (active.FailedTurns >= CMS.config.ArenaRoundFailCountLose) {
                    SetWinner(GetOpponent(active));
                    BroadcastData(new GameEndData() {
                        Status = GameEndReason.TURNS_FAILED,
                        WinnerID = winner.ID
                    });
                    DoEnd();
                    IsGameOver = true;
                }
            }

            // In multiplayer a timed-out turn can also finish the match through the stalemate
            // check.
            if (!IsGameOver) {
                switch (gameType) {
                    case ArenaGameType.multiplayer:
                        // Проверка на конец игры
                        IsGameOver = CalculateLoseCase3();
                        break;
                }
            }

            // Only a match still running moves on to the opponent's turn, reported as
            // GameTurnTimeoutData rather than a normal turn start.
            if (!IsGameOver) {
                SwitchTurn();
                SetTurnTimer();
                BroadcastData(new GameTurnTimeoutData() {
                    TurnID = active.ID,
                    TurnTime = CMS.config.ArenaRoundDurationSec
                });
            }
        }

        // проверка окончания игры. Победа любой стороны
        public virtual bool CalculateLoseCase3() {
            // Acts only in multiplayer, and only when no UNIT-type unit is on the field. If both
            // fighters together have exactly 1 unit and at most 1 summonable unit, the winner is
            // chosen by main-unit HP percentage and the match ends with REASON_3. A total of 0 or
            // 2 or more leaves the match running. Returns true only when it ended the match, so
            // callers skip the turn switch.
            switch (gameType) {
                case ArenaGameType.multiplayer:
                    if (UnitCountOnTheFieldByType(ArenaUnitType.UNIT) == 0) {
                        // Если у обоих игроков нет юнитов на поле, то проверяем количество юнитов доступных чтобы сыграть
                        int total = 0;
                        foreach (Fighter fighter in players) {
                            total += fighter.GetTotalUnitCount();
                        }

                        if (total == 1) {
                            int summonLeft = 0;
                            foreach (Fighter fighter in players) {
                                summonLeft += fighter.GetSummonableUnitCount();
                            }

                            if (summonLeft <= 1) {
                                // Считаем победителя на хп его основного юнита
                                CalculateTieWinner();
                                BroadcastData(new GameEndData() {
                                    Status = GameEndReason.REASON_3,
                                    WinnerID = winner.ID
                                });
                                DoEnd();
                                return true;
                            }
                        }
                    }
                    break;
            }

            return false;
        }

        /**
         * Обрабатывает сбор фишек и отправляет их на клиенты
         */
        public override int DoCollectionTurn(ChipKind kind, long fighterID, int max) {
            // Returns the number of chips collected, or 0 when the game is not in PlayerTurn, the
            // caller is not the active fighter, or the field returns no response.
            int chipCount = 0;
            lock (gameTicket) {
                if (status != GameStatus.PlayerTurn) return chipCount;
                if (active.ID == fighterID) {
                    // Moves are blocked here. This method schedules no animation timer, and the
                    // status is not changed back within it.
                    status = GameStatus.AnimationDelay;

                    // Заполняем поле по-новой
                    CellResponseHolder response = bfield.OnAbilityCollect(kind, active.army.Wallet, max);
                    if (response != null) {
                        // Обрабатываем результат хода
                        chipCount = response.ChipCount;
                        // Добавляем события и отправляем результаты на клиент
                        BroadcastData(new GameTurnData() {
                            Events = response.Events,
                            Cells = bfield.GetAllCells(),
                            Type = FieldTurnType.Collector
                        });
                        // Trap damage and bonus spawns are handled the same way as after a normal
                        // move.
                        TurnPostLogic(active, response);
                    }
                }
            }
            return chipCount;
        }

        /// <summary>
        /// Handles the effects that follow a move. Each trapped cell in the response makes its
        /// owner's hero hit the moving fighter's main unit with its attack damage. The damage
        /// passes through the target's defence skills and effects but not through armor.
        /// </summary>
        private void TurnPostLogic(Fighter fighter, CellResponseHolder response) {
            // Обработка ловушек
            if (response.Traps != null) {
                TrapDamageDealtData trapDamage = new TrapDamageDealtData() {
                    Trapped = new List<SharedTrapDamage>()
                };
                response.Traps.ForEach(cell => {
                    // GetHero returns the owner's HeroUnit, which is null for a fighter defended
                    // by a gate, so that fighter's traps deal no damage.
                    SharedArenaUnit trapOwner = GetHero(cell.Trap.OwnerID);
                    if (trapOwner != null) {
                        SharedArenaUnit target = fighter.GetMyMainUnit();
                        double damage = OnUnitGotDamaged(trapOwner, target, trapOwner.GetAttackDamage(), AttackType.TRAP);
                        if (damage > 0) {
                            target.HP -= damage;
                            if (target.HP <= 0) {
                                target.HP = 0;
                            }
                        }
                        // Every triggered trap with a hero owner is reported, including hits
                        // reduced to 0 damage, together with the target's remaining HP and the
                        // cell index.
                        trapDamage.Trapped.Add(new SharedTrapDamage() {
                            Attacker = trapOwner.ID,
                            Target = target.ID,
                            Damage = damage,
                            HP = target.HP,
                            CellID = cell.Index
                        });
                    }
                });
                BroadcastData(trapDamage);
                SharedArenaUnit mainUnit = fighter.GetMyMainUnit();
                // If the traps killed the main unit, OnUnitDeath ends the match and the bonus chip
                // effects are skipped.
                if (mainUnit.HP == 0) {
                    OnUnitDeath(mainUnit);
                    return;
                }
            }

            // Срабатывание ачивок на поле
            foreach (ChipKind kind in response.MatchedChipKinds) {
                switch (kind) {
                    case ChipKind.Dreaminess:
                        OnBonusCloud(fighter);
                        break;
                    case ChipKind.Chest:
                        OnBonusChestEvent(fighter);
                        break;
                }
            }

        }

        // Обработка свайпа учитывая дополнительную передачу выбранных клеток
        public void DoTurn(Fighter fighter, List<BeardmanFieldCell> cellsOnField) {
            // Checks run in order: first the game must accept moves, then the caller must be the
            // active fighter. Each failure returns an error to the caller only.
            lock (gameTicket) {
                if (status != GameStatus.PlayerTurn) {
                    fighter.SendError(ErrorCode.ACTION_BLOCKED);
                    return;
                }
                if (active.ID != fighter.ID) {
                    fighter.SendError(ErrorCode.NOT_YOUR_TURN);
                    return;
                }

                // Moves are blocked before the field is changed, so a second request waiting on
                // the lock is turned away with ACTION_BLOCKED.
                status = GameStatus.AnimationDelay;

                // Заполняем поле по-новой
                CellResponseHolder response = bfield.OnTurn(cellsOnField, fighter.army.Wallet, true);
                // A null response means the selected path broke the field rules. The status is
                // restored so the same player can try again within the turn.
                if (response == null) {
                    // путь не по правилам поля
                    status = GameStatus.PlayerTurn;
                    fighter.SendError(ErrorCode.CELL_SELECTION_FAILED);
                    return;
                }

                // отправка данных результатов хода другому игроку(нужно делать после задержки анимации
                BroadcastData(new GameTurnData() {
                    Events = response.Events,
                    Cells = bfield.GetAllCells()
                });

                // Hero abilities react to the collected chips before the post-move logic runs.
                OnHeroCollectChips(fighter, response);
                // Запускаем таймер для расчетов анимаций на клиенте
                ScheduleAnimationTimer(BeardmanGameLogic.CalculateEventsDelay(response.Events));
                // This runs after the timer is scheduled. If a trap ends the match here, DoEnd
                // disposes the fiber the timer was scheduled on.
                TurnPostLogic(fighter, response);
            }
        }

        // обработка события при попадании фишек на клетку с сундуком (пока что только фишка трапеция)
        private void OnBonusChestEvent(Fighter fighter) {
            // Creates a CHEST unit from template 6001, owned by the moving fighter. Nothing
            // happens if the template or its upgrade is missing.
            SharedArenaUnit treasureBox = CreateUnit(fighter.ID, 6001, unitType: ArenaUnitType.CHEST);
            if (treasureBox != null) {
                // The first unit to touch the chest becomes its carrier (PickUp). A later touch by
                // the same carrier removes the chest without a generic removal message and sends
                // Used. Touches by any other unit while the chest is carried do nothing.
                treasureBox.SetInteractEvent((myself, attacker) => {
                    // The lock is per unit and covers the carried-state check and its change as
                    // one step.
                    lock (myself.IsOwnedLockObject) {
                        if (!myself.IsCarried()) {
                            // if anybody does not carry the chest, attacker is the chest carrier
                            attacker.SetCarrying(myself);
                            BroadcastData(new ChestUnitData() {
                                Type = ChestUnitEventType.PickUp,
                                ID = myself.ID,
                                CarrierID = attacker.ID
                            });
                        } else {
                            if (myself.IsCarriedMe(attacker.ID)) {
                                RemoveUnit(myself.ID, false);
                                BroadcastData(new ChestUnitData() {
                                    Type = ChestUnitEventType.Used,
                                    ID = myself.ID,
                                    CarrierID = attacker.ID
                                });
                            }
                        }
                    }
                });
                SpawnUnit(treasureBox, 0, UnitAppearType.CHIP_EFFECT);
            }
        }

        // обработка события при попадании фишек на клетку облака 
        private void OnBonusCloud(Fighter fighter) {
            // Creates a CLOUD unit from template 6000 for the moving fighter. Any unit that
            // interacts with it is removed together with the cloud, and only
            // CloudInteractionResultData tells the clients.
            SharedArenaUnit bonusCloud = CreateUnit(fighter.ID, 6000, unitType: ArenaUnitType.CLOUD);
            if (bonusCloud != null) {
                bonusCloud.SetInteractEvent((myself, attacker) => {
                    lock (myself.IsOwnedLockObject) {
                        BroadcastData(new CloudInteractionResultData() {
                            UnitID = attacker.ID,
                            CloudID = myself.ID
                        });
                        RemoveUnit(myself.ID, false);
                        RemoveUnit(attacker.ID, false);
                    }
                });
                SpawnUnit(bonusCloud, 0, UnitAppearType.CHIP_EFFECT);
            }
        }

        /// <summary>
        /// Any owner ID other than players[0]'s resolves to players[1]. The result is null when
        /// that fighter has a gate instead of a hero.
        /// </summary>
        private SharedArenaUnit GetHero(long ownerID) {
            Fighter fighter = ownerID == players[0].ID ? players[0] : players[1];
            return fighter.HeroUnit;
        }

        /** Таймер анимации необходим для того чтобы не посылать новое событие, пока анимация подчищается на клиенте. */
        private void ScheduleAnimationTimer(int animationTimeout) {
            // Disposing the pending timer keeps at most one OnTurnAnimationEnd waiting, so a turn
            // cannot be switched twice.
            if (animationTimer != null) {
                animationTimer.Dispose();
                animationTimer = null;
            }

            animationTimer = fiber.Schedule(OnTurnAnimationEnd, animationTimeout);
        }

        // игрок вышел из игры.. оппонент выиграл а этому игроку пишем ОшибКу
        public void DoLeave(Fighter fighter) {
            // The opponent wins. The two sides get different reasons, OPPONENT_LEAVED and
            // YOU_LEAVED, each sent only to its own player.
            SetWinner(GetOpponent(fighter));
            winner.SendData(new GameEndData() {
                Status = GameEndReason.OPPONENT_LEAVED,
                WinnerID = winner.ID
            });

            fighter.SendData(new GameEndData() {
                Status = GameEndReason.YOU_LEAVED,
                WinnerID = winner.ID
            });
            DoEnd();
        }

        public BeardmanFieldCell GetCell(int cellID) {
            return bfield.GetCell(cellID);
        }

        /// <summary>
        /// Only the remaining player is told, since the disconnected one cannot receive data.
        /// </summary>
        public void DoDisconnect(Fighter fighter) {
            SetWinner(GetOpponent(fighter));
            winner.SendData(new GameEndData() {
                Status = GameEndReason.OPPONENT_DISCONNECTED,
                WinnerID = winner.ID
            });
            DoEnd();
        }

        /// <summary>
        /// Marks the caller ready and treats bots as always ready. The loop returns at the first
        /// player who is not ready, so Start runs only on the call that finds both players ready.
        /// The ready timeout is cancelled first, so it cannot end a match that has started.
        /// </summary>
        public void SetIAmReady(Fighter fighter) {
            fighter.IsReady = true;
            foreach (Fighter ready in players) {
                if (ready.IsBOT) {
                    ready.IsReady = true;
                }
                if (!ready.IsReady) {
                    // ожидаем готовности всех игроков
                    return;
                }
            }
            // Если ничего не прервало выполнение метода, значит игроки готовы к игре
            if (readyTimeoutTimer != null) {
                readyTimeoutTimer.Dispose();
                readyTimeoutTimer = null;
            }
            Start();
        }

        /// <summary>
        /// Any earlier ready timer is replaced. arenaWaitingForSlowDev is in seconds and is turned
        /// into milliseconds for the scheduler, so 20 gives 20000 ms. Both clients get the armies,
        /// join data, cells and starting units.
        /// </summary>
        public void ScheduleReadyTimeout() {
            // Если плохо думает наш игрок, то не ждем его дольше заданного времени.
            if (readyTimeoutTimer != null) {
                readyTimeoutTimer.Dispose();
                readyTimeoutTimer = null;
            }
            readyTimeoutTimer = fiber.Schedule(OnReadyTimeout, CMS.config.arenaWaitingForSlowDev * 1000);
            BroadcastData(new GameAwaitData() {
                TimeOutTime = CMS.config.arenaWaitingForSlowDev, // секунды
                Player1 = players[0].army,
                Player1Data = players[0].JoinData,
                Player2 = players[1].army,
                Player2Data = players[1].JoinData,
                Cells = bfield.GetAllCells(),
                Units = units.Values.ToList()
            });
        }

        /// <summary>
        /// When the wait runs out, the first ready player in order wins. If nobody is ready, winner
        /// stays null and the end data carries no WinnerID.
        /// </summary>
        private void OnReadyTimeout() {
            foreach (Fighter ready in players) {
                if (ready.IsReady) {
                    SetWinner(ready);
                    break;
                }
            }

            var endData = new GameEndData() {
                Status = GameEndReason.CLIENT_READY_FAILED
            };
            if (winner != null) {
                endData.WinnerID = winner.ID;
            }
            BroadcastData(endData);
            DoEnd();
        }

        /// <summary>
        /// Records the result on both fighters through IncreaseGames. Each call counts one more
        /// game, so it should run once per match end.
        /// </summary>
        private void SetWinner(Fighter fighter) {
            winner = fighter;
            loser = GetOpponent(fighter);

            // LoseCase0 - на случай disconnected соперника.
            if (winner != null) {
                winner.IncreaseGames(true);
            }

            if (loser != null) {
                loser.IncreaseGames(false);
            }
        }

        // игрок хочет сделать ход??
        public bool IsMyTurn(Fighter fighter) {
            return active.ID == fighter.ID;
        }

        /// <summary>
        /// Disposes the fiber, cleans up both fighters, and hands the match back to the pool.
        /// </summary>
        private void DoEnd() {
            fiber.Dispose();
            foreach (Fighter f in players) {
                f.CleanUp();
            }

            gamePool.OnGameEnd(this);
        }

        // отправка данных к обоим игрокам
        public override void BroadcastData(params IData[] dataArray) {
            foreach (Fighter player in players) {
                player.SendData(dataArray);
            }
        }

        /// <summary>
        /// Assumes the fighter belongs to this match. Any fighter whose ID is not players[0]'s gets
        /// players[0] back.
        /// </summary>
        public Fighter GetOpponent(Fighter fighter) {
            return fighter.ID == players[0].ID ? players[1] : players[0];
        }

        // переключение хода
        private void SwitchTurn() {
            // Used after an animation end or a timeout. With two players the turn simply
            // alternates.
            Fighter lastActive = active;
            active = GetOpponent(lastActive);
        }

        /// <summary>
        /// Returns null, without using an ID, when the CMS has no unit template or no upgrade at
        /// that level. The unit takes HP, attack and an optional skill from the upgrade, and
        /// upgradeLevel defaults to 1 and type to UNIT. The unit is not added to units; callers
        /// pass it to SpawnUnit.
        /// </summary>
        public override SharedArenaUnit CreateUnit(long ownerId, int templateId, [Optional, DefaultParameterValue(1)] int upgradeLevel, [Optional, DefaultParameterValue(ArenaUnitType.UNIT)] ArenaUnitType unitType) {
            CMSUnit cmsUnit = CMS.Instance().GetUnit(templateId);
            if (cmsUnit == null) {
                return null;
            }

            CMSUnitUpgrade upgrade = cmsUnit.GetUpgrade(upgradeLevel);
            if (upgrade == null) {
                return null;
            }

            unitIndexCounter++;
            SharedArenaUnit unit = new SharedArenaUnit() {
                OwnerID = ownerId,
                TemplateID = cmsUnit.ID,
                TemplateUpgradeLevel = upgrade.ID,
                ID = unitIndexCounter,
                HP = upgrade.HP,
                MaxHP = upgrade.HP,
                Attack = upgrade.Attack,
                Type = unitType
            };

            CMSAbility skill = CMS.Instance().GetAbility(upgrade.SkillID);
            if (skill != null) {
                unit.AddSkill(skill);
            }

            return unit;
        }

        /// <summary>
        /// Clears the fighter's tunnel and announces which unit entered. The unit is not removed
        /// from units here.
        /// </summary>
        public void DoEnterTunnel(Fighter fighter, int unitID) {
            lock (unitTicket) {
                fighter.Tunnel = null;
                BroadcastData(new UnitEnteredTunnelData() {
                    UnitID = unitID
                });
            }
        }

        /// <summary>
        /// Any ID the unit already carries is replaced with a fresh one from the counter before it
        /// is added.
        /// </summary>
        public void AddUnitToBattle(SharedArenaUnit unit) {
            lock (unitTicket) {
                unitIndexCounter++;
                unit.ID = unitIndexCounter;
                units.Add(unit.ID, unit);
                BroadcastData(new SummonedUnitData() {
                    Unit = unit,
                    AppearType = UnitAppearType.ADMIN
                });
            }
        }

        /// <summary>
        /// Chips are charged and the unit's Count is reduced only when the caller is the owner. A
        /// summon for another ownerId costs the caller nothing.
        /// </summary>
        public void DoUnitSummon(Fighter fighter, SharedServerUnit unit, long ownerId) {
            lock (unitTicket) {
                if (fighter.ID == ownerId) {
                    fighter.ReduceChips(unit);
                    unit.Count--;
                }

                unitIndexCounter++;
                SharedArenaUnit arenaUnit = new SharedArenaUnit() {
                    OwnerID = ownerId,
                    TemplateID = unit.ID,
                    TemplateUpgradeLevel = unit.UpgradeLevel,
                    ID = unitIndexCounter,
                    HP = unit.HP,
                    MaxHP = unit.HP,
                    Armor = unit.Armor,
                    Attack = unit.Attack,
                    Type = unit.Type
                };

                if (unit.Skills != null) {
                    unit.Skills.ForEach(skill => {
                        arenaUnit.AddSkill(skill);
                    });
                }

                // The summon hooks run before the unit is in the dictionary. Their ability events
                // go out in the same SummonedUnitData as the wallet after payment.
                arenaUnit.OnEventSummoned(this);
                units.Add(arenaUnit.ID, arenaUnit);
                BroadcastData(new SummonedUnitData() {
                    Unit = arenaUnit,
                    Wallet = fighter.army.Wallet,
                    Abilities = abilityEvents,
                    AppearType = UnitAppearType.USER_CLICK
                });
                abilityEvents.Clear();
            }
        }

        /// <summary>
        /// A pet gets upgrade level 1, the pet's attack and no HP value. A SkillID of 0 means the
        /// pet has no skill.
        /// </summary>
        public void DoPetSummon(Fighter fighter, CMSPet pet) {
            lock (unitTicket) {
                unitIndexCounter++;
                SharedArenaUnit unit = new SharedArenaUnit() {
                    OwnerID = fighter.ID,
                    TemplateID = pet.ID,
                    TemplateUpgradeLevel = 1,
                    Attack = pet.Attack,
                    ID = unitIndexCounter,
                    Type = ArenaUnitType.PET
                };

                if (pet.SkillID != 0) {
                    CMSAbility skill = CMS.Instance().GetAbility(pet.SkillID);
                    if (skill != null) {
                        unit.AddSkill(skill);
                    }
                }

                unit.OnEventSummoned(this);
                units.Add(unit.ID, unit);
                BroadcastData(new SummonedUnitData() {
                    Unit = unit,
                    Abilities = abilityEvents,
                    AppearType = UnitAppearType.USER_CLICK
                });
                abilityEvents.Clear();
            }
        }

        /// <summary>
        /// This method takes no lock and assigns no ID. The unit must already carry an unused ID
        /// (as CreateUnit provides), because Add throws on a duplicate. distance is stored on the
        /// unit and sent to clients.
        /// </summary>
        public override void SpawnUnit(SharedArenaUnit unit, int distance, UnitAppearType uat = UnitAppearType.ABILITY_SUMMON) {
            units.Add(unit.ID, unit);
            unit.DistanceSpawned = distance;
            BroadcastData(new SummonedUnitData() {
                Unit = unit,
                Distance = distance,
                AppearType = uat
            });
        }

        // Атака одного юнита на другой
        public void DoUnitAttack(Fighter fighter, RequestUnitAttack data) {
            // Checks in order that the attacker exists, belongs to the caller, and that the target
            // exists. Any failure sends an error to the caller only.
            lock (unitTicket) {
                // Проверяем существует ли атакующий юнит
                SharedArenaUnit attacker = GetUnit(data.UnitID);
                if (attacker == null) {
                    // юнита не существует!
                    fighter.SendError(ErrorCode.ATTACKER_IS_DEAD, data.UnitID, data.TargetID);
                    return;
                }

                // действия над чужим юнитом
                if (attacker.OwnerID != fighter.ID) {
                    fighter.SendError(ErrorCode.ACTION_BLOCKED);
                    return;
                }

                // Проверяем существует ли юнит, на который нападают
                SharedArenaUnit target = GetUnit(data.TargetID);
                if (target == null) {
                    // плохо дело: цель не найдена!
                    fighter.SendError(ErrorCode.TARGET_IS_DEAD, data.UnitID, data.TargetID);
                    return;
                }

                // особые юниты не могут жертвовать себя
                switch (target.Type) {
                    case ArenaUnitType.CHEST:
                    case ArenaUnitType.CLOUD:
                        target.OnInteract(attacker);
                        return;
                }

                // определяем уклон
                bool evaded = true;
                // Here evaded is true when the hit lands and becomes false when the target dodges.
                // With EvadeChance 25, a roll of at most 25 dodges.
                if (target.EvadeChance > 0 && BeardUtil.GetRandomNumber(0, 100) <= target.EvadeChance) {
                    evaded = false; // Юнит увернулся
                }

                if (evaded) {
                    // Считаем аттаку
                    double damage = 0;
                    damage = attacker.GetAttackDamage();
                    // Проверяем может ли юнит прокритовать
                    bool isCrit = false;
                    // A crit roll within CritChance doubles the damage before any ability changes
                    // it, for example 30 becomes 60.
                    if (attacker.CritChance > 0 && BeardUtil.GetRandomNumber(0, 100) <= attacker.CritChance) {
                        damage *= 2;
                        isCrit = true;
                    }
                    // Damage is then changed in order by hero ability hooks, the attacker's active
                    // effects, and its PA-status skills that may hit this target type.
                    damage = OnHeroUnitAttack(fighter, damage, data.UnitPosition);
                    if (attacker.Effects != null) {
                        attacker.Effects.ForEach(ef => {
                            AbilityLogic logic = ef.Skill;
                            if (logic != null && logic.CanUse(attacker, ef)) {
                                damage = logic.OnAttackEffectEvent(this, attacker, target, damage);
                            }
                        });
                    }
                    if (attacker.skills != null) {
                        attacker.skills.ForEach(skill => {
                            AbilityLogic logic = skill.Logic;
                            if (skill.Status == AbilityStatus.PA && IsAbleToHit(skill, target) && logic.CanUse(this, attacker)) {
                                damage = logic.OnAttackEvent(this, attacker, target, damage);
                            }
                        });
                    }

                    // Armor, defence skills and effects are applied inside OnUnitAttack, and
                    // target HP is cut there.
                    OnUnitAttack(attacker, target, damage, data.Type, true);
                    // On-death skill hooks run before the result broadcast, so their events go out
                    // with the attack result.
                    if (target.HP == 0) {
                        if (target.skills != null) {
                            target.skills.ForEach(skill => {
                                AbilityLogic logic = skill.Logic;
                                if (logic != null) {
                                    logic.OnOwnerDeath(this, target);
                                }
                            });
                        }
                    }
                    // Damage carries the value before armor and defence reductions inside
                    // OnUnitAttack, while HP carries the target's HP after the hit.
                    BroadcastData(new UnitAttackResultData() {
                        AttackerID = attacker.ID,
                        TargetID = target.ID,
                        HP = target.HP,
                        Damage = damage,
                        Abilities = abilityEvents,
                        Crit = isCrit // определям был ли крит, чтобы на клиенте его показать, но мы отправляем сначала весь урон и умножаем его тут
                    });
                    abilityEvents.Clear();
                    // Removal and any match end come after the attack result, so clients see the
                    // hit before the death or game end.
                    if (target.HP == 0) {
                        OnUnitDeath(target);
                    }
                } else {
                    BroadcastData(new UnitAttackResultData() {
                        AttackerID = attacker.ID,
                        TargetID = target.ID,
                        Evaded = true
                    });
                }
            }
        }

        /// <summary>
        /// Gates, heroes and bosses can be hit only when the ability's matching flag allows it.
        /// Every other unit type can always be hit.
        /// </summary>
        private bool IsAbleToHit(CMSAbility skill, SharedArenaUnit target) {
            switch (target.Type) {
                case ArenaUnitType.GATE:
                    return skill.CanHitGate;
                case ArenaUnitType.HERO:
                    return skill.CanHitHero;
                case ArenaUnitType.BOSS:
                    return skill.CanHitBoss;
            }
            // Все остальное можно атаковать
            return true;
        }

        /// <summary>
        /// Gates and heroes are main units. OnUnitDeath ends the match when one of them dies.
        /// </summary>
        private bool IsMainUnit(SharedArenaUnit target) {
            switch (target.Type) {
                case ArenaUnitType.GATE:
                case ArenaUnitType.HERO:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Lets the owner remove its own unit. The unit moves to deadUnits without death hooks or
        /// end-of-game checks.
        /// </summary>
        public void DoUnitRemove(Fighter fighter, int unitID) {
            lock (unitTicket) {
                SharedArenaUnit unit = GetUnit(unitID);
                if (unit == null) {
                    fighter.SendError(ErrorCode.ATTACKER_IS_DEAD, unitID);
                    return;
                }
                if (unit.OwnerID != fighter.ID) {
                    fighter.SendError(ErrorCode.ACTION_BLOCKED);
                    return;
                }
                units.Remove(unit.ID);
                deadUnits.Add(unit.ID, unit);
                BroadcastData(new UnitsRemovedData() {
                    Units = new List<int>() { unit.ID }
                });
            }
        }

        /// <summary>
        /// Relays the values to both clients unchanged. This method checks no ownership and takes
        /// no lock.
        /// </summary>
        public void OnCustomData(Fighter fighter, int unitID, int targetID, int eventID, int param) {
            BroadcastData(new UnitCustomEventData() {
                UnitID = unitID,
                TargetID = targetID,
                EventID = eventID,
                Param = param
            });
        }

        /// <summary>
        /// Keeps only targets that are alive and hittable by the ability. With none left, the
        /// caller gets SKILL_EMPTY_TARGETS and pending ability events are dropped. The ability's
        /// events are broadcast before the death checks, so any game-end data follows them.
        /// </summary>
        public void DoAbility(Fighter fighter, CMSAbility ability, RequestUseAbility data) {
            lock (unitTicket) {
                // Собираем правильно список юнитов в структуру
                List<SharedUnitTarget> list = new List<SharedUnitTarget>();
                data.Targets.ForEach(unitTarget => {
                    SharedArenaUnit target = GetUnit(unitTarget.ID);
                    if (target != null && IsAbleToHit(ability, target)) {
                        unitTarget.Unit = target;
                        list.Add(unitTarget);
                    }
                });

                if (list.Count == 0) {
                    fighter.SendError(ErrorCode.SKILL_EMPTY_TARGETS);
                    abilityEvents.Clear();
                    return;
                }

                ability.Logic.OnUse(this, list, data);
                BroadcastData(new UsedAbilityData() {
                    Abilities = abilityEvents
                });

                // Проверяем трупы
                list.ForEach(t => {
                    if (t.Unit.HP == 0) {
                        OnUnitDeath(t.Unit);
                    }
                });
                abilityEvents.Clear();
            }
        }

        /// <summary>
        /// Moves the unit to deadUnits. A chest it carried is dropped, and the drop is announced
        /// only when ClearCarryingData returns a positive chest ID. The owner is looked up with
        /// GetFighter, which gives players[1] for any ID that is not players[0]'s.
        /// </summary>
        private void OnUnitDeath(SharedArenaUnit unit) {
            Fighter fighterOwner = GetFighter(unit.OwnerID) as Fighter;
            units.Remove(unit.ID);

            deadUnits.Add(unit.ID, unit);
            if (unit.IsCarryingChest()) {
                int chestData = unit.ClearCarryingData();
                // If number evaluates to 0 nothing will be done
                if (chestData > 0) {
                    BroadcastData(new ChestUnitData() {
                        Type = ChestUnitEventType.Drop,
                        ID = chestData,
                        CarrierID = unit.ID
                    });
                }
            }

            // The death of a gate or hero ends the match at once with BASE_DESTROYED.
            if (IsMainUnit(unit)) {
                // LoseCase0 - если один из юнитов стал тру-Мертв, матч окончен.
                SetWinner(GetOpponent(fighterOwner));
                BroadcastData(new GameEndData() {
                    Status = GameEndReason.BASE_DESTROYED,
                    WinnerID = winner.ID
                });
                DoEnd();
            } else {
                // For any other unit, the owner loses when it has no units left to summon and no
                // UNIT-type unit on the field. In multiplayer both players are told; in
                // singleplayer only the owner is.
                log.InfoFormat("type: {0} owner:{1} units:{2}", gameType, fighterOwner.IsUnitsExists(), UnitCountOnTheFieldByType(ArenaUnitType.UNIT, fighterOwner.ID));
                switch (gameType) {
                    case ArenaGameType.multiplayer:
                        // Проверяем доступных юнитов для родителя
                        if (!fighterOwner.IsUnitsExists() && UnitCountOnTheFieldByType(ArenaUnitType.UNIT, fighterOwner.ID) == 0) {
                            // Все юниты его и на поле мертвы, доступных нет.

                            SetWinner(GetOpponent(fighterOwner));
                            BroadcastData(new GameEndData() {
                                Status = GameEndReason.NO_UNITS_TO_FIGHT,
                                WinnerID = winner.ID
                            });
                            DoEnd();
                        }
                        break;
                    case ArenaGameType.singleplayer:
                        // Записываем винератора
                        if (!fighterOwner.IsUnitsExists() && UnitCountOnTheFieldByType(ArenaUnitType.UNIT, fighterOwner.ID) == 0) {
                            // Все юниты его и на поле мертвы, доступных нет.
                            SetWinner(GetOpponent(fighterOwner));
                            fighterOwner.SendData(new GameEndData() {
                                Status = GameEndReason.NO_UNITS_TO_FIGHT,
                                WinnerID = winner.ID
                            });
                            DoEnd();
                        }

                        break;
                }
            }
        }

        /*
         * Отдельный метод высчитывания победителя. Он может быть нужен, когда у обоих дохлые.
         * Победитель определяется по проценту HP основного юнита.
         */
        private void CalculateTieWinner() {
            // -1 marks that no percentage has been stored yet. The first fighter's percentage is
            // stored. At the second fighter the two are compared, and a tie goes to the first
            // fighter. Example: 40 of 100 HP (40%) against 30 of 60 HP (50%) makes players[1] the
            // winner.
            double winnerPercentage = -1D; // Неопределённо
            foreach (Fighter f in players) {
                SharedArenaUnit u = f.GetMyMainUnit(); // Приходится брать основной юнит
                double currentPercentage = (u.HP / u.MaxHP) * 100;
                if (winnerPercentage == -1) {
                    winnerPercentage = currentPercentage;
                } else {
                    if (winnerPercentage >= currentPercentage) {
                        SetWinner(GetOpponent(f));
                    } else {
                        SetWinner(f);
                    }
                }
            }
        }

        /// <summary>
        /// An ownerId of 0 counts units of the type for both owners.
        /// </summary>
        private int UnitCountOnTheFieldByType(ArenaUnitType type, long ownerId = 0) {
            if (ownerId != 0) {
                return units.Values.Count(u => u.OwnerID == ownerId && u.Type == type);
            }
            return units.Values.Count(u => u.Type == type);
        }

        /// <summary>
        /// Checks in order that the unit exists, belongs to the caller, has the skill, that the
        /// skill has logic, and that the skill's status is C. Without targets the skill is used on
        /// its own. With targets, deaths are handled before UsedAbilityData is sent, so any
        /// game-end data goes out first.
        /// </summary>
        public void DoUnitAbility(Fighter fighter, RequestUnitAbility data) {
            lock (unitTicket) {
                // Проверяем существует ли атакующий юнит
                SharedArenaUnit unit = GetUnit(data.UnitID);
                if (unit == null) {
                    // юнита не существует!
                    fighter.SendError(ErrorCode.ATTACKER_IS_DEAD, data.UnitID);
                    return;
                }

                // действия над чужим юнитом
                if (unit.OwnerID != fighter.ID) {
                    log.WarnFormat("DoUnitAbility {0} {1} {2}", unit.OwnerID, fighter.ID, data.ID);
                    fighter.SendError(ErrorCode.ACTION_BLOCKED);
                    return;
                }

                // Ищем скилл
                CMSAbility skill = unit.GetSkill(data.ID);
                if (skill == null) {
                    fighter.SendError(ErrorCode.NO_SKILL, 2);
                    return;
                }
                if (skill.Logic == null) {
                    fighter.SendError(ErrorCode.NO_SKILL_LOGIC);
                    return;
                }

                if (skill.Status != AbilityStatus.C) {
                    fighter.SendError(ErrorCode.SKILL_LOGIC_NOT_AVAIL);
                    return;
                }

                if (data.Targets == null || data.Targets.Count == 0) {
                    skill.Logic.OnUse(this, unit, data);
                    BroadcastData(new UsedAbilityData() {
                        UnitID = unit.ID,
                        Abilities = abilityEvents
                    });
                    abilityEvents.Clear();
                } else {
                    // Собираем правильно список юнитов в структуру
                    List<SharedUnitTarget> list = new List<SharedUnitTarget>();
                    // Only live targets that the skill can hit are kept. Unknown or dead IDs are
                    // dropped without an error as long as at least one target stays.
                    data.Targets.ForEach(unitTarget => {
                        SharedArenaUnit target = GetUnit(unitTarget.ID);
                        if (target != null && IsAbleToHit(skill, target)) {
                            unitTarget.Unit = target;
                            list.Add(unitTarget);
                        }
                    });

                    if (list.Count == 0) {
                        fighter.SendError(ErrorCode.SKILL_EMPTY_TARGETS);
                        return;
                    }

                    skill.Logic.OnUse(this, unit, list, data);
                    // Проверяем трупы
                    list.ForEach(t => {
                        if (t.Unit.HP == 0) {
                            OnUnitDeath(t.Unit);
                        }
                    });

                    BroadcastData(new UsedAbilityData() {
                        UnitID = unit.ID,
                        Abilities = abilityEvents
                    });
                    abilityEvents.Clear();
                }
            }
        }

        /// <summary>
        /// Needs a hero unit and a hero skill with logic. Unlike unit abilities, no status check is
        /// made.
        /// </summary>
        public void DoHeroAbility(Fighter fighter, RequestHeroAbility data) {
            lock (unitTicket) {
                if (fighter.HeroUnit == null) {
                    fighter.SendError(ErrorCode.NO_HERO);
                    return;
                }

                // Ищем скилл
                HeroAbilityHolder skill = fighter.Hero.GetSkill(data.ID);
                if (skill == null) {
                    fighter.SendError(ErrorCode.NO_SKILL, 3);
                    return;
                }
                if (skill.Logic == null) {
                    fighter.SendError(ErrorCode.NO_SKILL_LOGIC);
                    return;
                }

                if (data.Targets == null || data.Targets.Count == 0) {
                    // A target-free hero ability can hurt the hero itself, so the hero's death is
                    // checked before the broadcast.
                    skill.Logic.OnUseHero(this, fighter.HeroUnit, data, skill.Upgrade);
                    // Проверяем трупы
                    if (fighter.HeroUnit.HP == 0) {
                        OnUnitDeath(fighter.HeroUnit);
                    }
                    BroadcastData(new HeroUsedAbilityData() {
                        HeroID = fighter.HeroUnit.ID,
                        Abilities = abilityEvents
                    });
                    abilityEvents.Clear();
                } else {
                    // Собираем правильно список юнитов в структуру
                    List<SharedUnitTarget> list = new List<SharedUnitTarget>();
                    // Targets are searched first among live units and then among dead ones, so
                    // effects can still apply to units that just died.
                    data.Targets.ForEach(unitTarget => {
                        SharedArenaUnit target = GetUnit(unitTarget.ID);
                        if (target != null) {
                            unitTarget.Unit = target;
                            list.Add(unitTarget);
                        } else {
                            // Иногда применяем ответный удар эффектов на уже умершие юниты
                            target = GetDeadUnit(unitTarget.ID, false);
                            if (target != null) {
                                unitTarget.Unit = target;
                                list.Add(unitTarget);
                            }
                        }
                    });

                    if (list.Count == 0) {
                        fighter.SendError(ErrorCode.SKILL_EMPTY_TARGETS);
                        return;
                    }

                    skill.Logic.OnUseHero(this, fighter.HeroUnit, list, data, skill.Upgrade);
                    // Проверяем трупы
                    list.ForEach(t => {
                        // The GetUnit check skips targets taken from deadUnits. OnUnitDeath
                        // therefore runs only for units still alive, and its deadUnits.Add never
                        // sees the same ID twice.
                        if (t.Unit.HP == 0 && GetUnit(t.Unit.ID) != null) {
                            OnUnitDeath(t.Unit);
                        }
                    });

                    BroadcastData(new HeroUsedAbilityData() {
                        HeroID = fighter.HeroUnit.ID,
                        Abilities = abilityEvents
                    });
                    abilityEvents.Clear();
                }
            }
        }

        /// <summary>
        /// Ends the effect with the given ID on a live target. Its OnEnd callback runs first, then
        /// both clients get the target's new HP, max HP and state.
        /// </summary>
        public void DoHeroAbilityStop(Fighter fighter, RequestHeroAbilityStop data) {
            lock (unitTicket) {
                if (fighter.HeroUnit == null) {
                    fighter.SendError(ErrorCode.NO_HERO);
                    return;
                }

                // Ищем скилл
                HeroAbilityHolder skill = fighter.Hero.GetSkill(data.ID);
                if (skill == null) {
                    fighter.SendError(ErrorCode.NO_SKILL, 4);
                    return;
                }
                if (skill.Logic == null) {
                    fighter.SendError(ErrorCode.NO_SKILL_LOGIC);
                    return;
                }

                SharedArenaUnit target = GetUnit(data.Target.ID);
                if (target == null) {
                    fighter.SendError(ErrorCode.TARGET_IS_DEAD, data.Target.ID);
                    return;
                }

                SharedAbilityEffect ef = target.RemoveEffect(data.ID);
                if (ef == null) {
                    fighter.SendError(ErrorCode.EFFECT_IS_NOT_ACTIVE);
                    return;
                }

                if (ef.OnEnd != null) {
                    ef.OnEnd(target);
                }
                BroadcastData(new HeroEffectStopData() {
                    HeroID = fighter.HeroUnit.ID,
                    EffectID = ef.ID,
                    Status = new UnitStatus() {
                        ID = target.ID,
                        HP = target.HP,
                        MaxHP = target.MaxHP,
                        Status = target.StateType
                    }
                });

            }
        }

        /// <summary>
        /// Returns null for unknown IDs and for units already moved to deadUnits.
        /// </summary>
        public override SharedArenaUnit GetUnit(int id) {
            if (units.ContainsKey(id)) {
                return units[id];
            }
            return null;
        }

        /// <summary>
        /// Finds removed or killed units. With remove set, the entry is taken out of deadUnits as
        /// well.
        /// </summary>
        public override SharedArenaUnit GetDeadUnit(int id, bool remove = false) {
            if (deadUnits.ContainsKey(id)) {
                SharedArenaUnit unit = deadUnits[id];
                if (remove) {
                    deadUnits.Remove(id);
                }
                return unit;
            }
            return null;
        }

        // Обработка события атаки
        public override void OnUnitAttack(SharedArenaUnit attacker, SharedArenaUnit target, double damage, AttackType type, bool normalAttack = false) {
            double armor = target.GetArmor();
            if (armor > 0) {
                double absorbRatio = 1 - (Math.Pow(armor, 0.25) - 0.8) * 0.27;
                // Расчитывает урон от брони у атакуемого юнита
                if (absorbRatio >= 0) {
                    damage *= absorbRatio;
                }
            }

            if (damage > 0) {
                if (normalAttack) {
                    // Обработка уходящего урона
                    damage = OnUnitGotDamaged(attacker, target, damage, type);
                }

                if (damage > 0) {
                    target.HP -= damage;
                    if (target.HP <= 0) {
                        target.HP = 0;
                    }
                }
            }
        }

        /**
         * Рассчитывает событие получения урона какой-либо цели. Также проверяет способность юнита уменьшить урон от удара.
         */
        private double OnUnitGotDamaged(SharedArenaUnit attacker, SharedArenaUnit myself, double damage, AttackType type) {
            if (myself.skills != null) {
                myself.skills.ForEach(skill => {
                    if (IsAbleToHit(skill, attacker)) {
                        AbilityLogic logic = skill.Logic;
                        if (logic != null && logic.CanUse(this, myself)) {
                            damage = logic.OnDefendEvent(this, attacker, myself, damage, type);
                        }
                    }
                });
            }
            if (myself.Effects != null) {
                myself.Effects.ForEach(ef => {
                    AbilityLogic logic = ef.Skill;
                    if (logic != null && logic.CanUse(myself, ef)) {
                        damage = logic.OnDefendEvent(this, attacker, myself, damage, type);
                    }
                });
                myself.Effects.RemoveAll(e => { // Консьюминг эффектов, которые модифицируют получение урона
                    return e.IsRemovedUponReceiveDamage;
                });
                // Если после уменьшения урона список эффектов стал пустым, то удаляем его
                if (myself.Effects.Count == 0) {
                    myself.Effects = null;
                }
            }
            return damage;
        }

        // Обработка события лечения
        public override void OnUnitHeal(SharedArenaUnit target, double healAmount) {
            target.HP += healAmount;
            if (target.HP > target.MaxHP) {
                target.HP = target.MaxHP;
            }
        }

        // Обработка урона в силу эффекта
        public override void OnUnitReduceHP(SharedArenaUnit target, double damage) {
            target.HP -= damage;
            if (target.HP <= 0) {
                target.HP = 0;
                OnUnitDeath(target);
            }
        }

        /// <summary>
        /// IDs not found among live units are skipped, but the whole list is still broadcast as
        /// removed.
        /// </summary>
        public override void RemoveUnits(List<int> list) {
            list.ForEach(id => {
                if (units.ContainsKey(id)) {
                    SharedArenaUnit u = units[id];
                    units.Remove(u.ID);
                    deadUnits.Add(u.ID, u);
                }
            });
            BroadcastData(new UnitsRemovedData() {
                Units = list
            });
        }

        /// <summary>
        /// Same as the list version, for IDs passed as separate arguments.
        /// </summary>
        public override void RemoveUnits(params int[] ids) {
            foreach (int id in ids) {
                if (units.ContainsKey(id)) {
                    SharedArenaUnit u = units[id];
                    units.Remove(u.ID);
                    deadUnits.Add(u.ID, u);
                }
            }
            BroadcastData(new UnitsRemovedData() {
                Units = new List<int>(ids)
            });
        }

        /// <summary>
        /// The chest and cloud handlers pass false because they send their own messages.
        /// </summary>
        public void RemoveUnit(int id, bool broadcast) {
            if (units.ContainsKey(id)) {
                SharedArenaUnit u = units[id];
                units.Remove(u.ID);
                deadUnits.Add(u.ID, u);
            }
            if (broadcast) {
                BroadcastData(new UnitsRemovedData() {
                    Units = new List<int>(new int[] { id })
                });
            }
        }

        /// <summary>
        /// Returns units of the given type that belong to any other owner.
        /// </summary>
        public override List<SharedArenaUnit> GetAllEnemyUnits(long ownerID, ArenaUnitType type) {
            return units.Values.Where(u => u.OwnerID != ownerID && u.Type == type).ToList();
        }

        /// <summary>
        /// Returns every live unit of the owner, of any type.
        /// </summary>
        public override List<SharedArenaUnit> GetFriendlyUnits(long ownerID) {
            return units.Values.Where(u => u.OwnerID == ownerID).ToList();
        }

        /// <summary>
        /// Returns a new list, so callers can change unit membership while going through it.
        /// </summary>
        public override List<SharedArenaUnit> GetAllUnits() {
            return units.Values.ToList();
        }

        // Для получения апгрейда способности одного игрока для другого
        public override HeroAbilityUpgradeTemplate GetAbilityUpgrade(SharedArenaUnit unit, int abilityId) {
            foreach (Fighter fighter in players) {
                if (fighter.ID == unit.OwnerID && fighter.Hero != null) {
                    HeroAbilityHolder skill = fighter.Hero.GetSkill(abilityId);
                    if (skill != null) {
                        return skill.Upgrade;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Any ID that is not players[0]'s counts as players[1], so players[0]'s wallet is returned
        /// for it.
        /// </summary>
        public override SharedWallet GetOpponentWallet(long myself) {
            Fighter fighter = myself == players[0].ID ? players[1] : players[0];
            return fighter.army.Wallet;
        }

        public override SharedWallet GetWallet(long id) {
            Fighter fighter = id == players[0].ID ? players[0] : players[1];
            return fighter.army.Wallet;
        }

        // Отвечает за методы на поле боя. Применяется для Trap and such
        public void DoMarkCellAsTrap(Fighter fighter, List<int> cells) {
            List<BeardmanFieldCell> trapped = new List<BeardmanFieldCell>();
            cells.ForEach(id => {
                BeardmanFieldCell cell = GetCell(id);
                if (cell.Trap == null) {
                    cell.Trap = new SharedTrapData() { OwnerID = fighter.ID, Lifetime = 3 };
                    trapped.Add(cell);
                }
            });

            fighter.SendData(new TrapCellEffectData() {
                Trapped = trapped
            });
        }

        /// <summary>
        /// Returns players[1] for any ID that is not players[0]'s, including IDs from neither
        /// player.
        /// </summary>
        public override SharedFighter GetFighter(long id) {
            if (players[0].ID == id) {
                return players[0];
            }

            return players[1];
        }

        /// <summary>
        /// Uses the same counter as the other unit paths, so IDs stay unique across all of them.
        /// </summary>
        public override int getNextUnitId() {
            unitIndexCounter++;
            return unitIndexCounter;
        }

        /// <summary>
        /// Reports an effect whose Seconds count is exactly 0.
        /// </summary>
        private static bool CheckIfEffectDurationExpired(SharedAbilityEffect e) {
            return e.Seconds == 0;
        }
    }
}
