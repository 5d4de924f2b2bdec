/*
 * Checks the VR rigs the app switches between: the phone rig made at start, the headset rig chosen
 * by FirstSelect or a USB connection, and the debug keys that swap rigs or set a page up. Helpers
 * fetch the current rig and its eye cameras by path, and Key spreads a press and its release
 * across two frames. The later tests cover the headset SDK's head pose, device profile, eye
 * cameras and the distortion choice made at start.
 */
using System.Reflection;
using TORBENIX.Engine;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class VrTests
{
    static GameObject Rig()
    {
        return AppstoreVRManager.Instance.GetCurManager();
    }

    static Transform Eye(GameObject rig, string side)
    {
        return rig.transform.Find("Head/TorbenixCamera/" + side + "Camera");
    }

    static Material Sky()
    {
        // A new renderer's material gives a distinct Material instance that the test can check by
        // reference.
        return new GameObject("Sky").AddComponent<MeshRenderer>().material;
    }

    static void Key(KeyCode key)
    {
        Host.Press(key);
        Host.Frame();
        Host.Release(key);
        Host.Frame();
    }

    [Fact]
    public void Headset_chosen_at_start_replaces_the_phone_rig_and_keeps_its_skies()
    {
        Boot.Start();
        GameObject phone = Rig();
        Material left = Sky(), right = Sky();
        // The skies set on the phone rig's eyes must carry over to the headset's eyes as the same
        // objects.
        Eye(phone, "Left").GetComponent<Skybox>().material = left;
        Eye(phone, "Right").GetComponent<Skybox>().material = right;

        Host.SendMessage("AppstoreVRManager", "FirstSelect", "true");
        Host.Frame();

        GameObject headset = Rig();
        Assert.Equal("TorbenixManager(Clone)", headset.name);
        // Unity's equality reports a destroyed object as null, so this shows the phone rig was
        // destroyed.
        Assert.True(phone == null);
        Assert.Same(left, Eye(headset, "Left").GetComponent<Skybox>().material);
        Assert.Same(right, Eye(headset, "Right").GetComponent<Skybox>().material);
        Assert.False(ScenesParams.IsUseGyro);
        Assert.True(ScenesParams.IsLockedAdapter);
        Assert.Same(Eye(headset, "Left"), GameObject.Find("HeadAim").transform.parent);
        // Home page on the headset: the phone setting on, the movie settings off.
        Assert.True(headset.GetComponent<AdapterVRSetting>().enabled);
        Assert.False(headset.GetComponent<TorbenixMovieSetting>().enabled);
    }

    [Fact]
    public void Usb_headset_in_takes_the_sdk_distortion_and_the_debug_keys_swap_the_rigs()
    {
        Host.Reset();
        Boot.Android();
        Host.SendMessage("AppstoreVRManager", "IsUsbConnected", "true");
        Host.Frame();
        Assert.Equal("TorbenixManager(Clone)", Rig().name);
        // A USB headset turns distortion on, which brings in the NoDistortion object rather than
        // AntiDistortion.
        Assert.True(DataInterchange.Instance.distortion);
        Assert.NotNull(GameObject.Find("NoDistortion"));
        Assert.Null(GameObject.Find("AntiDistortion"));

        // D is IsUsbConnected("false"), C "true", A FirstSelect("false").
        GameObject headset = Rig();
        Key(KeyCode.D);
        Assert.Equal("AdapterManager(Clone)", Rig().name);
        Assert.True(headset == null);
        Assert.True(ScenesParams.IsUseGyro);
        Assert.False(ScenesParams.IsLockedAdapter);
        Key(KeyCode.C);
        Assert.Equal("TorbenixManager(Clone)", Rig().name);
        Key(KeyCode.A);
        Assert.Equal("AdapterManager(Clone)", Rig().name);

        // The headset chosen in the frame of a page key: the rig the page makes still takes swipes
        // (they come through the Android event module, so this boots as on Android).
        Host.Press(KeyCode.Q);
        Host.Frame();
        Host.SendMessage("AppstoreVRManager", "FirstSelect", "true");
        Host.Release(KeyCode.Q);
        Host.Frame();
        // The PageForward log line shows that the swipe reached the handler of the rig made in
        // that frame.
        Host.SendMessage("TorbenixEventModule", "onTouchMove", "{\"touch_event_type\":1}");
        Host.Frame();
        Assert.Contains(Host.Logs, l => l.StartsWith("PageForward has been called"));
    }

    [Fact]
    public void Page_keys_set_the_rig_up_for_360_video_plain_video_and_home()
    {
        Boot.Start();
        GameObject rig = Rig();

        // E sets up the 360 page: each eye gets a Backdrop for its own side plus a Backdrop child,
        // and the movie setting is switched on.
        Key(KeyCode.E);
        Assert.Equal(Backdrop.LayeroutType.Left, Eye(rig, "Left").GetComponent<Backdrop>().type);
        Assert.Equal(Backdrop.LayeroutType.Right, Eye(rig, "Right").GetComponent<Backdrop>().type);
        Assert.NotNull(Eye(rig, "Left").Find("Backdrop"));
        Assert.NotNull(Eye(rig, "Right").Find("Backdrop"));
        Assert.True(rig.GetComponent<AdapterMovieSetting>().enabled);
        Assert.Equal(GameStateEnum.Video360PlayPage, AppstoreVRManager.Instance.curState);

        // W removes the backdrops for plain video but keeps the movie setting on; Q then turns it
        // off for the home page.
        Key(KeyCode.W);
        Assert.Null(Eye(rig, "Left").GetComponent<Backdrop>());
        Assert.Null(Eye(rig, "Left").Find("Backdrop"));
        Assert.Null(Eye(rig, "Right").Find("Backdrop"));
        Assert.True(rig.GetComponent<AdapterMovieSetting>().enabled);

        Key(KeyCode.Q);
        Assert.False(rig.GetComponent<AdapterMovieSetting>().enabled);
        Assert.Equal(GameStateEnum.HomePage, AppstoreVRManager.Instance.curState);
    }

    [Fact]
    public void Headset_head_turns_by_the_sensor_pose_and_the_profile_from_java_is_reread_on_connect()
    {
        Host.Reset();
        Boot.Headset();
        // The pose (0, 0.7071068, 0, 0.7071068) is a 90-degree turn about y, which is read back
        // from the head's local rotation.
        Host.Answer("getSensorQuaternion", "0,0.7071068,0,0.7071068");
        Host.Frame();

        Quaternion head = Rig().transform.Find("Head").localRotation;
        Assert.Equal(90f, head.eulerAngles.y, 2);
        Assert.Contains(Host.AndroidCalls, c => c.StartsWith("com.torbenix.sdk.unity.AndroidEvent.init("));
        // Before any config reply, the profile has a separation of 6.4 and the right viewport
        // starts at x 1280.
        Assert.Equal(6.4f, TorbenixManager.SDK.Info.device.lenses.separation);
        Assert.Equal(1280f, TorbenixManager.SDK.Viewport(TorbenixManager.Eye.Right).x);
        // With native distortion the eyes draw into the SDK's textures instead of half the screen.
        Assert.Same(TorbenixManager.SDK.StereoScreen[1], Eye(Rig(), "Right").GetComponent<Camera>().targetTexture);
        Assert.True(TorbenixManager.SDK.StereoScreen[1].IsCreated());
        // A new scale drops the textures; the next frame's are made at that scale.
        TorbenixManager.SDK.StereoScreenScale = 0.5f;
        Host.Frame();
        Assert.Equal(640, Eye(Rig(), "Right").GetComponent<Camera>().targetTexture.width);

        // On onSdkConnected the profile is read again from getConfigInfo, and the separation
        // follows this reply: 6 instead of 6.4.
        Host.Answer("getConfigInfo", "6,4,3.5,50,40,45,45,0,0,0,0,0,0,0,0,2560,1440");
        Host.SendMessage("TorbenixEventModule", "onSdkConnected", "{}");
        Host.Frame();
        Assert.Equal(6f, TorbenixManager.SDK.Info.device.lenses.separation);
    }

    [Fact]
    public void Eye_cameras_get_their_projection_and_offset_side_by_side()
    {
        Host.Reset();
        // No camera tagged main yet, so no controller.
        Assert.Null(TorbenixManager.Controler);
        Boot.Start(false);
        Host.Frame();
        Assert.Same(Rig().transform.Find("Head/TorbenixCamera").GetComponent<TorbenixStereoController>(), TorbenixManager.Controler);

        Transform left = Eye(Rig(), "Left"), right = Eye(Rig(), "Right");
        // The eyes sit mirrored at ±0.031 on x. Each camera takes the SDK projection and half of
        // the screen, the left at x 0 and the right at x 0.5.
        Assert.Equal(-0.031f, left.localPosition.x, 4);
        Assert.Equal(0.031f, right.localPosition.x, 4);
        Camera cam = left.GetComponent<Camera>();
        Assert.Equal(TorbenixManager.SDK.Projection(TorbenixManager.Eye.Left), cam.projectionMatrix);
        Assert.Equal(0f, cam.rect.x);
        Assert.Equal(0.5f, right.GetComponent<Camera>().rect.x);
        Assert.Equal(0.5f, cam.rect.width);

        // Added in the editor, Reset runs before Awake has (here: the object is inactive); at
        // run time Awake sets the camera up.
        GameObject pre = new GameObject("PreRender");
        pre.SetActive(false);
        Camera preCam = pre.AddComponent<Camera>();
        // Reset is private, so reflection calls it on a component whose object is inactive, and it
        // still sets depth -100. The component added at run time also gets depth -100, plus a
        // culling mask of 0, so it draws no layers.
        typeof(TorbenixPreRender).GetMethod("Reset", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(pre.AddComponent<TorbenixPreRender>(), null);
        Assert.Equal(-100f, preCam.depth);
        preCam = new GameObject("PreRender").AddComponent<Camera>();
        preCam.gameObject.AddComponent<TorbenixPreRender>();
        Assert.Equal(-100f, preCam.depth);
        Assert.Equal(0, preCam.cullingMask);
    }

    [Fact]
    public void Ios_device_builds_its_fallback_profile_and_reads_the_native_orientation()
    {
        Host.Reset();
        // Setting the platform to iPhone before boot selects the iOS device. That device sets 60
        // fps, puts the screen width into its fallback profile, and starts the orientation at
        // identity.
        Host.Platform = RuntimePlatform.IPhonePlayer;
        Boot.Start(false);
        Host.Frame();

        Assert.IsType<TorbenixIOSDevice>(TorbenixManager.SDK.GetDevice());
        Assert.Equal(60, Application.targetFrameRate);
        Assert.Equal(Screen.width, TorbenixManager.SDK.Info.screen.width);
        Assert.Equal(10.8f, TorbenixManager.SDK.Info.datas[13]);
        Assert.Equal(Quaternion.identity, TorbenixManager.SDK.HeadPose.Orientation);
    }

    [Fact]
    public void Distortion_at_start_follows_a_saved_choice_else_the_phone_frame_rate_and_is_saved()
    {
        Host.Reset();
        // With a frame rate of 50 and no saved choice, boot turns distortion on and saves 1. A
        // saved 0 overrides this on the next boot.
        Host.Answer("getUnitySceneDistance", "0,0,50");
        Boot.Start(false);
        Assert.True(DataInterchange.Instance.distortion);
        Assert.Equal(1, PlayerPrefs.GetInt("distortion", -1));

        Host.Reset();
        PlayerPrefs.SetInt("distortion", 0);
        Host.Answer("getUnitySceneDistance", "0,0,50");
        Boot.Start(false);
        Assert.False(DataInterchange.Instance.distortion);
    }
}
