/*
 * Holds audio and display preferences and persists them through Unity PlayerPrefs; the constructor
 * sets defaults, Load overlays any saved values, and Save writes all six back and flushes them.
 */
using UnityEngine;

public class GameSetting  
{
    public GameSetting ()    
    {
        SoundVolume = 1.0f;
        MusicVolume = 1.0f;
        MuteMusic = false;
        MuteSound = false;
        IsDamageTextEnable = true;
        IsHUDEnable = true;
    }

    public float SoundVolume { get; set; }
    public float MusicVolume { get; set; }
    public bool MuteSound { get; set; }
    public bool MuteMusic { get; set; }
    public bool IsDamageTextEnable { get; set; }
    public bool IsHUDEnable { get; set; }

    /// <summary>
    /// A key that was never saved keeps the current value, so a first Load keeps the constructor
    /// defaults.
    /// </summary>
    public void Load()
    {
        SoundVolume = PlayerPrefs.GetFloat("SoundVolume", SoundVolume);
        MusicVolume = PlayerPrefs.GetFloat("MusicVolume", MusicVolume);
        // PlayerPrefs has no bool type, so flags are stored as 1 or 0; any stored value other than
        // 1 reads as false.
        MuteSound = PlayerPrefs.GetInt("SoundMute", MuteSound ? 1 : 0) == 1 ? true : false;
        MuteMusic = PlayerPrefs.GetInt("MusicMute", MuteMusic ? 1 : 0) == 1 ? true : false;
        IsDamageTextEnable = PlayerPrefs.GetInt("ShowDamageText", IsDamageTextEnable ? 1 : 0) == 1 ? true : false;
        IsHUDEnable = PlayerPrefs.GetInt("ShowHUD", IsHUDEnable ? 1 : 0) == 1 ? true : false;
    }

    public void Save()
    {
        // Key strings must match those in Load; flag keys differ from property names, for example
        // MuteSound is stored under "SoundMute".
        PlayerPrefs.SetFloat("SoundVolume", SoundVolume);
        PlayerPrefs.SetFloat("MusicVolume", MusicVolume);
        PlayerPrefs.SetInt("SoundMute", MuteSound ? 1 : 0);
        PlayerPrefs.SetInt("MusicMute", MuteMusic ? 1 : 0);
        PlayerPrefs.SetInt("ShowDamageText", IsDamageTextEnable ? 1 : 0);
        PlayerPrefs.SetInt("ShowHUD", IsHUDEnable ? 1 : 0);
        // Writes the preferences to disk now instead of waiting for the application to quit.
        PlayerPrefs.Save();
    }
}
