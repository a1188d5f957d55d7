/*
 * Drives both the menu and the in-level interface through one scene-wide instance. Start prepares
 * the intro screen on scene build index 1 or the level screen on index 2. The intro handlers open
 * one panel at a time, hiding the main buttons and logo through ColorFade and camera animator
 * flags. Settings flow from LocalSettings into the controls on load and back on save, gated by
 * IsInitialized. In a level, up to five hand cards live in CardsStorage, and a slot's index also
 * sets the card's position.
 */
using UnityEngine;
using UnityEngine.UI;
public class UIManager : MonoBehaviour
{
    public static UIManager Instance;
    [Header("Generic")]
    public GameObject MainCamera;
    public GameObject LoadingScreen_Prefab;

    [Header("Intro")]
    public GameObject Button_Start;
    public GameObject Button_Cards;
    public GameObject Button_Options;
    public GameObject Button_Exit;
    public GameObject Panel_Levels;
    public GameObject Panel_Cards;
    public GameObject Panel_Options;
    public GameObject Panel_WhatsNew;
    public GameObject Panel_Exit;
    public Toggle Toggle_SettingsMusic;
    public Toggle Toggle_SettingsMusicEffect;
    public Toggle Toggle_SettingsMaxQuality;
    public Toggle Toggle_SettingsBlurEffect;
    public Dropdown Dropdown_Language;
    public GameObject Image_Logo;
    public GameObject Image_SettingsBackground;
    public GameObject PresentationCamera;
    public GameObject MainCanvas;
    public GameObject Panel_Reset;
    public Text TextVersion;
    public GameObject Image_BlurEffect;
    public GameObject MainParticlesOnIntro;

    [Header("LevelLoader")]
    public Text NumberOfMovements_Text;
    public Bar_WhoseIsMovementManager WhoseIsMovement_Panel;
   
    public Transform CardsContainer;
    public GameObject SkipButton;
    public GameObject LifeStrip_Prefab;
    public GameObject[] CardsStorage = new GameObject[5];
    public GameObject Tutorial_Prefab;
    public GameObject Panel_Summary;
    public GameObject Panel_Surrender;
    public GameObject Card_Prefab;
    public GameObject ContextMenu;
    public GameObject UIContainer;
    public GameObject Bar_Replace;
    public GameObject Image_Waiting;
    public GameObject Panel_ChangePositionZ;
    public Vector2 ScaleOfCanvas;
    public GameObject UIBackgroundFocusCard;



    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        if (GameManager.Instance.ActualSceneInfo.buildIndex == 1)
        {
            //intro
            LocalSettings.Instance.IsInitialized = false;
            // IsInitialized is cleared just before this call, so any SaveDataSettings call made
            // while the controls are being filled returns early. InitializeDataSettings sets it
            // back to true at the end.
            InitializeDataSettings();

            Button_Start.SetActive(true);
            Button_Cards.SetActive(true);
            Button_Options.SetActive(true);
            Image_Logo.SetActive(true);

            Panel_Cards.SetActive(false);
            Panel_Options.SetActive(false);
            Panel_Levels.SetActive(false);
            Panel_Reset.SetActive(false);

            TextVersion.text = string.Format(LanguageManager.Instance.GetTranslate("intro_options_version"), Application.version);

            Panel_Exit.SetActive(false);
            // GetComponentInChildren(true) finds the image even though the panel was just
            // deactivated, and a zero-duration CrossFadeAlpha sets its alpha to zero at once.
            Panel_Exit.GetComponentInChildren<Image>(true).CrossFadeAlpha(0, 0, true);

            Image_BlurEffect.SetActive(LocalSettings.Instance.BlurEffect);
            return;
        }
        else if (GameManager.Instance.ActualSceneInfo.buildIndex == 2)
        {
            //levelloader
            if (GameManager.Instance.LevelToLoad == 0)
            {
                // Level 0 gets the tutorial overlay on top of the normal level UI.
                Instantiate(Tutorial_Prefab, transform);
            }
            Panel_Surrender.SetActive(false);
            Panel_Summary.SetActive(false);
            ContextMenu.SetActive(false);

            // The canvas scale is cached in the public ScaleOfCanvas field.
            ScaleOfCanvas = GetComponent<RectTransform>().localScale;

            UIBackgroundFocusCard.SetActive(true);
            // Kept active but fully transparent, so BlockUIForFocusedCard can fade it in and out
            // through its ColorFade.
            UIBackgroundFocusCard.GetComponent<Image>().CrossFadeAlpha(0, 0, true);
            return;
        }
    }

    //INTRO
    public void Click_Levels(bool isEnabled)
    {
        // Opening the level list hides and disables the four main buttons, sets their fades and
        // the logo's fade, and sets the camera animator's Start flag; passing false reverses each
        // step.
        Panel_Levels.SetActive(isEnabled);
        Button_Start.SetActive(!isEnabled);
        ColorFade colorFade = Button_Start.GetComponent<ColorFade>();
        colorFade.Hide = isEnabled;
        Button_Cards.SetActive(!isEnabled);
        colorFade = Button_Cards.GetComponent<ColorFade>();
        colorFade.Hide = isEnabled;
        Button_Options.SetActive(!isEnabled);
        colorFade = Button_Options.GetComponent<ColorFade>();
        colorFade.Hide = isEnabled;
        Button_Exit.SetActive(!isEnabled);
        colorFade = Image_Logo.GetComponent<ColorFade>();
        colorFade.Hide = isEnabled;
        colorFade.Refresh();

        Button_Start.GetComponent<Button>().interactable = !isEnabled;
        Button_Cards.GetComponent<Button>().interactable = !isEnabled;
        Button_Options.GetComponent<Button>().interactable = !isEnabled;
        Button_Exit.GetComponent<Button>().interactable = !isEnabled;

        // Camera.main must carry an Animator that has a Start parameter.
        Camera.main.gameObject.GetComponent<Animator>().SetBool("Start", isEnabled);
        Panel_Levels_Script.Instance.IsFullOpenPanelLevel = isEnabled;
    }

    public void Click_Cards(bool isEnabled)
    {
        if (LocalSettings.Instance.BlurEffect)
        {
            Image_BlurEffect.SetActive(!isEnabled);
        }
        // AddComponent attaches a new ColorFade on every call instead of reusing one.
        Button_Start.AddComponent<ColorFade>().Hide = isEnabled;
        Button_Cards.AddComponent<ColorFade>().Hide = isEnabled;
        Button_Options.AddComponent<ColorFade>().Hide = isEnabled;
        Button_Exit.SetActive(!isEnabled);
        Image_Logo.AddComponent<ColorFade>().Hide = isEnabled;

        // While the card panel is open, the canvas renders through PresentationCamera in
        // ScreenSpaceCamera mode; closing it returns to the main camera and overlay mode.
        MainCanvas.GetComponent<Canvas>().worldCamera = isEnabled ? PresentationCamera.GetComponent<Camera>() : MainCamera.GetComponent<Camera>();
        PresentationCamera.SetActive(isEnabled);
        MainCamera.SetActive(!isEnabled);
        MainCanvas.GetComponent<Canvas>().renderMode = isEnabled ? RenderMode.ScreenSpaceCamera : RenderMode.ScreenSpaceOverlay;

        Panel_Cards.SetActive(isEnabled);
    }

    public void Click_Options(bool isEnabled)
    {
        Camera.main.gameObject.GetComponent<Animator>().SetBool("Options", isEnabled);
        if (isEnabled)
        {
            // Opening fades the settings background to 40% alpha over 0.4 s; closing clears it
            // instantly.
            Image_SettingsBackground.GetComponent<Image>().CrossFadeAlpha(0.4f, 0.4f, true);
        }
        else
        {
            Image_SettingsBackground.GetComponent<Image>().CrossFadeAlpha(0f, 0f, true);
        }
        Panel_Options.SetActive(isEnabled);
        Button_Exit.AddComponent<ColorFade>().Hide = isEnabled;
        Button_Start.AddComponent<ColorFade>().Hide = isEnabled;
        Button_Cards.AddComponent<ColorFade>().Hide = isEnabled;
        Button_Options.AddComponent<ColorFade>().Hide = isEnabled;
        Image_Logo.AddComponent<ColorFade>().Hide = isEnabled;
    }

    public void Click_Facebook()
    {
        // Opens an external page in the system browser.
        Application.OpenURL("https://social.example/studio-page/");
    }

    public void Click_Reset()
    {
        Panel_Reset.SetActive(true);
    }

    public void Click_WhatsNew(bool isEnabled)
    {
        // The what's-new panel and the options panel replace each other.
        Panel_Options.SetActive(!isEnabled);
        Panel_WhatsNew.SetActive(isEnabled);
    }

    public void Click_Exit(bool isEnabled)
    {
        Panel_Exit.SetActive(isEnabled);
    }

    public void InitializeDataSettings()
    {
        Toggle_SettingsMusic.isOn = LocalSettings.Instance.MusicIsOn;
        Toggle_SettingsMaxQuality.isOn = LocalSettings.Instance.MaxQuality;
        Toggle_SettingsMusicEffect.isOn = LocalSettings.Instance.MusicEffects;
        Toggle_SettingsBlurEffect.isOn = LocalSettings.Instance.BlurEffect;
        // The dropdown index is taken directly from the enum value, so the option order must match
        // LocalSettings.Languages.
        Dropdown_Language.value = (int)LocalSettings.Instance.SelectedLanguage;
        LocalSettings.Instance.IsInitialized = true;
    }

    public void SaveDataSettings()
    {
        // Does nothing until InitializeDataSettings has filled the controls.
        if (!LocalSettings.Instance.IsInitialized)
        {
            return;
        }
        LocalSettings.Instance.MusicIsOn = Toggle_SettingsMusic.isOn;
        LocalSettings.Instance.MaxQuality = Toggle_SettingsMaxQuality.isOn;
        LocalSettings.Instance.MusicEffects = Toggle_SettingsMusicEffect.isOn;
        LocalSettings.Instance.BlurEffect = Toggle_SettingsBlurEffect.isOn;
        // Only an exact English caption selects English; any other caption maps to Polish.
        LocalSettings.Instance.SelectedLanguage = (Dropdown_Language.captionText.text == "English" ? LocalSettings.Languages.English : LocalSettings.Languages.Polish);
        // Settings are persisted first and then applied: music mute, translation reload and
        // refresh, version text, blur image and intro particles.
        LocalSettings.Instance.SaveSettingsToPlayerPrefs();

        MusicManager.Instance.GetComponent<AudioSource>().mute = !LocalSettings.Instance.MusicIsOn;

        LanguageManager.Instance.InitializeTranslates();
        LanguageManager.Instance.LanguageRefresh();

        // Skipped when no version text is assigned.
        if (TextVersion != null)
        {
            TextVersion.text = string.Format(LanguageManager.Instance.GetTranslate("intro_options_version"), Application.version);
        }
        Image_BlurEffect.SetActive(LocalSettings.Instance.BlurEffect);
        MainParticlesOnIntro.SetActive(LocalSettings.Instance.MaxQuality);
    }

    //INTRO

    public void ShowLoadingScreen()
    {
        Instantiate(LoadingScreen_Prefab, transform);
    }

    //LEVELLOADER

    public void ChangeText_NumberOfMovements(int number)
    {
        NumberOfMovements_Text.text = number.ToString();
    }

    public void ChangeWhoseIsMovement(WhoseMovementManager.WhoseMovement whoseMovement)
    {
        WhoseIsMovement_Panel.ChangeWhoseIsMovementText(whoseMovement);
    }

    public void AddCard(CardInfo cardData)
    {
        
        // CheckFreeSpaceForCard guarantees an empty slot, so the loop below always breaks with
        // number and foreachNumber equal to that slot's index.
        if (CheckFreeSpaceForCard())
        {
            int number = 0;
            int foreachNumber = 0;
            GameObject cardObj = Instantiate(Card_Prefab, CardsContainer);
            foreach (GameObject item in CardsStorage)
            {
                if (item == null)
                {
                    number = foreachNumber;
                    CardsStorage[foreachNumber] = cardObj;

                    break;
                }
                foreachNumber++;
            }
            // Cards sit side by side by slot index, half a card height below the anchor: with a
            // 100x150 prefab, slot 2 lands at (200, -75).
            cardObj.GetComponent<RectTransform>().anchoredPosition = new Vector2(number * Card_Prefab.GetComponent<RectTransform>().sizeDelta.x, Card_Prefab.GetComponent<RectTransform>().sizeDelta.y / -2);
            // The card keeps its slot index; SortCards rewrites it when the card shifts.
            cardObj.GetComponent<CardScript>().IDOfContainerOfCards = foreachNumber;
            cardObj.GetComponent<CardScript>().InitializeCard(cardData);
        }
        else
        {
            // With all five slots full, the card data is dropped and only an error is logged.
            Debug.LogError("UIManager: Nie ma miejsca by dodac karte");
        }
    }



    public void ChangeVisibilityOthersWithOut(bool isVisible, int idOfContainerOfCards)
    {
        foreach (GameObject card in CardsStorage)
        {
            // The card being dragged keeps its current visibility; every other card is shown or
            // hidden.
            if (card != null && !card.GetComponent<CardScript>().IsDragged)
            {
                card.GetComponent<CardScript>().SetVisibility(isVisible);
            }
        }
    }

    public bool CheckFreeSpaceForCard()
    {
        if (System.Array.Exists(CardsStorage, p => p == null))
        {
            return true;
        }
        return false;
    }

    public void SortCards()
    {
        // One left-to-right pass moves each card into an empty slot just before it. Because a
        // moved card can move again at the next index, a single gap closes fully: [A, _, B, C, _]
        // becomes [A, B, C, _, _].
        for (int i = 0; i < 5; i++)
        {
            // Stops at i = 4, so i + 1 never passes the end of the five-slot array.
            if (i + 1 >= 5)
            {
                break;
            }

            if (CardsStorage[i] == null && CardsStorage[i + 1] != null)
            {
                CardsStorage[i] = CardsStorage[i + 1];
                CardsStorage[i + 1] = null;
                CardsStorage[i].GetComponent<CardScript>().IDOfContainerOfCards = i;
                // Each shifted card gets its new slot index and recomputes its position data.
                CardsStorage[i].GetComponent<CardScript>().UpdateVariableOfPositions();
            }
        }
    }

    public void SwitchVisibilitySkipButton(bool isVisible)
    {
        // The skip button and the waiting image are always shown opposite each other.
        SkipButton.SetActive(isVisible);
        Image_Waiting.SetActive(!isVisible);
    }

    public LifeStripScript AddLifeStripForObject(GameObject Target)
    {
        // Strips are parented to a child named LifeStripContainer under this object and linked to
        // Target through TargetObject.
        GameObject lifeStrip = Instantiate(LifeStrip_Prefab, transform.Find("LifeStripContainer"));
        LifeStripScript lifeStripScr = lifeStrip.GetComponent<LifeStripScript>();
        lifeStripScr.TargetObject = Target.transform;
        return lifeStripScr;
    }

    public void ReturnToIntro()
    {
        // Time scale is reset first, since GiveUp may have paused the game at 0.
        Time.timeScale = 1;
        GameManager.Instance.LoadTheScene(1);
    }

    public void GiveUp(bool enable)
    {
        if (enable)
        {
            // A time scale of 0 stops scaled timers, including WaitForSeconds coroutines, while
            // the surrender panel is open.
            Time.timeScale = 0f;
            Panel_Surrender.SetActive(true);
        }
        else
        {
            Time.timeScale = 1f;
            Panel_Surrender.SetActive(false);
        }
    }

    public void ChangeCardsContainerVisibility(bool isEnabled)
    {
        CardsContainer.gameObject.SetActive(isEnabled);
    }

    public void ChangeContextMenuVisibility(bool isEnabled)
    {
        ContextMenu.SetActive(isEnabled);
        if (isEnabled)
        {
            ContextMenu.GetComponent<ContextMenuScript>().RefreshData();
        }
    }

    public void ShowSummaryPanel(bool PlayerWon)
    {
        UIContainer.SetActive(false);
        // PlayerWon is set before the panel is activated, and the rest of the level UI is hidden.
        Panel_Summary.GetComponent<Panel_SummaryScript>().PlayerWon = PlayerWon;
        Panel_Summary.SetActive(true);
    }

    public void ChangeVisibilityBar_Replace(bool isHide)
    {
        // The parameter means hide, so true deactivates the bar.
        Bar_Replace.SetActive(!isHide);
    }

    public void Show_Panel_ChangePositionZ(bool isHide, GameObject target)
    {
        // Returns without showing the panel when the player has no moves left, since
        // NumberOfMovements never goes below 0.
        if (PlayerManager.Instance.NumberOfMovements - 1 < 0)
        {
            return;
        }
        Panel_ChangePositionZ.GetComponent<Panel_ChangePositionZScript>().TargetObject = target;
        Panel_ChangePositionZ.SetActive(!isHide);
        CameraManager.Instance.CameraIsLocked = true;
    }

    public void BlockUIForFocusedCard(bool isEnabled)
    {
        // When enabled, the background catches raycasts and blocks clicks on UI behind the focused
        // card.
        UIBackgroundFocusCard.GetComponent<Image>().raycastTarget = isEnabled;
        // Keeps the ColorFade component after each fade so the next toggle can reuse it.
        UIBackgroundFocusCard.GetComponent<ColorFade>().RemoveColorFadeAfterWork = false;
        UIBackgroundFocusCard.GetComponent<ColorFade>().Hide = !isEnabled;
        UIBackgroundFocusCard.GetComponent<ColorFade>().Refresh();
    }

    public void CloseGame()
    {
        // Quitting is handed to GameManager.
        GameManager.Instance.CloseHexanGo();
    }
}
