using UnityEngine;
using UnityEngine.UI;
using Xunit;

[Collection("Engine")]
public class ViewTests
{
    class CanvasModule : UIModule
    {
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
        Assert.Null(ui.OpenFrameWnd(UIModule.HomePagePanel));
        Assert.Null(ui.OpenFrameWnd("UI/PagePanel/NoSuchPanel"));
    }
}
