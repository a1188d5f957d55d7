/*
 * In-game pull-out menu with music, surrender and restart buttons. IsShowed only writes the
 * Animator's IsShowed flag when the value actually changes, and SetVisibility toggles it. The
 * music button flips LocalSettings.MusicIsOn, saves it, then updates the button sprite and mutes
 * or unmutes MusicManager's AudioSource.
 */
using UnityEngine;
using UnityEngine.UI;

public class Panel_MenuPullOut : MonoBehaviour
{

    public GameObject Button_Music, Button_Surrender, Button_RestartLevel;
    public Sprite[] MusicOnOffSprites;

    bool _isShowed;

    public static Panel_MenuPullOut Instance;

    public bool IsShowed
    {
        get { return _isShowed; }
        set
        {
            if (_isShowed != value)
            {
                GetComponent<Animator>().SetBool("IsShowed", value);
                _isShowed = value;
            }
        }
    }

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        // Sprite index 0 stands for music on and index 1 for music off. UpdateGameObjects uses the
        // same mapping.
        Button_Music.GetComponent<Image>().sprite = MusicOnOffSprites[LocalSettings.Instance.MusicIsOn ? 0 : 1];
    }

    #region OnClicks

    public void Click_Menu()
    {
    }

    public void Click_Music()
    {
        // The save is bracketed by setting IsInitialized to true and then back to false.
        LocalSettings.Instance.IsInitialized = true;
        LocalSettings.Instance.MusicIsOn = !LocalSettings.Instance.MusicIsOn;
        LocalSettings.Instance.SaveSettingsToPlayerPrefs();
        LocalSettings.Instance.IsInitialized = false;
        UpdateGameObjects();
    }

    public void Click_Surrender()
    {
        UIManager.Instance.GiveUp(true);
    }

    public void Click_RestartLevel()
    {
        GameManager.Instance.LoadTheScene(2);
    }

    #endregion

    void UpdateGameObjects()
    {
        Button_Music.GetComponent<Image>().sprite = MusicOnOffSprites[LocalSettings.Instance.MusicIsOn ? 0 : 1];
        MusicManager.Instance.GetComponent<AudioSource>().mute = !LocalSettings.Instance.MusicIsOn;
    }

    #region CutomFunctions
    public void SetVisibility()
    {
        IsShowed = !IsShowed;
    }
    #endregion
}
