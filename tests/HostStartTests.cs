using System.Linq;
using UnityEngine;
using Xunit;
using static HostDriver;

// The start through the host's own start call, on a frame budget: PreloadCms, App, StartLogin (its Play button),
// Menu, and the main screen.
public class HostStartTests
{
    [Fact]
    public void StartReachesArenaScreenWithANewPlayerProfile()
    {
        // A new folder means a new player's profile.
        StartNewPlayer("host-start-test-");
        Assert.True(Tutorial.inProgress); // a new player starts in the tutorial; the tests after this one play past it
        Tutorial.instance.SkipAll();
        Host.Program.Send("StartLogin OnPlayButtonClick");
        Assert.True(RunUntil(() => Host.Program.Windows().Contains("Interface/ArenaScreen"), 300));
        // Sixty more frames so the screen finishes loading before the checks.
        Host.Program.RunFrames(60);

        Assert.NotNull(GameObject.FindObjectOfType<ArenaScreen>());
        Assert.Equal("Menu", Application.loadedLevelName);
        // These are the values a new player starts with.
        Assert.Equal(1000, Profile.instance.resources[ResourceKind.Gold]);
        Assert.Equal(5, Profile.instance.resources[ResourceKind.ArenaTickets]);
        Assert.Single(Profile.instance.heroes);
    }
}
