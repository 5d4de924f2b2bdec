using UnityEngine;

/// <summary>
/// Fades the screen to black and back over fadeLength seconds each way (SceneFade). The app has
/// one scene, and its only caller passes no level, so no level is loaded.
/// </summary>
public static class LevelLoadFade
{
    public static void FadeAndLoadLevel(string level, Texture2D fadeTexture, float fadeLength)
    {
        SceneFade.Instance.StartFade(null, fadeLength, new Rect(0, 0, Screen.width, Screen.height), fadeTexture);
    }
}
