/*
 * Drives the app's boot through the test host, which gives canned answers to Android calls, and
 * checks which start state the 2D app's jump info leads to. The last two tests check the state
 * machine itself. Each boot test begins with Host.Reset, so canned answers and recorded calls from
 * one test don't reach the next in the shared "Engine" collection.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class StartTests
{
    [Fact]
    public void Boot_reads_the_android_app_and_reaches_the_home_page()
    {
        Host.Reset();
        // The three values become the near UI distance 30, the far distance 45 and the device
        // frame rate 72, as the asserts below check.
        Host.Answer("getUnitySceneDistance", "30,45,72");
        Boot.Start(false);

        Assert.IsType<MainPageState>(Boot.State);
        Assert.Contains(Host.AndroidCalls, c => c.EndsWith("getUnitySceneDistance()"));
        Assert.Contains(Host.AndroidCalls, c => c.EndsWith("getJumpInfo()"));
        Assert.Contains(Host.AndroidCalls, c => c.EndsWith("setJumpToPlayVideo(False)"));
        Assert.Equal(45f, DataInterchange.Instance.k_uiRootFarPositionZ);
        Assert.Equal(72f, DataInterchange.Instance.deviceFPS);
        // The home page brings the UI to the near distance the app gave.
        Assert.Equal(30f, GameObject.Find("UIRoot(Clone)").transform.position.z);
    }

    [Fact]
    public void Jump_info_true_with_an_id_opens_the_player()
    {
        Host.Reset();
        // The sixth field, 42, is the resource id that sends boot into the video state and into
        // the detail request for 42.
        Host.Answer("getJumpInfo", "true,,18,false,,42");
        Boot.Start(false);

        Assert.IsType<VideoState>(Boot.State);
        Assert.Equal(42, DataInterchange.Instance.resourceid);
        Assert.Contains(Host.AndroidCalls, c => c.EndsWith("callVideoDetailInfo(42)"));
    }

    [Fact]
    public void Jump_info_without_an_id_goes_to_the_home_page()
    {
        Host.Reset();
        // With only four fields there is no id, so the parse error is logged and boot falls back
        // to the home page.
        Host.Answer("getJumpInfo", "true,,18,false");
        Boot.Start(false);

        Assert.IsType<MainPageState>(Boot.State);
        Assert.Contains(Host.Logs, l => l.Contains("Pasing Jump Info Error!"));
    }

    /// <summary>
    /// Logs each hook along with the state the machine holds as current at that moment; a nonzero
    /// next makes Update request that state.
    /// </summary>
    class Probe : FSMState
    {
        public FSMStateMachine fsm;
        public List<string> log;
        public uint next;

        public Probe(string name, uint id, FSMStateType type) : base(name, id, type)
        {
        }

        public override void OnEnter(FSMTranslation translation)
        {
            log.Add(Name + ".OnEnter cur=" + fsm.getCurState().Name);
        }

        public override void OnLeave(FSMTranslation translation)
        {
            log.Add(Name + ".OnLeave cur=" + fsm.getCurState().Name);
        }

        public override void Update(float deltaTime)
        {
            log.Add(Name + ".Update");
            if (next != 0)
            {
                fsm.changeState(next);
            }
        }
    }

    [Fact]
    public void State_change_leaves_the_old_state_current_enters_the_new_one_current_and_updates_it_next_frame()
    {
        Host.Reset();
        FSMStateMachine fsm = new FSMStateMachine();
        List<string> log = new List<string>();
        Probe a = new Probe("A", 1, FSMStateType.STATE_NORMAL);
        Probe b = new Probe("B", 2, FSMStateType.STATE_START);
        a.fsm = b.fsm = fsm;
        a.log = b.log = log;
        b.next = 1;
        fsm.registerState(a);
        fsm.registerState(b);

        // B is the STATE_START state, so start enters it. The first Update switches to A (next =
        // 1) and the second runs A. The log shows OnLeave runs before the current state changes
        // and OnEnter runs after.
        fsm.start();
        fsm.Update(0.1f);
        fsm.Update(0.1f);

        Assert.Equal(new string[] { "B.OnEnter cur=B", "B.Update", "B.OnLeave cur=B", "A.OnEnter cur=A", "A.Update" }, log);
    }

    [Fact]
    public void Change_to_an_unknown_state_is_logged_and_ignored()
    {
        Boot.Start();
        FSMState home = Boot.State;

        // No state is registered as 99, so the machine only logs the request and keeps the home
        // state.
        ClientDaemon.Instance.stateMachine.changeState(99u);

        Assert.Same(home, Boot.State);
        Assert.Contains(Host.Logs, l => l.Contains("no state 99"));
    }
}
