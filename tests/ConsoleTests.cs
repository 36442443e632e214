using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static HostDriver;

// The developer console, the app's version check, the game's log and the app's quit through the host's own calls.
public class ConsoleTests
{
    [Fact]
    public void CornerTapsShowTheDeveloperConsoleWhoseButtonsAddResourcesAndStartALevel()
    {
        ToMainScreen();
        foreach (char side in "LLLRRLLRRR") // the secret taps: the top left and top right corners
        {
            // Each tap is a press and then a release, two frames apart, ten pixels in from the top
            // corner of the side the letter names.
            Engine.SetPointer(new Vector3(side == 'L' ? 10 : Screen.width - 10, Screen.height - 10), true);
            Host.Program.RunFrames(2);
            Engine.SetPointer(new Vector3(side == 'L' ? 10 : Screen.width - 10, Screen.height - 10), false);
            Host.Program.RunFrames(2);
        }
        Assert.NotNull(GameObject.Find("DeveloperWindow"));

        // The gold is read first so that the check is a difference, whatever gold the earlier
        // tests left.
        int gold = Profile.instance.gold;
        // The add count is set before the button that uses it. The check below expects resource
        // 3's button to add those 100 to the gold.
        Host.Program.Send("DeveloperWindow SetResourceCountAdds 100");
        Host.Program.Send("DeveloperWindow GetResource 3");
        Assert.Equal(gold + 100, Profile.instance.gold);

        Host.Program.Send("DevLevelItem OnSelectCurrentLevel"); // the first map's first level
        Assert.Equal(1, Profile.instance.CurrentLevelId);
        Assert.True(RunUntil(() => Application.loadedLevelName == "Game", 600));
        Host.Program.Send("DeveloperWindow OnClose"); // its level list set the first map's episode: closed, the City's and the main screen's again
        Assert.Equal(6, Profile.instance.Episode);
    }

    [Fact]
    public void VersionCheckWithNoAnswerLetsTheGameGoOn()
    {
        ToMainScreen();
        bool? actual = null;
        App.instance.GetComponent<AppConfigLoader>().checkVersion(isActual => actual = isActual); // the CMS on this machine doesn't answer
        // The sleep lets real time pass between frames, so the unanswered request can end within
        // the 600 frames.
        Assert.True(RunUntil(() => { System.Threading.Thread.Sleep(5); return actual != null; }, 600));
        // With no answer the app counts as current, so no update hint appears.
        Assert.True(actual);
        Assert.Null(GameObject.Find("UpdateVersionHintCloud"));
    }

    [Fact]
    public void AnErrorWritesTheGamesLogAndQueuesItsFileForTheUpload()
    {
        ToMainScreen();
        Debug.LogError("an error for the log");
        string log = Path.Combine(LogSupport.Logger.getLogsFolder(), LogSupport.Logger.getFileName());
        // The start's entries show up only if the error wrote out what was buffered before it.
        Assert.Contains("bundleIdentifier", LogSupport.Logger.getLogContent(log)); // the start's entries, written out at the error
        // The upload list in logConfig.json names the current log file.
        Assert.Contains(LogSupport.Logger.getFileName(), File.ReadAllText(Path.Combine(LogSupport.Logger.getLogsFolder(), "logConfig.json")));
    }

    [Fact]
    public void PhonesCompressedLogHoldsEachFlushsOwnLines() // the log's codec on Android and iPhone
    {
        // A new folder for each run, so init starts on a file that does not exist yet.
        string file = Path.Combine(Path.GetTempPath(), "log-" + System.Guid.NewGuid().ToString("N"), "game.log");
        var codec = new LogSupport.LogCodecZ();
        codec.init(file);
        codec.write(file, "one\n");
        codec.flush(file);
        codec.write(file, "two\n");
        codec.flush(file);
        // Two flushes read back as one text, in write order, with neither flush's lines lost or
        // repeated.
        Assert.Equal("one\ntwo\n", codec.getContent(file));
    }

    [Fact]
    public void AppQuitByTheUpdateHintsStoreButtonWritesTheGamesLogToItsLastEntry()
    {
        ToMainScreen();
        Hint.instance.Show("UpdateVersionHint"); // as the version check shows it to an old app
        Host.Program.Send("UpdateVersionHintCloud GoToStore"); // the store's page, and the app quits
        // The quit is only requested here, so the log can still be read from the data folder.
        Assert.True(Engine.QuitRequested);
        string log = File.ReadAllText(Path.Combine(LogSupport.Logger.getLogsFolder(), LogSupport.Logger.getFileName()));
        // TrimEnd drops the trailing line break. The last entry shows the log was written up to
        // the quit.
        Assert.EndsWith("Application.OpenURL: https://play.google.com/store/apps/details?id=com.pelvivex.Beardmens", log.TrimEnd());
    }
}
