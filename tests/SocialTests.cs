using taltalia.network.data;
using UnityEngine;
using Xunit;
using static HostDriver;

// The social screens through the host's own calls: sign-in refused by the stand-ins, the shipyard's social records with
// no social server, and the social server's packets.
public class SocialTests
{
    [Fact]
    public void SettingsSignInButtonIsRefusedAndLeavesThePlayerLoggedOutAndUnrewarded()
    {
        ToMainScreen();
        int teeth = Profile.instance.teeth;
        Tap("ArenaScreen OnCityButtonClick", "Interface/City");
        Tap("City OnSettingsClick", "Interface/City", "Top/SettingsWindow");
        Tap("SettingsWindow/socialConnectButton OnButtonClick", "Interface/City", "Top/SettingsWindow"); // OK.ru answers not logged in
        Assert.False(SocialManager.instance.IsLoggedIn);
        Assert.Equal(1f, GameObject.Find("SettingsWindow/socialConnectButton").GetComponent<UnityEngine.UI.Image>().color.a); // the logged-out look
        Assert.False(GameObject.Find("SettingsWindow").GetComponent<SettingsSocial>().button.activeSelf);
        Assert.True(SocialFirstLogin.IsFirstLogin()); // no first login's reward
        Assert.Equal(teeth, Profile.instance.teeth);
        Tap("SettingsWindow OnClose", "Interface/City");
    }

    [Fact]
    public void ShipyardSendsNoSocialRecordsWithNoSignIn()
    {
        ToMainScreen();
        Tap("ArenaScreen OnCityButtonClick", "Interface/City");
        Tap("City/Shipyard OnButtonClick", "Interface/ShipYard");
        Host.Program.RunFrames(60); // its records would wait half a second after a sign-in
        // Without a sign-in no connection to the social server is opened.
        Assert.False(NetProtocol.instance.isConnected);
        Assert.False(GameObject.Find("ShipYard/socialApi").GetComponent<SocialApi>().isAuthorized);
        Tap("ShipYard ExitToCity", "Interface/City");
    }

    [Fact]
    public void FriendsSeaDistancesPacketIsReadFromItsCode()
    {
        var packet = new FriendSeaDistanceUpdateData { Method = 1, Results = new System.Collections.Generic.Dictionary<long, int> { { 7, 500 } } };
        var serializer = new PacketSerializer();
        // 32 is the code the serializer reads this packet type by; the long key and its value must
        // come back whole.
        var read = (FriendSeaDistanceUpdateData)serializer.deserializeObject(32, serializer.SerializeObject(packet));
        Assert.Equal(500, read.Results[7]);
    }
}
