using UnityEngine;

/// <summary>
/// The UI language the Android app reports, its strings (Resources "Language/" + language name,
/// one a line, line 1 is index 1) and the page panels under UI/PagePanel/, opened through UIModule.
/// </summary>
public class LanguageConfig : SingletonMonoBehaviour<LanguageConfig>
{
    private static string PanelPath = "UI/PagePanel/";
    private string _lName;
    private string[] _strings;

    public override void Initialize()
    {
    }

    private UIModule uiModule
    {
        get
        {
            return ClientDaemon.Instance.FindModule("UIModule") as UIModule;
        }
    }

    public GameObject OpenPrefabByName(string prefabName)
    {
        return uiModule.OpenFrameWnd(PanelPath + prefabName);
    }

    public void ShowPrefabByName(string prefabName)
    {
        uiModule.ShowFrameWnd(PanelPath + prefabName);
    }

    public void HidePrefabByName(string prefabName)
    {
        uiModule.HidedFrameWnd(PanelPath + prefabName);
    }

    public void ClosePrefabByName(string prefabName)
    {
        uiModule.CloseFrameWnd(PanelPath + prefabName);
    }

    /// <summary>
    /// A language code starting with "zh" is Chinese, anything else English. Asked once.
    /// </summary>
    public string GetLName()
    {
        if (_lName == null)
        {
            string lang = GameObject.Find("APP_TO_UNITY(Clone)").GetComponent<AppStoreUnity>().getLocalLanguage();
            _lName = (lang.StartsWith("zh") ? LanguageType.Chinese : LanguageType.English).ToString();
        }
        return _lName;
    }

    public string GetLanagueStringByIndex(int index)
    {
        if (_strings == null)
        {
            _strings = Resources.Load<TextAsset>("Language/" + GetLName()).text.Split('\n');
        }
        return _strings[index - 1];
    }
}
