using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using taltalia.enums;
using taltalia.network.data;
using UnityEngine;
using Xunit;

// Jobs of 001_Assets/src/Scripts: the offline server (LocalServer) through a session, packet routing, and the
// client services the screens rest on. Static data comes from a StaticInfoTemplate with every table empty.
public class ScriptsFolderJobsTests
{
    // A view that records the calls the session makes on it (Game implements IFieldView in the game).
    public class View : DispatchProxy
    {
        public readonly List<(string name, object[] args)> Calls = new List<(string, object[])>();
        protected override object Invoke(MethodInfo m, object[] args) { Calls.Add((m.Name, args)); return null; }
        public T Arg<T>(string name) => (T)Calls.Last(c => c.name == name).args.OfType<T>().First();
    }

    static StaticInfoTemplate Template()
    {
        var t = new StaticInfoTemplate { se = new StaticInfoTemplate.SettingsTemplate() };
        foreach (FieldInfo f in typeof(StaticInfoTemplate).GetFields().Where(f => f.FieldType.IsArray))
            f.SetValue(t, Array.CreateInstance(f.FieldType.GetElementType(), 0));
        return t;
    }

    static ScriptsFolderJobsTests()
    {
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(ArenaServerTests).TypeHandle);
        string root = AppContext.BaseDirectory;
        while (!Directory.Exists(Path.Combine(root, "001_Assets"))) root = Path.GetDirectoryName(root);
        Engine.AddResourcesRoot(Path.Combine(root, "001_Assets"));
        var t = Template();
        t.lv = new[] { new StaticInfoTemplate.LevelTemplate { id = 9001, mid = 1, glv = 1 } };
        t.ex = new[] { new StaticInfoTemplate.ExperienceTemplate { lv = 1 } };
        t.tw = new[] { new StaticInfoTemplate.TowerTemplate { lv = 1 } };
        t.se.mal = 5;
        Info.UpdateFromTemplate(t, false);
        TimeManager.init(new GameObject("time").AddComponent<TimeManager>());
        AuthData.init();
        Profile.init();
    }

    [Fact]
    public void LocalServerPlaysAnArenaGameAgainstTheBotFromJoinToTheEnd()
    {
        Engine.AddComponents("TestLocalSession", typeof(GameSession), typeof(LocalServer));
        Engine.AddBuilder("TestLocalSession", g => {
            typeof(Server).GetField("gameSession", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(g.GetComponent<LocalServer>(), g.GetComponent<GameSession>());
            typeof(GameSession).GetField("server", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(g.GetComponent<GameSession>(), g.GetComponent<LocalServer>());
        });
        var manager = new GameObject("sessions").AddComponent<SessionManager>();
        typeof(SessionManager).GetField("localModel", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(manager, Resources.Load("TestLocalSession"));

        Profile.instance.GameType = BattlefieldType.Pve;
        ChipKind[] colors = { ChipKind.Blue, ChipKind.Green, ChipKind.Purple, ChipKind.Red };
        ChipKind[] preset = Enumerable.Range(0, 36).Select(n => n >= 8 && n <= 10 ? ChipKind.Blue : colors[(n / 6 % 2) * 2 + n % 2]).ToArray();
        manager.startSession(new SessionData(SessionType.local, GameMode.SimpleGame, BattlefieldType.Pve, 9001, 1, preset));
        GameSession session = manager.currentSession;
        var view = DispatchProxy.Create<IFieldView, View>();
        session.setView(view);
        var rec = (View)(object)view;
        Engine.RunFrame();
        Engine.RunFrame();

        Assert.Equal(new[] { AuthData.numericUid, 1234567890L }, session.getPlayers().Select(a => a.OwnerID));

        session.readyForArenaGame();
        Engine.RunFrame();
        Assert.Equal(session.myId, rec.Arg<GameStartDataWrapper>("processStartGame").gameStartData.TurnID);
        Assert.True(session.isMyMove);

        session.doTurn(session.myId, new List<int> { 23, 24, 25 });
        Engine.RunFrame();
        var turn = rec.Arg<GameTurnData>("processTurnEvents");
        Assert.Equal(new[] { 23, 24, 25 }, turn.Events.OfType<taltalia.field.events.EvtUsedCell>().Select(e => e.Index));

        session.surrender();
        Engine.RunFrame();
        var end = rec.Arg<GameEndData>("processEndGame");
        Assert.Equal(1234567890L, end.WinnerID);
        Assert.Same(end, session.getGameEndData());
    }
}
