using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static HostDriver;

// The abilities of the heroes, bosses and pets in the arena battle, as the local server's ArenaGame applies them and the
// client's AbilityExecutor hands them to the units' ability components; the battle's pause.
public class AbilityTests
{
    // The player's moves on the player's turns (the bot answering each) until `done`.
    static bool PlayUntil(GameSession session, Func<bool> done, params ChipKindLocal[] kinds)
    {
        // At most 30 moves, then the result rests on done() alone.
        for (int move = 0; move < 30; move++)
        {
            // A wait can also end because it is the player's move, so only a true done() returns
            // true here.
            if (RunUntil(() => done() || session.isMyMove && Host.Program.Settled, 600) && done()) return true;
            Host.Program.RunFrames(30); // a second into the turn, as the host delivers a typed line
            if (done()) return true;
            // Blue is tried after the given kinds, then any three-of-a-kind. The first kind that
            // has a line on the board is the one dragged.
            BattleTests.Drag(kinds.Append(ChipKindLocal.Blue).Select(kind => BattleTests.FindThreeOfAKind(Game.instance, kind)).FirstOrDefault(line => line != null) ?? BattleTests.FindThreeOfAKind(Game.instance));
            // Waits for the turn to pass so the next round does not drag twice in the same turn.
            RunUntil(() => !session.isMyMove, 200);
        }
        return done();
    }

    // The player's warrior button of a unit kind pressed on the player's turn, once its chips are collected.
    static void Summon(GameSession session, int unitId, ChipKindLocal kind)
    {
        Player me = Game.instance.players.First(p => p is HumanPlayer);
        // Waits for the player's own move as well, because the button is pressed on the player's
        // turn.
        Assert.True(PlayUntil(session, () => me.canBuyUnit(Profile.instance.selectedUnits().First(u => u.Id == unitId)) && session.isMyMove, kind));
        Host.Program.RunFrames(30);
        WarriorButton button = GameUI.instance.playerControls1.getWarriorButtons().Select(b => b.GetComponent<WarriorButton>()).First(b => b.GetUnitId == unitId);
        Host.Program.Send("UICanvas/playerControls1/" + button.name + " OnPointerClick");
    }

    [Fact]
    public void HeroBossAndPetAbilitiesTakeEffectOnUnitsAndEnd()
    {
        HostDriver.ToMainScreen();
        // the player's hero: the sorcerer (hero 11), whose symbol of attack (ability 21) strengthens the player's units near it
        Profile.instance.heroes.ForEach(h => h.selected = false);
        (Profile.instance.heroes.Find(h => h.Id == 11) ?? Profile.instance.AddHero(Info.GetHeroById(11))).selected = true;
        // the army: a boss, the golem (boss 3011), whose stun (skill 11015) strikes with its attacks, and with the spearmen
        // three more kinds of their race, whose pet, the pig (5501), joins them once three of them are in the field
        BossProfile golem = Profile.instance.GetBossById(3011);
        golem.count = 1;
        golem.selected = true;
        foreach (int id in new[] { 5101, 5102, 5103 }) { Profile.instance.GetUnitById(id).count = 1; Profile.instance.GetUnitById(id).selected = true; }
        // The finally puts the counts back even when an assertion fails, so the other battles do
        // not start with this army.
        try { AbilitiesBattle(); }
        finally // the army and the hero the other battles start with
        {
            golem.count = 0;
            foreach (int id in new[] { 5101, 5102, 5103 }) { Profile.instance.GetUnitById(id).count = 0; Profile.instance.GetUnitById(id).selected = false; }
        }
    }

    static void AbilitiesBattle()
    {
        GameSession session = BattleTests.StartArenaBattle();
        Race myRace = Game.instance.battleField.races.First(r => r is PlayerRace);
        Race botRace = myRace.against_race;
        Assert.IsType<Hero>(myRace.Gate);
        Assert.NotNull(myRace.currentPet); // five kinds of the warriors: the pig joins them

        // the golem, summoned into its cage, stuns a bot's unit that it strikes, for the skill's two seconds
        Summon(session, 3011, ChipKindLocal.Green);
        Assert.True(RunUntil(() => myRace.enslavedBoss != null, 300));
        // No kinds are given, so only blue lines, or any line, are played.
        Assert.True(PlayUntil(session, () => botRace.created_units.Any(u => u.HasEffect(ConcreteBufType.StunBuf))));
        DynamicUnit stunned = botRace.created_units.First(u => u.HasEffect(ConcreteBufType.StunBuf));
        // 90 frames is three seconds at 30 frames a second, one more than the stun's two. A
        // destroyed unit also ends the wait.
        Assert.True(RunUntil(() => stunned == null || !stunned.HasEffect(ConcreteBufType.StunBuf), 90));

        // an archer and an axeman sent in one turn: the archer takes the hero's symbol while it is beside the hero, which ends
        // when it has gone out of the hero's reach; with them three units are in the field, and the pig comes
        Player me = Game.instance.players.First(p => p is HumanPlayer);
        // Waits for the blue chips first, so the two Summon calls below fall in one turn.
        Assert.True(PlayUntil(session, () => me.blueCount >= 6 && session.isMyMove));
        Summon(session, 5101, ChipKindLocal.Blue);
        Summon(session, 5102, ChipKindLocal.Blue);
        Effect symbol = new Effect(() => myRace.created_units.Where(u => u.id == 5101), u => u.GetEffect(TurnSymbolEffect.ForwardDamageThree));
        Effect luck = new Effect(() => myRace.created_units, u => u.GetEffect(ConcreteBufType.PigLuckBuf));
        // A single & is used, so both effects are polled every frame. With && the luck effect
        // would go unwatched until the symbol had ended, and a short luck effect could be missed.
        // 1200 frames is 40 seconds.
        Assert.True(RunUntil(() => symbol.TookEffectAndEnded() & luck.TookEffectAndEnded(), 1200), symbol + " " + luck);
        Assert.NotNull(myRace.petObject);
    }

    [Fact]
    public void LinesOfChestAndDreaminessChipsBringTheChestAndTheCloudToTheFieldsCentre()
    {
        GameSession session = BattleTests.StartArenaBattle();
        HostDriver.WithMapEffects();
        // the player's lines of chest and dreaminess chips bring the chest and the cloud to the field's centre
        Assert.True(PlayUntil(session, () => OnTheField<ChestMapAbility>() && OnTheField<CloudMapAbility>(), ChipKindLocal.Chest, ChipKindLocal.Dreaminess));
    }

    /// <summary>
    /// Only effects parented to the field's centre count. The same effect elsewhere on the field
    /// does not.
    /// </summary>
    static bool OnTheField<T>() where T : BaseMapAbility { return UnityEngine.Object.FindObjectsOfType<T>().Any(effect => effect.transform.parent == Game.instance.battleField.BattlefieldCenter); }

    // An effect on one of some units, watched each frame from the moment it is on a unit until it has gone from it.
    class Effect
    {
        readonly Func<System.Collections.Generic.IEnumerable<DynamicUnit>> units;
        readonly Func<DynamicUnit, IUnitBufEffect> effectOf;
        DynamicUnit unit;
        IUnitBufEffect effect;
        bool ended;

        public Effect(Func<System.Collections.Generic.IEnumerable<DynamicUnit>> units, Func<DynamicUnit, IUnitBufEffect> effectOf) { this.units = units; this.effectOf = effectOf; }

        public bool TookEffectAndEnded()
        {
            // Until an effect is seen on some unit, this keeps searching and returns false. After
            // that it watches that one unit only.
            if (effect == null) { unit = units().FirstOrDefault(u => effectOf(u) != null); effect = unit == null ? null : effectOf(unit); }
            else if (!ended) ended = unit == null || effectOf(unit) != effect;
            return ended;
        }

        /// <summary>
        /// The state shown in the assertion message when the wait runs out.
        /// </summary>
        public override string ToString() { return effect == null ? "not taken" : ended ? "ended" : "not ended"; }
    }

    [Fact]
    public void PauseStopsTheBattlesTimeUntilItsBackgroundIsClicked()
    {
        GameSession session = BattleTests.StartArenaBattle();
        Host.Program.RunFrames(30);
        Host.Program.Send("UICanvas OnPauseButtonClick");
        Assert.True(GameUI.instance.isPaused);
        Assert.Equal(0, Time.timeScale);
        Assert.True(RunUntil(() => Host.Program.Windows().Contains("Top/PauseFade"), 60));

        // the turn's 20 seconds stand still under the pause
        Host.Program.RunFrames(30 * 25);
        Assert.True(session.isMyMove);
        Assert.Null(session.getGameEndData());

        Host.Program.Send("PauseFade OnBackgroundClick");
        Assert.True(RunUntil(() => !Host.Program.Windows().Contains("Top/PauseFade"), 90));
        Assert.False(GameUI.instance.isPaused);
        Assert.Equal(1, Time.timeScale);
        // Allows the same 25 seconds after the pause, which is enough for the 20-second turn to
        // run out.
        Assert.True(RunUntil(() => !session.isMyMove, 30 * 25)); // and run on again
    }

    [Fact]
    public void ThreeMissedTurnsLoseTheBattleAndThePlayerIsTold()
    {
        GameSession session = BattleTests.StartArenaBattle();
        // 4500 frames is 150 seconds for three missed turns and the bot's turns between them.
        Assert.True(RunUntil(() => session.getGameEndData() != null, 30 * 150));
        Assert.Equal(taltalia.enums.GameEndReason.TURNS_FAILED, session.getGameEndData().Status);
        Assert.NotEqual(session.myId, session.getGameEndData().WinnerID);
        // the surrender window shows the loss and goes back to the main screen
        Assert.True(RunUntil(() => Host.Program.Windows().SequenceEqual(new[] { "Interface/ArenaScreen" }) && SessionManager.instance.currentSession == null, 900));
    }
}
