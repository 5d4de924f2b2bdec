/*
 * Plays videos end to end through the test host. Jump boots as the 2D app's jump to the player
 * with canned media answers, and Reply delivers the app's detail JSON. The tests then read the
 * recorded Android calls, the UI texts and the game state. Tick waits for the player's real-time
 * position poll, and ShowControls brings back the hidden control bar. The other helpers find UI by
 * name under the UI root. The cases cover the mode chosen by resource type, the controls, gaze
 * seeking, saved positions and what plays after the end.
 */
using System.Diagnostics;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[Collection("Engine")]
public class VideoTests
{
    const string Player = "com.obronor.player.unity.TORBENIXUnityVideoPlay.";
    // The 2D app's jump info for online video 7 and for a local 360 file.
    const string Sea = "true,,36,false,,7", Trip = "true,/sdcard/Movies/trip.mp4,20,true,,0";
    // relatedList naming video 8 (Reef), a JSON text inside the reply as the app sends it.
    const string Reef = "'[{\"id\":{\"value\":8}}]'";

    // The Android app's video detail reply (noticeVideoDetailInfo).
    static string Detail(string type, string name, string status, string related)
    {
        // Builds the reply with single quotes. relatedList is spliced in raw, so callers pass "''"
        // for none or a quoted JSON text such as Reef.
        return "{'code':'0','result':{'resourceType':'" + type + "','name':'" + name + "','status':'" + status
            + "','path':'/sdcard/" + name + ".mp4','liveUrl':'http://127.0.0.1/" + name + ".mp4','relatedList':" + related
            + ",'height':'1080','width':'1920','iconUrl':'','poster':'','description':'','downUrl':'','fileSize':'0','quality':'HD'}}";
    }

    // Boots as the 2D app's jump to the player (getJumpInfo), with the media, volume and brightness answers;
    // on the headset (Android, TORBENIX rig) if asked.
    static void Jump(string jumpInfo, bool headset = false)
    {
        Host.Reset();
        Host.Answer("getJumpInfo", jumpInfo);
        // A duration of 600000 ms and a position of 60000 ms show as 00:10:00 and 00:01:00. Later
        // tests move the position to the end to trigger the end-of-video path, or back to 0 to
        // avoid it.
        Host.Answer("getMediaSize", "1920,1080");
        Host.Answer("getDuration", "600000");
        Host.Answer("getCurrentPosition", "60000");
        Host.Answer("getMaxVolume", "15");
        Host.Answer("getCurrentVolume", "7");
        Host.Answer("getScreenBrightness", "128");
        if (headset)
        {
            Boot.Headset();
        }
        else
        {
            Boot.Start(false);
        }
    }

    // Online video 7, 3D left-right, whose detail the Android app then sends.
    static void PlayOnline(string related = "''", bool headset = false)
    {
        Jump(Sea, headset);
        Reply(Detail("36", "Sea", "ONLINE", related));
    }

    static void Reply(string json)
    {
        Host.SendMessage("APP_TO_UNITY(Clone)", "noticeVideoDetailInfo", json);
        Host.Frames(3);
    }

    // The player polls the position once its 1 s System.Timers.Timer, which runs in real time, has
    // fired: wait for that with a bound generous for a loaded machine, in frames that stop the
    // simulated clock so that nothing else (gaze dwell, hiding the controls) moves meanwhile.
    static void Tick()
    {
        Stopwatch clock = Stopwatch.StartNew();
        // The getDuration call marks that the poll ran. The loop ends on it or after 30 s of wall
        // time, and the assert then fails with a message instead of hanging.
        while (!Called(Player + "getDuration()") && clock.ElapsedMilliseconds < 30000)
        {
            Thread.Sleep(20);
            Host.Frame(0f);
        }
        Assert.True(Called(Player + "getDuration()"), "the player never polled its position");
    }

    static bool Called(string call)
    {
        return Host.AndroidCalls.Exists(c => c.EndsWith(call));
    }

    static GameObject Find(string name)
    {
        return ToolCompents.FindChild(GameObject.Find("UIRoot(Clone)"), name);
    }

    static string Text(string name)
    {
        return Find(name).GetComponent<Text>().text;
    }

    static Camera LeftCamera
    {
        // Looks the camera up on whichever rig is current, so it follows rig swaps.
        get { return AppstoreVRManager.Instance.GetCurManager().transform.Find("Head/TorbenixCamera/LeftCamera").GetComponent<Camera>(); }
    }

    // The viewer looks at the control bar (gazing at the 3D screen hid it).
    static void ShowControls()
    {
        Assert.True(Host.Enter(Find("Mask")));
    }

    [Fact]
    public void Online_video_asks_its_details_then_plays_in_its_mode_with_name_and_times()
    {
        Jump(Sea);
        // An online jump asks for the detail of id 7 before anything plays.
        Assert.True(Called("AppUnityInterface_new.callVideoDetailInfo(7)"));

        Reply(Detail("36", "Sea", "ONLINE", "''"));
        Tick();

        // Resource type 36 maps to player mode 3, and the online liveUrl is what gets played.
        Assert.True(Called(Player + "init(3, http://127.0.0.1/Sea.mp4, currentActivity)"));
        Assert.True(Called(Player + "start()"));
        Assert.Equal(GameStateEnum.VideoPlayPage, AppstoreVRManager.Instance.curState);
        Assert.Equal("Sea", Text("T_Name"));
        Assert.Equal("00:01:00", Text("T_CurTime"));
        Assert.Equal("00:10:00", Text("T_TotalTime"));
    }

    [Fact]
    public void Local_video_plays_in_the_mode_of_its_type_named_after_its_file()
    {
        Jump(Trip);
        Host.Frames(3);

        // A local file (id 0) skips the detail request. Type 20 maps to mode 2 and the 360 page,
        // and the file name without its extension becomes the title.
        Assert.False(Called("callVideoDetailInfo(0)"));
        Assert.True(Called(Player + "init(2, /sdcard/Movies/trip.mp4, currentActivity)"));
        Assert.Equal(GameStateEnum.Video360PlayPage, AppstoreVRManager.Instance.curState);
        Assert.NotNull(GameObject.Find("Video360Panel(Clone)"));
        Assert.Equal("trip", Text("T_Name"));
    }

    [Fact]
    public void Play_pause_seek_volume_and_brightness_reach_the_android_app()
    {
        PlayOnline("''", true);
        Tick();
        ShowControls();

        // One button toggles both ways: the first click pauses and shows B_Play, and the second
        // resumes with start(). The calls are cleared in between so the start() from boot can't
        // satisfy that check.
        Assert.True(Host.Click(Find("B_PauseAndPlay")));
        Assert.True(Called(Player + "pausePlay()"));
        Assert.True(Find("B_Play").activeSelf);
        Host.AndroidCalls.Clear();
        Assert.True(Host.Click(Find("B_PauseAndPlay")));
        Assert.True(Called(Player + "start()"));

        // Swipes on the headset's touchpad.
        Host.SendMessage("TorbenixEventModule", "onTouchMove", "{'touch_event_type':1}");
        // Each seek steps 10 s from the polled position, which stays canned at 60000: type 1 gives
        // 70000 and type 2 gives 50000.
        Host.Frame();
        Assert.True(Called(Player + "seekTo(70000)"));
        Host.SendMessage("TorbenixEventModule", "onTouchMove", "{'touch_event_type':2}");
        Host.Frame();
        Assert.True(Called(Player + "seekTo(50000)"));

        // Volume 7 of 15 and brightness 128 of 255 are step 7 of 15.
        Assert.True(Host.Click(Find("B_VolumeInc")));
        // Volume step 7 goes up to 8 of 15.
        Assert.True(Called("setVolume(currentActivity, 8)"));
        Assert.True(Host.Click(Find("B_LightDec")));
        // Brightness 128 of 255 is step 7, since 128 × 15 / 255 ≈ 7.5 truncates to 7. One step
        // down is 6, which is sent as 6 × 255 / 15 = 102, and the slider shows the step.
        Assert.True(Called("setScreenBrightness(currentActivity, 102)"));
        Assert.Equal(6f, Find("Slider_Light").GetComponent<Slider>().value);
    }

    [Fact]
    public void Headset_logic_switch_pauses_and_resumes_the_video()
    {
        PlayOnline("''", true);
        VideoState video = (VideoState)Boot.State;
        Assert.True(video.isPlay);

        Host.AndroidCalls.Clear();
        // A false logic switch pauses the player; a true one resumes it and fades the scene back
        // in.
        Host.SendMessage("TorbenixEventModule", "onLogicSwitchEvent", "{'logic_switch_value_tag':false}");
        Host.Frame();
        Assert.False(video.isPlay);
        Assert.True(Called(Player + "pausePlay()"));

        Host.SendMessage("TorbenixEventModule", "onLogicSwitchEvent", "{'logic_switch_value_tag':true}");
        Host.Frame();
        Assert.True(video.isPlay);
        Assert.NotNull(GameObject.Find("SceneFade"));
    }

    // The headset's sensor pose (x,y,z,w): the head turns to the side and back to it; a 360 video's
    // controls hide after two seconds on the backdrop, and a head click brings them before the eyes.
    static void HeadClickAfterTurning(string pose)
    {
        // The head first looks 90 degrees to the side, then turns to the given pose and rests for
        // 2.5 s, past the two seconds that hide the controls, before the click.
        Host.Answer("getSensorQuaternion", "0,0.7071068,0,0.7071068");
        Host.Frames(2);
        Host.Answer("getSensorQuaternion", pose);
        Host.Wait(2.5f);
        Host.PressMouse(0);
        Host.Frame();
        Host.Release(KeyCode.Mouse0);
    }

    [Fact]
    public void The_360_controls_come_before_the_eyes_on_a_head_click_and_a_turn()
    {
        Jump(Trip, true);
        Transform controls = Find("PlayController").transform;
        // Looking 30 degrees up; after another panorama mode they come back at the same height.
        HeadClickAfterTurning("-0.258819,0,0,0.9659258");
        // The height after the first click is the reference that the second panorama mode must
        // match to two decimals.
        float height = controls.position.y;
        Assert.True(Host.Click(Find("B_PanoLR")));
        HeadClickAfterTurning("-0.258819,0,0,0.9659258");
        Assert.Equal(height, controls.position.y, 2);

        // Turned 45 degrees to the left, the controls orbit there.
        Host.Answer("getSensorQuaternion", "0,-0.3826834,0,0.9238795");
        Host.Frame();
        ((VideoState)Boot.State).ShowVideoPlayerActionBar2();
        Vector3 to = controls.position - LeftCamera.transform.position;
        to.y = 0;
        Assert.Equal(1f, Vector3.Dot(to.normalized, LeftCamera.transform.forward), 2);
    }

    [Fact]
    public void Gazing_two_seconds_at_the_progress_bar_seeks_there()
    {
        PlayOnline();
        Tick();
        ShowControls();
        Transform eye = LeftCamera.transform;
        // The middle of the bar is half of the 10 minutes.
        Vector3 target = Find("SliderPic").transform.position;
        // Aims the eye at the middle of the bar every frame, for long enough to cover the
        // two-second dwell. Half of 600000 ms gives the 300000 ms seek and 00:05:00.
        for (int i = 0; i < 130; i++)
        {
            eye.forward = target - eye.position;
            Host.Frame();
        }

        Assert.Equal("00:05:00", Text("T_Time"));
        Assert.True(Called(Player + "seekTo(300000)"));
    }

    [Fact]
    public void Mode_button_changes_the_player_mode_and_a_local_file_saves_it()
    {
        Jump(Trip);
        Host.Frames(3);

        // The up-down button switches the player to mode 4. Because this is a local file, it also
        // saves type 33 for the file, so 33 and mode 4 go together as with Reef. The page changes
        // from the 360 panel to the 3D one, with the button highlighted.
        Assert.True(Host.Click(Find("B_3DUD")));

        Assert.True(Called(Player + "changeMode(4)"));
        Assert.True(Called("saveMediaRecent(/sdcard/Movies/trip.mp4, 33)"));
        Assert.Equal(GameStateEnum.VideoPlayPage, AppstoreVRManager.Instance.curState);
        Assert.Null(GameObject.Find("Video360Panel(Clone)"));
        Assert.True(GameObject.Find("Video3DPanel(Clone)/PlayController/B_3DUD/hight").activeSelf);
    }

    [Fact]
    public void Backdrop_and_distance_change_the_3D_screen()
    {
        PlayOnline();
        ShowControls();
        Transform screen = Find("VideoPlay(Clone)").transform;
        temMat mats = GameObject.Find("Startup").GetComponent<temMat>();

        // No backdrop clears the sky material. Far scales the screen to 0.9, and two clicks on
        // near step it by 0.1 each, to 1.0 and then 1.1.
        Assert.True(Host.Click(Find("B_NoScene")));
        Assert.Null(LeftCamera.GetComponent<Skybox>().material);
        Assert.True(Host.Click(Find("B_FarScene")));
        Assert.Equal(new Vector3(0.9f, 0.9f, 1f), screen.localScale);
        Assert.True(Host.Click(Find("B_NearScene")));
        Assert.True(Host.Click(Find("B_NearScene")));
        Assert.Equal(new Vector3(1.1f, 1.1f, 1f), screen.localScale);

        // The video backdrop resets the scale, restores the video sky and hides the distance
        // slider.
        Assert.True(Host.Click(Find("B_VideoScene")));
        Assert.Equal(Vector3.one, screen.localScale);
        Assert.Same(mats.videoSkyLeft, LeftCamera.GetComponent<Skybox>().material);
        Assert.False(Find("Slider_Scene").activeSelf);
    }

    [Fact]
    public void Position_is_saved_on_leaving_sought_on_the_next_start_and_dropped_near_the_end()
    {
        PlayOnline();
        Tick();
        // Escape leaves the video and stores the last polled position as a string, keyed by the
        // video id.
        Host.Press(KeyCode.Escape);
        Host.Frame();

        Assert.IsType<MainPageState>(Boot.State);
        Assert.Equal("60000", PlayerPrefs.GetString("7"));

        // The same video again, as a home page item enters it.
        DataInterchange.Instance.resourceid = 7;
        // Enters state 4 as a home page item does; the saved 60000 is sought once the detail
        // arrives.
        ClientDaemon.Instance.stateMachine.changeState(4u);
        Host.AndroidCalls.Clear();
        Reply(Detail("36", "Sea", "ONLINE", "''"));
        Assert.True(Called(Player + "seekTo(60000)"));

        // At 598000 of 600000 ms the video is close enough to its end that leaving removes the
        // saved key instead of storing it.
        Host.Answer("getCurrentPosition", "598000");
        Host.Frame();
        ShowControls();
        Assert.True(Host.Click(Find("B_Back")));
        Assert.False(PlayerPrefs.HasKey("7"));
    }

    [Fact]
    public void Back_returns_to_the_home_page_with_the_home_rig()
    {
        PlayOnline();
        ShowControls();
        temMat mats = GameObject.Find("Startup").GetComponent<temMat>();

        // The two extra frames let the return to the home page finish before its rig and sky are
        // checked.
        Assert.True(Host.Click(Find("B_Back")));
        Host.Frames(2);

        Assert.IsType<MainPageState>(Boot.State);
        Assert.Equal(GameStateEnum.HomePage, AppstoreVRManager.Instance.curState);
        Assert.Null(Find("VideoPlay(Clone)"));
        Assert.Null(Find("Video3DPanel(Clone)"));
        Assert.Same(mats.familySkyLeft, LeftCamera.GetComponent<Skybox>().material);
    }

    [Fact]
    public void At_the_end_the_first_recommendation_plays_next()
    {
        PlayOnline(Reef);
        // A polled position equal to the duration ends the video. The first related id, 8, is then
        // requested and id 7's saved position is cleared. The position is then set back to 0 so
        // that Reef does not end at once.
        Host.Answer("getCurrentPosition", "600000");
        Tick();

        Assert.True(Called("callVideoDetailInfo(8)"));
        Assert.False(PlayerPrefs.HasKey("7"));
        Host.Answer("getCurrentPosition", "0");
        Reply(Detail("33", "Reef", "ONLINE", "''"));

        Assert.True(Called(Player + "init(4, http://127.0.0.1/Reef.mp4, currentActivity)"));
        Assert.Equal("Reef", Text("T_Name"));
    }

    [Fact]
    public void At_the_end_of_a_local_file_the_related_file_plays_next()
    {
        Jump(Trip);
        Host.Answer("getCurrentPosition", "600000");
        Tick();

        // A local file at its end is recorded as last played and its related path is requested.
        // The reply's resourceType 18 plays the next file in mode 0.
        Assert.True(Called("saveLocalVideoLastPlay(/sdcard/Movies/trip.mp4)"));
        Assert.True(Called("callRelateVideoPath(/sdcard/Movies/trip.mp4)"));
        Host.Answer("getCurrentPosition", "0");
        Host.SendMessage("APP_TO_UNITY(Clone)", "noticeRelateVideoPath", "{'code':1,'filePath':'/sdcard/Movies/trip2.mp4','resourceType':18}");
        Host.Frames(3);

        Assert.True(Called(Player + "init(0, /sdcard/Movies/trip2.mp4, currentActivity)"));
        Assert.Equal("trip2", Text("T_Name"));
    }

    [Fact]
    public void At_the_end_a_video_stepped_back_from_plays_again()
    {
        PlayOnline(Reef);
        Host.Answer("getCurrentPosition", "600000");
        Tick();
        Host.Answer("getCurrentPosition", "0");
        Reply(Detail("33", "Reef", "ONLINE", "''"));
        ShowControls();

        // Back to the first video; the second one waits on the forward history.
        Assert.True(Host.Click(Find("B_QuickBack")));
        // Stepping back reopens video 7 in mode 3. When that video reaches its end, Reef comes
        // from the forward history, so no detail request for 8 is made.
        Assert.True(Called(Player + "init(3, http://127.0.0.1/Sea.mp4, currentActivity)"));
        Host.AndroidCalls.Clear();
        Host.Answer("getCurrentPosition", "600000");
        Host.Frame();
        Host.Answer("getCurrentPosition", "0");
        Host.Frames(2);

        Assert.True(Called(Player + "init(4, http://127.0.0.1/Reef.mp4, currentActivity)"));
        Assert.False(Called("callVideoDetailInfo(8)"));
        Assert.IsType<VideoState>(Boot.State);
    }

    [Fact]
    public void A_failed_detail_reply_for_the_next_video_returns_home()
    {
        PlayOnline(Reef);
        Host.Answer("getCurrentPosition", "600000");
        Tick();

        // Code '1' with a null result fails the next video: the player is torn down, the home page
        // returns, and no exception is logged.
        Reply("{'code':'1','result':null}");

        Assert.IsType<MainPageState>(Boot.State);
        Assert.Null(Find("VideoPlay(Clone)"));
        Assert.DoesNotContain(Host.Logs, l => l.Contains("Exception"));
    }
}
