using System.Linq;
using UnityEngine;
using Xunit;
using static HostDriver;

// The tutorial through the host's own calls: a new player's first battle plays the preset field and enemies, and the
// anchors of the battle UI show their steps one chapter after another.
public class TutorialTests
{
    [Fact]
    public void ANewPlayersFirstBattleRunsTheTutorialsChaptersThroughItsAnchorsAndTheSkipEndsIt()
    {
        StartNewPlayer("host-tutorial-test-");
        WithoutMapEffects();
        Host.Program.Send("StartLogin OnPlayButtonClick");
        // RunUntil yields true once the condition holds within the bound, so each wait fails the
        // test rather than hanging it.
        Assert.True(RunUntil(() => GameObject.Find("Arena1") != null && Host.Program.Settled, 600));
        Assert.True(Tutorial.inProgress); // a new player starts in it
        Assert.Equal(0, Tutorial.instance.currentChapterId);

        // the arena's first battle: no connection, the local simulation of the preset field against the preset enemies
        Host.Program.Send("Arena1 Select");
        Assert.True(RunUntil(() => SessionManager.instance.currentSession != null, 100));
        GameSession session = SessionManager.instance.currentSession;
        Assert.True(RunUntil(() => Application.loadedLevelName == "Game" && session.isMyMove, 1000));
        // Ordered by index so the comparison doesn't rest on the order the cells are stored in.
        Assert.Equal(TutorialFieldPreset.chipSequencePreset.Take(36), session.getGameAwaitData().Cells.OrderBy(c => c.Index).Select(c => c.Kind));
        var enemy = session.getGameAwaitData().Player2Data;
        Assert.Equal((1, 5001, 2), (enemy.TowerUpgrade, enemy.SelectedUnits.Single().ID, enemy.SelectedUnits.Single().Count));

        // chapter 0, the path to match: the fade, the path's cells and the pig; the player's moves (three blue chips in a row
        // when the field has them, else the path) until the warrior button lights up
        Tutorial tutorial = Tutorial.instance;
        TutorialPathAnimation path = null;
        // The predicate assigns path, so the loop below keeps the object it found; three poses
        // make the shortest matching drag.
        Assert.True(RunUntil(() => (path = GameObject.FindObjectOfType<TutorialPathAnimation>()) != null && path.poses.Count >= 3, 300));
        Assert.True(tutorial.fade.activeSelf && tutorial.button.activeSelf && path.pig.pigAnimator.gameObject.activeSelf);
        Player me = Game.instance.players.First(p => p is HumanPlayer);
        // At most twenty moves; the loop leaves early once the chapter has moved on.
        for (int move = 0; move < 20; move++)
        {
            Assert.True(RunUntil(() => session.isMyMove && path.poses.Count >= 3, 900));
            Host.Program.RunFrames(30); // a second into the turn, as the host delivers a typed line
            // Checked after the frames run, since the last move may have advanced the chapter; a
            // drag now would land in chapter 1.
            if (tutorial.currentChapterId != 0) break;
            // The path is the fallback when the field has no three blue chips in a row.
            BattleTests.Drag(BattleTests.FindThreeOfAKind(Game.instance, ChipKindLocal.Blue) ?? path.poses.ToArray());
            Assert.True(RunUntil(() => !session.isMyMove, 300));
        }
        Assert.True(me.blueCount >= 3);

        // chapter 1, the warrior button: the tutorial's button sends the spearman
        Assert.Equal(1, tutorial.currentChapterId);
        Assert.True(tutorial.button.activeSelf);
        // Unity's overloaded == compares a destroyed object equal to null.
        Assert.True(path == null); // gone with its step
        int blue = me.blueCount;
        Host.Program.Send("Tutorial/button tap");
        // The tap advances the chapter within the Send itself, so no wait is needed.
        Assert.Equal(2, tutorial.currentChapterId);
        Assert.True(RunUntil(() => me.blueCount == blue - 3, 300)); // paid for

        // chapter 2, the pig at the warrior button, then 3, the battle unlocked: the last chapter, done as it shows
        Assert.NotNull(GameObject.FindObjectOfType<TutorialPigAnimation>());
        Host.Program.Send("Tutorial/button tap");
        Assert.False(Tutorial.inProgress);
        // -1 under this key marks the tutorial as done.
        Assert.Equal(-1, PlayerPrefs.GetInt(Tutorial.CHAPTER_KEY));
        Assert.False(tutorial.fade.activeSelf || tutorial.button.activeSelf);

        // the developer console's reset shows the first step again, its skip ends the tutorial: the battle goes on without it
        tutorial.Reset();
        Assert.True(tutorial.fade.activeSelf && tutorial.button.activeSelf && Tutorial.inProgress);
        tutorial.SkipAll();
        Assert.False(Tutorial.inProgress || tutorial.fade.activeSelf || tutorial.button.activeSelf);
        Assert.True(RunUntil(() => session.getGameEndData() != null, 1500)); // the spearman strikes the bot's gate until it falls
        Assert.Equal(session.myId, session.getGameEndData().WinnerID);
    }
}
