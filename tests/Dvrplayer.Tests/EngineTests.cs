/*
 * Checks that Awake runs inside AddComponent and that Start comes before the first Update. Checks
 * that a home-info group waits ten milliseconds of game time before it is parsed, and that
 * OpenFrameWnd puts a view under its module's canvas only once. Each test resets or boots the host
 * first because the singletons and the scene it touches are static.
 */
using AppStoreProject;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The project's own behaviours, coroutines and views on the engine stand-in's lifecycle, clock and view loader.
/// </summary>
[Collection("Engine")]
public class EngineTests
{
    [Fact]
    public void Project_behaviours_get_awake_then_start_then_update()
    {
        // A reset host has no MTimerManager, so the singleton check below starts out false.
        Host.Reset();
        GameObject go = new GameObject("Loading");
        Assert.False(MTimerManager.IsValid);
        go.AddComponent<MTimerManager>();
        // The singleton registers itself in Awake, at AddComponent.
        Assert.True(MTimerManager.IsValid);

        AlwaysCircling circling = go.AddComponent<AlwaysCircling>();
        // K is held down for the one frame in which Start and then Update first run.
        Host.Press(KeyCode.K);
        Host.Frame();
        // Update's StartLoading changes the layer only when Start has set the circle before it.
        Assert.Equal(LayerMask.NameToLayer(LayerMaskUtil.LAYER_SHOW), go.layer);
        // Sixty more frames leave the circle turned to 50 degrees about z, compared to one decimal
        // place.
        Host.Frames(60);
        Assert.Equal(50f, circling.transform.rotation.eulerAngles.z, 1);
    }

    [Fact]
    public void Home_info_parses_a_group_only_after_its_ten_milliseconds_of_game_time()
    {
        Boot.Start();
        // Escaped twice: the C# literal yields backslash-quotes, so rows becomes a JSON string
        // nested inside the reply's JSON.
        string rows = "[{\\\"name\\\":\\\"Local1\\\",\\\"iconUrl\\\":\\\"u\\\",\\\"filePath\\\":\\\"/v/l1.mp4\\\",\\\"duration\\\":\\\"60\\\",\\\"resourceType\\\":\\\"18\\\"}]";
        Host.SendMessage("APP_TO_UNITY(Clone)", "noticHomeInfo", "{\"code\":0,\"result\":[{\"homeInfoType\":\"localVideo\",\"rows\":\"" + rows + "\"}]}");
        Text name = GameObject.Find("HomePagePanel(Clone)/TextCanvas/MovieName/Item1").GetComponent<Text>();

        // 5 ms of game time is short of the 10 ms wait; the next frame brings the total to 11 ms,
        // so the name appears only then.
        Host.Frame(0.005f);
        Assert.Equal("", name.text);
        Host.Frame(0.006f);
        Assert.Equal("Local1", name.text);
    }

    class CanvasModule : UIModule
    {
        /// <summary>
        /// Gives OpenFrameWnd a canvas to parent its view to without booting the whole client.
        /// </summary>
        public CanvasModule(GameObject canvas)
        {
            m_canvas = canvas;
        }
    }

    [Fact]
    public void OpenFrameWndLoadsAViewUnderTheCanvasOnce()
    {
        Host.Reset();
        GameObject canvas = new GameObject("Canvas");
        canvas.layer = 5;
        UIModule ui = new CanvasModule(canvas);

        GameObject panel = ui.OpenFrameWnd(UIModule.HomePagePanel);

        Assert.Same(panel, GameObject.Find("Canvas/HomePagePanel(Clone)"));
        Assert.Equal(5, panel.layer);
        Assert.Equal("3", panel.transform.Find("TextCanvas/PageName/Page3").GetComponent<Text>().text);
        Assert.NotNull(GameObject.Find("Canvas/HomePagePanel(Clone)/SelcBtns/Home").GetComponent<Toggle>());
        Assert.False(panel.transform.Find("Tips").gameObject.activeSelf);
        // A second open of a view already shown, or a path with no view behind it, returns null.
        Assert.Null(ui.OpenFrameWnd(UIModule.HomePagePanel));
        Assert.Null(ui.OpenFrameWnd("UI/PagePanel/NoSuchPanel"));
    }
}
