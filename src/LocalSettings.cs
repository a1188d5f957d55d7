/*
 * Awake loads five options from PlayerPrefs, with every switch on and Polish as the language by
 * default. SaveSettingsToPlayerPrefs writes all five back and saves, but only after some other
 * code sets IsInitialized.
 */
using UnityEngine;

/// <summary>
/// The player's options, kept in PlayerPrefs.
/// </summary>
public class LocalSettings : MonoBehaviour
{
    /// <summary>
    /// The saved language is the enum's int (Polish 0, English 1), so reordering these members
    /// changes what saved values mean.
    /// </summary>
    public enum Languages
    {
        Polish,
        English
    }

    public static LocalSettings Instance;

    public bool MusicIsOn = true;
    public bool MusicEffects = true;
    public bool MaxQuality = true;
    public bool BlurEffect = true;
    public Languages SelectedLanguage = Languages.Polish;
    /// <summary>
    /// Nothing in this class sets this flag.
    /// </summary>
    public bool IsInitialized;

    void Awake()
    {
        Instance = this;
        MusicIsOn = PlayerPrefs.GetInt("MusicIsOn", 1) == 1;
        MusicEffects = PlayerPrefs.GetInt("MusicEffects", 1) == 1;
        MaxQuality = PlayerPrefs.GetInt("MaxQuality", 1) == 1;
        BlurEffect = PlayerPrefs.GetInt("BlurEffect", 1) == 1;
        SelectedLanguage = (Languages)PlayerPrefs.GetInt("SelectedLanguage", (int)Languages.Polish);
    }

    /// <summary>
    /// Does nothing until IsInitialized is set, so controls being filled from the saved values
    /// cannot overwrite them.
    /// </summary>
    public void SaveSettingsToPlayerPrefs()
    {
        if (!IsInitialized)
        {
            return;
        }
        PlayerPrefs.SetInt("MusicIsOn", MusicIsOn ? 1 : 0);
        PlayerPrefs.SetInt("MusicEffects", MusicEffects ? 1 : 0);
        PlayerPrefs.SetInt("MaxQuality", MaxQuality ? 1 : 0);
        PlayerPrefs.SetInt("BlurEffect", BlurEffect ? 1 : 0);
        PlayerPrefs.SetInt("SelectedLanguage", (int)SelectedLanguage);
        PlayerPrefs.Save();
        print("LocalSettings: Saved settings");
    }
}
