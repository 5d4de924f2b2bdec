/*
 * Checks gaze clicking with a box collider placed in front of the active rig's left camera. About
 * two seconds of steady gaze fill the HeadAim ring and click, looking away exits and empties the
 * ring, and the left mouse button clicks at once. A rig swap moves the aim to the new camera, and
 * loading hides the ring and blocks clicks. clicks and exits count the listener's callbacks; xUnit
 * builds a new instance for each test, so they start at zero each time.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[Collection("Engine")]
public class GazeTests
{
    int clicks;
    int exits;

    static Transform LeftCamera()
    {
        // Looked up on each call, so after a rig swap it returns the new rig's camera.
        return AppstoreVRManager.Instance.GetCurManager().transform.Find("Head/TorbenixCamera/LeftCamera");
    }

    // A clickable box two units in front of the active rig's left camera.
    GameObject Target()
    {
        Transform cam = LeftCamera();
        GameObject target = new GameObject("Target");
        target.AddComponent<BoxCollider>();
        // On the camera's forward axis, so the gaze ray from the camera hits the collider.
        target.transform.position = cam.position + cam.forward * 2f;
        EventTriggerListener listener = EventTriggerListener.Get(target);
        listener.onClick = go => clicks++;
        listener.onExit = go => exits++;
        return target;
    }

    static Image Ring()
    {
        return GameObject.Find("HeadAim/aimCircle").GetComponent<Image>();
    }

    [Fact]
    public void Two_seconds_of_gaze_click_the_target_and_a_shorter_look_does_not()
    {
        Boot.Start();
        Target();

        // At 1.5 s the ring is past half but there is no click; 0.6 s more makes 2.1 s, past the
        // two seconds, and gives exactly one click.
        Host.Wait(1.5f);
        Assert.Equal(0, clicks);
        Assert.True(Ring().fillAmount > 0.5f);

        Host.Wait(0.6f);
        Assert.Equal(1, clicks);
    }

    [Fact]
    public void Looking_away_leaves_the_target_and_empties_the_ring()
    {
        Boot.Start();
        GameObject target = Target();
        Host.Wait(1f);

        target.transform.position += Vector3.up * 10f;
        Host.Frame();

        Assert.Equal(1, exits);
        Assert.Equal(0f, Ring().fillAmount);
        // Two more seconds with nothing gazed give no click, so gaze time is not carried over to a
        // later look.
        Host.Wait(2f);
        Assert.Equal(0, clicks);
    }

    [Fact]
    public void A_mouse_click_clicks_the_gazed_target_at_once()
    {
        Boot.Start();
        Target();
        Host.Frame();

        Host.PressMouse(0);
        Host.Frames(2);

        Assert.Equal(1, clicks);
    }

    [Fact]
    public void A_swap_of_rig_moves_the_aim_to_the_new_camera()
    {
        Boot.Start();
        GameObject adapter = AppstoreVRManager.Instance.GetCurManager();

        // Per the asserts below, this message makes the manager switch to another rig within two
        // frames.
        Host.SendMessage("AppstoreVRManager", "IsUsbConnected", "true");
        Host.Frames(2);

        Assert.NotSame(adapter, AppstoreVRManager.Instance.GetCurManager());
        Assert.Same(LeftCamera(), GameObject.Find("HeadAim").transform.parent);
        Target();
        // 2.1 s on the new rig's camera is past the two-second gaze, so the aim works there.
        Host.Wait(2.1f);
        Assert.Equal(1, clicks);
    }

    [Fact]
    public void Loading_hides_the_aim_and_stops_gaze_clicks_until_it_ends()
    {
        Boot.Start();
        UIModule ui = ClientDaemon.Instance.FindModule("UIModule") as UIModule;
        Image ring = Ring();

        ui.StartLoading();
        Target();
        Host.Wait(2.1f);

        Assert.False(ring.gameObject.activeSelf);
        Assert.Equal(0, clicks);
        ui.StopLoaing();
        Assert.True(ring.gameObject.activeSelf);
    }
}
