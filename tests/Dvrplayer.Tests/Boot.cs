using System.Reflection;
using UnityEngine;

/// <summary>
/// Boots the program as the example does: the scene's objects, then a few frames, by which the
/// program is on the home page (MainPageState) unless the Android answers say otherwise.
/// </summary>
static class Boot
{
    /// <summary>
    /// With reset false the caller has already reset the host, e.g. to set Host.Answer first.
    /// </summary>
    public static void Start(bool reset = true)
    {
        if (reset)
        {
            Host.Reset();
        }
        // Game statics that outlive the scene of the last test.
        typeof(DataInterchange).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        InputManager.Tap = false;
        Scene.Create();
        Host.Frames(2);
    }

    /// <summary>
    /// After Host.Reset() and the test's answers: boots on Android, the SDK's Java side answering
    /// the profile and the sensor pose; the phone rig is on.
    /// </summary>
    public static void Android()
    {
        Host.Platform = RuntimePlatform.Android;
        Host.Answer("getConfigInfo", "6.4,4,3.5,50,40,45,45,0,0,0,0,0,0,0,0,2560,1440");
        Host.Answer("getSensorQuaternion", "0,0,0,1");
        Start(false);
    }

    /// <summary>
    /// As Android(), with the headset's TORBENIX rig chosen.
    /// </summary>
    public static void Headset()
    {
        Android();
        Host.SendMessage("AppstoreVRManager", "FirstSelect", "true");
        Host.Frames(2);
    }

    public static FSMState State
    {
        get { return ClientDaemon.Instance.stateMachine.getCurState(); }
    }
}
