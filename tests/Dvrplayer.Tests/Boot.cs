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

    public static FSMState State
    {
        get { return ClientDaemon.Instance.stateMachine.getCurState(); }
    }
}
