using UnityEngine;
using Xunit;

[Collection("Engine")]
public class VrTests
{
    [Fact]
    public void Probe()
    {
        Host.Reset();
        Host.Platform = RuntimePlatform.Android;
        Host.Answer("getSensorQuaternion", "0,0.7071068,0,0.7071068");
        Host.Answer("getConfigInfo", "6.4,4,3.5,50,40,45,45,0,0,0,0,0,0,0,0,2560,1440");
        Boot.Start(false);
        Host.SendMessage("AppstoreVRManager", "FirstSelect", "true");
        Host.Frames(2);
        Host.SendMessage("TorbenixEventModule", "onTouchMove", "{\"touch_event_type\":2}");
        Host.Frames(2);
        Host.Show("AppstoreVRManager");
        foreach (string l in Host.Logs) System.Console.WriteLine("LOG " + l);
    }
}
