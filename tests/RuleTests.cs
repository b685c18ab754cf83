/*
 * Checks the framework and the data rules on their own rather than through play: state machine
 * transitions and hook order, the UI panel stack, upgrade costs and stat clamping, fallback for
 * bad saved data, timer control, message bodies for the game panel, and command and view message
 * routing. Small helper classes record what the framework calls: a state that logs its hooks, a
 * command that collects what it runs, and a view that lists the message names it receives. Each
 * test still starts with Fresh.World because the framework objects are static and shared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Framework;
using UnityEngine;
using Xunit;
using static Fresh;

public class RuleTests
{
    /// <summary>Logs its hooks with the system's current state at that time.</summary>
    class Rec : FSMState
    {
        /// <summary>
        /// Shared by every Rec in a test, so the entries from both states end up in one ordered
        /// list.
        /// </summary>
        readonly List<string> log;
        public Rec(int id, List<string> log) : base(id) => this.log = log;
        /// <summary>
        /// Records the system's current state at the moment of the hook, which shows whether the
        /// switch has already happened.
        /// </summary>
        public override void DoBeforeEntering() => log.Add($"enter {ID} at {system.currentState.ID}");
        public override void DoBeforeLeaving() => log.Add($"leave {ID} at {system.currentState.ID}");
    }

    class Cmd : ICommand
    {
        /// <summary>
        /// Static because the framework creates the command from its type; it is cleared before
        /// use.
        /// </summary>
        public static List<IMessage> ran = new List<IMessage>();
        public void Execute(IMessage message) => ran.Add(message);
    }

    class Listener : View
    {
        public List<string> got = new List<string>();
        public override void OnMessage(IMessage message) => got.Add(message.Name);
    }

    [Fact]
    public void FSMSystemIgnoresUnknownAndSameStatesAndOrdersHooks()
    {
        Fresh.World();
        var log = new List<string>();
        Rec a = new Rec(1, log), b = new Rec(2, log);
        var fsm = new FSMSystem(a);
        fsm.AddState(b);
        // Building the system enters the first state at once; adding a second state calls no hook.
        Assert.Equal(new[] { "enter 1 at 1" }, log);
        log.Clear();

        // An unknown id and the current id both leave the state unchanged, call no hook, and keep
        // previousState null.
        fsm.PerformTranslate(9);
        Assert.Same(a, fsm.currentState);
        fsm.PerformTranslate(1);
        Assert.Empty(log);
        Assert.Null(fsm.previousState);

        fsm.PerformTranslate(2);
        // Leave runs while state 1 is still current, and enter runs after state 2 has become
        // current.
        Assert.Equal(new[] { "leave 1 at 1", "enter 2 at 2" }, log);
        Assert.Same(a, fsm.previousState);
        Assert.Same(b, fsm.currentState);
    }

    [Fact]
    public void UIManagerStacksPopsAndReleases()
    {
        Fresh.World();
        APanelViewBase menu = Top;
        // Pushing the panel that is already on top does not stack it twice.
        UI.PushPanel<MainMenuView>("MainMenuView");
        Assert.Single(UI.panelStack);

        UI.PushPanel<HintPanelView>("HintPanelView");
        APanelViewBase hint = Top;
        Assert.IsType<HintPanelView>(hint);
        Assert.Equal(2, UI.panelStack.Count);
        // A pushed panel becomes the last child of the UI root.
        Assert.Same(hint.transform, UI.uiRootView.GetChild(UI.uiRootView.childCount - 1));

        UI.PopPanel();
        Assert.Same(menu, Top);
        // A popped panel is hidden through its CanvasGroup: alpha 0 and no raycasts.
        Assert.Equal(0, hint.GetComponent<CanvasGroup>().alpha);
        Assert.False(hint.GetComponent<CanvasGroup>().blocksRaycasts);

        // After a frame, the main menu view still exists and is still registered, while the hint
        // panel is destroyed and removed from the dictionary.
        UI.ReleasePanel("MainMenuView");
        UI.ReleasePanel("HintPanelView");
        Do("wait 0.1");
        Assert.True(menu != null);
        Assert.Same(menu, UI.panelDict["MainMenuView"]);
        Assert.True(hint == null);
        Assert.False(UI.panelDict.ContainsKey("HintPanelView"));
    }

    [Fact]
    public void PlayerDataUpgradesClampsLevelsAndDies()
    {
        Fresh.World();
        PlayerDataManager d = Data;
        PlayerData p = d.playerData;
        // Runs the same checks for strength, attack and stamina: each entry gives the buy action,
        // the current cost and the current level.
        foreach (var (buy, cost, level) in new (Action, Func<int>, Func<float>)[] {
            (d.AddStrength, d.GetStrengthPoints, () => p.strengthUI),
            (d.AddAttack, d.GetAttackPoints, () => p.attackUI),
            (d.AddStamina, d.GetStaminaPoints, () => p.staminaUI) })
        {
            p.adventurePoints = 120000;
            for (int i = 0; i < 8; i++)
            {
                // Cost doubles with each level: 200, 400, up to 25600 for the eighth.
                Assert.Equal(200 << i, cost());
                buy();
            }
            Assert.Equal(8, level());
            // A ninth buy at level 8 changes nothing and shows the limit hint.
            buy();
            Assert.Equal(8, level());
            // The eight buys cost 200 * (2^8 - 1) = 51000, so 120000 leaves 69000.
            Assert.Equal(69000, p.adventurePoints);
            Assert.Equal("已经达到上限！", ((HintPanelView)Top).HitText.text);
        }

        // Closes the hint and starts a game so the game panel exists for the slider checks.
        Do("click HintPanelView/Enter_BTN", "click MainMenuView/MainMenuPanel/Start_BTN", "wait 0.1");
        d.AddVP(500);
        d.AddThirsty(500);
        d.AddStamina(500);
        // Adding 500 to each stat clamps it at 100.
        Assert.Equal(new[] { 100f, 100f, 100f }, new[] { d.VP, d.Thirsty, d.Stamina });
        Assert.Equal(1, Panel.VP_Slider.value);

        // Exactly 1000 experience fills the level 1 bar without levelling up; one more point moves
        // to level 2 with 1001 / 2000 = 0.5005.
        Assert.DoesNotContain("Level-Up", Out(() => d.AddEmpirical(1000)));
        Assert.Equal("1", Panel.LeveText.text);
        Assert.Equal("1000/1000", Panel.EmpiricalText.text);
        Assert.Equal(1, Panel.Empirical_Slider.value);
        Assert.Contains("Sound: Level-Up", Out(() => d.AddEmpirical(1)));
        Assert.Equal("2", Panel.LeveText.text);
        Assert.Equal("2000/1001", Panel.EmpiricalText.text);
        Assert.Equal(0.5005f, Panel.Empirical_Slider.value, 4);

        // 100 - 99.5 leaves 0.5 stamina, which is still alive; 5 more clamps to 0 and the player
        // dies.
        d.SubStamina(99.5f);
        Assert.Equal(GameState.GameInit, Game.gameState);
        Assert.NotEqual("PlayerDiethState", PlayerState);
        d.SubStamina(5);
        Assert.Equal(0, d.Stamina);
        Assert.Equal(0, Panel.Stamina_Slider.value);
        Assert.Equal("PlayerDiethState", PlayerState);
        Assert.Equal(GameState.GameOver, Game.gameState);
        Assert.Empty(UnityEngine.World.errors);
    }

    [Fact]
    public void BadSavedDataGivesTheDefaults()
    {
        // A malformed and an empty saved text both give a player data with the default values.
        foreach (string bad in new[] { "{oops", "" })
        {
            Save(bad);
            Fresh.World(keepPrefs: true);
            Assert.Equal(1, Data.playerData.leve);
            Assert.Equal(100, Data.playerData.hp_Max);
            Assert.Equal(8, Data.playerData.strengthUI_Max);
        }
    }

    [Fact]
    public void TimersStopResumeAndRemoveDuringARun()
    {
        Fresh.World();
        Do("click MainMenuView/MainMenuPanel/Start_BTN");
        var timers = Manager<TimerManager>("TimerManager");
        GameTimeBehaviour self = new GameTimeBehaviour(10), next = new GameTimeBehaviour(10), stopped = new GameTimeBehaviour(10);
        bool deleted = false;
        // This timer removes itself from inside its first update, so it ticks once and its delete
        // handler runs.
        self.updateEvent = _ => self.Remove();
        self.deleteEvent = () => deleted = true;
        foreach (var t in new[] { self, next, stopped }) timers.AddTimerEvent(t);
        stopped.Stop();
        Do("wait 2");
        Assert.True(deleted);
        Assert.Equal(1, self.tick);
        Assert.Equal(2, next.tick);
        // The neighbour ticks twice in two seconds, leaving 10 - 2 = 8, while the stopped timer
        // does not count.
        Assert.Equal(8, next.currentTime);
        Assert.Equal(0, stopped.tick);

        stopped.Resume();
        // After Resume, the stopped timer ticks once in a second (10 - 1 = 9), and the deleted one
        // no longer counts.
        next.Delete();
        Do("wait 1");
        Assert.Equal(1, stopped.tick);
        Assert.Equal(9, stopped.currentTime);
        Assert.Equal(2, next.tick);
        Assert.Equal(1, self.tick);
    }

    [Fact]
    public void GamePanelTakesOnlyWellShapedBodies()
    {
        Fresh.World();
        Do("click MainMenuView/MainMenuPanel/Start_BTN", "wait 0.1");
        MainFacade f = MainFacade.Instance;
        // A well-formed body is a slider name and a value; a body missing the value, no body, and
        // an unknown slider name all change nothing.
        f.SendMessageCommand("SetSliderValue", "Stamina", 0.25f);
        Assert.Equal(0.25f, Panel.Stamina_Slider.value);
        f.SendMessageCommand("SetSliderValue", new object[] { "Stamina" });
        f.SendMessageCommand("SetSliderValue");
        f.SendMessageCommand("SetSliderValue", "Nothing", 0.5f);
        Assert.Equal(0.25f, Panel.Stamina_Slider.value);
        // The level and experience text needs both strings; a single string is ignored.
        f.SendMessageCommand("SetEmpiricalText", "7", "7000/6500");
        f.SendMessageCommand("SetEmpiricalText", new object[] { "8" });
        Assert.Equal("7", Panel.LeveText.text);
        Assert.Equal("7000/6500", Panel.EmpiricalText.text);
    }

    [Fact]
    public void FrameworkRunsRegisteredCommandsAndSendsViewsTheirOwnMessages()
    {
        Fresh.World();
        MainFacade f = MainFacade.Instance;
        Cmd.ran.Clear();
        f.RegisterCommand("Test", typeof(Cmd));
        f.SendMessageCommand("Test", 5);
        // The registered command runs with the message's name and body; after removal, sending the
        // same name runs nothing.
        Assert.Equal("Test", Cmd.ran.Single().Name);
        Assert.Equal(5, Cmd.ran[0].Body);
        f.RemoveMultiCommand("Test");
        f.SendMessageCommand("Test");
        Assert.Single(Cmd.ran);
        GameManager game = Game;
        // Starting the facade again keeps the same GameManager instance.
        f.StartUp();
        Assert.Same(game, Game);

        var view = new GameObject("Listener").AddComponent<Listener>();
        view.RegisterMessage(view, new List<string> { "A" });
        // A view receives only the names it registered.
        f.SendMessageCommand("A");
        f.SendMessageCommand("B");
        Assert.Equal(new[] { "A" }, view.got);
        // Removing a name that was never registered, here C, is accepted along with A, after which
        // A no longer reaches the view.
        view.RemoveMessage(view, new List<string> { "A", "C" });
        f.SendMessageCommand("A");
        Assert.Single(view.got);
    }
}
