/*
 * Level-select carousel built from two card instances of one prefab. Refresh fills whichever card
 * isFirstLevelPanel marks as current. Next_Click and Previous_Click set Animator "State" values on
 * both cards, flip that flag and refresh, so the incoming card gets the new level's data. Touch
 * input in Update turns horizontal swipes into navigation and short taps into opening the level.
 * The selected index is stored in PlayerPrefs and in GameManager.LevelToLoad.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine.UI;


#region ObjetsClass

/// <summary>
/// Data for one level. Refresh fills Rating stars out of three, and CalculateStars sums Rating over
/// all levels.
/// </summary>
[System.Serializable]
public class LevelInfo
{
    public string Name;
    public int ID, Rating;
    public bool IsLocked;
}

#endregion

public class Panel_Levels_Script : MonoBehaviour
{
    #region GameObjects
    public static Panel_Levels_Script Instance;

    public GameObject Level_Prefab, Button_Start;

    public Color LevelCardIsUnLockedColor, LevelCardIsLockedColor;

    public Sprite IC_Lock, IC_Unlock, Star_Full, Star_Empty;

    public Text Progress_Text;

    public bool ActualLevelIsAvailable, IsFullOpenPanelLevel;

    public GameObject ToastLevelMaker;

    GameObject LevelPanel1, LevelPanel2;
    /// <summary>
    /// Set on each navigation and cleared 0.5 seconds later by ResetVariableIsMoved. Further
    /// navigation is ignored while a card animation runs.
    /// </summary>
    bool isMoved;
    #endregion

    #region Variables
    int _actualLevelID = 1;
    private bool isStarted;
    Vector2 _lastTouchPosition;
    private bool isAlreadyMoved;
    /// <summary>
    /// isAlreadyFocusedLevel is set once a level is tapped to start, and it blocks all later
    /// navigation on this panel. isTouchedUIElemet records whether the current touch began over a
    /// UI element.
    /// </summary>
    bool isFirstLevelPanel = true, isAlreadyFocusedLevel, isTouchedUIElemet;
    #endregion

    #region Awake

    void Awake()
    {
        Instance = this;
    }

    #endregion

    #region Start

    void Start()
    {
        _actualLevelID = PlayerPrefs.GetInt("LastSelectedLevel", 0);
        LevelPanel1 = Instantiate(Level_Prefab, transform);
        LevelPanel2 = Instantiate(Level_Prefab, transform);
        // Panel2 starts with State 99 while Panel1 keeps its default state. Both are moved to the
        // front of the child list, so they draw behind the panel's other children, with Panel2
        // first.
        LevelPanel2.GetComponent<Animator>().SetInteger("State", 99);
        LevelPanel1.transform.SetAsFirstSibling();
        LevelPanel2.transform.SetAsFirstSibling();
        Refresh();
        isStarted = true;
    }

    void OnEnable()
    {
        // Unity calls OnEnable before Start on the first activation, so this flag skips that call.
        // Later re-enables rebuild the two cards that OnDisable destroyed and reset which card is
        // current.
        if (isStarted)
        {
            _actualLevelID = PlayerPrefs.GetInt("LastSelectedLevel", 0);
            LevelPanel1 = Instantiate(Level_Prefab, transform);
            LevelPanel2 = Instantiate(Level_Prefab, transform);
            LevelPanel2.GetComponent<Animator>().SetInteger("State", 99);
            LevelPanel1.transform.SetAsFirstSibling();
            LevelPanel2.transform.SetAsFirstSibling();
            isFirstLevelPanel = true;
            Refresh();
        }
    }

    void OnDisable()
    {
        Destroy(LevelPanel1);
        Destroy(LevelPanel2);
    }

    #endregion

    
    // Update is called once per frame
    void Update()
    {
        if (Input.touchCount == 0)
        {
            // One swipe per touch: isAlreadyMoved blocks further swipes until all fingers lift.
            isAlreadyMoved = false;
        }
        if (Input.touchCount == 1)
        {
            Touch touch = Input.GetTouch(0);
            if (IsFullOpenPanelLevel)
            {

                if (touch.phase == TouchPhase.Began)
                {
                    _lastTouchPosition = touch.position;
                    isTouchedUIElemet = UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId);
                }

                else if (touch.phase == TouchPhase.Moved && !isAlreadyMoved)
                {
                    // Dragging at least 100 pixels right of the start goes back, and 100 pixels
                    // left goes forward.
                    if (!isAlreadyFocusedLevel && touch.position.x >= _lastTouchPosition.x + 100)
                    {
                        Previous_Click();
                        isAlreadyMoved = true;
                    }

                    else if (!isAlreadyFocusedLevel && touch.position.x <= _lastTouchPosition.x - 100)
                    {
                        Next_Click();
                        isAlreadyMoved = true;
                    }
                }
                
                else if (touch.phase == TouchPhase.Ended && !isAlreadyMoved)
                {
                    int offSet = 35;
                    // A tap must end inside a 35-pixel box around the start. Example: a start of
                    // (200,300) and an end of (230,320) count as a tap.
                    if (touch.position.x >= _lastTouchPosition.x - offSet && touch.position.x <= _lastTouchPosition.x + offSet && touch.position.y >= _lastTouchPosition.y - offSet && touch.position.y <= _lastTouchPosition.y + offSet)
                    {
                        // An open level starts only if the tap did not begin on a UI element. The
                        // locked branch below runs regardless of that.
                        if (!isTouchedUIElemet && !isAlreadyFocusedLevel && ActualLevelIsAvailable)
                        {
                            OnClickPanel();
                            isAlreadyFocusedLevel = true;
                            StartCoroutine(StartDelay());
                        }

                        else if (!ActualLevelIsAvailable)
                        {
                            OnClickPanel();
                            Handheld.Vibrate();
                        }
                    }
                }
            }
        }
    }

    IEnumerator StartDelay()
    {
        // The 0.4-second wait lets the focus animation play before scene 2 loads.
        yield return new WaitForSeconds(0.4f);
        GameManager.Instance.LoadTheScene(2);
    }

    #region OnClicks

    public void Next_Click()
    {
        // The comparison with LevelToLoad, which Refresh keeps equal to _actualLevelID, stops
        // navigation at the ends. Example: with 10 levels and the current index 9, the clamp gives
        // 9 again, so nothing happens.
        if (!isAlreadyFocusedLevel && !isMoved && Mathf.Clamp(_actualLevelID + 1, 0, DataManager.Instance.Levels.Count - 1) != GameManager.Instance.LevelToLoad)
        {

            _actualLevelID = Mathf.Clamp(_actualLevelID + 1, 0, DataManager.Instance.Levels.Count - 1);
            isMoved = true;
            if (isFirstLevelPanel)
            {
                // The current card leaves with State -1 and the other card enters with State 2.
                // The flag is then flipped so Refresh writes into the entering card.
                LevelPanel1.GetComponent<Animator>().SetInteger("State", -1);
                LevelPanel2.GetComponent<Animator>().SetInteger("State", 2);
            }

            else
            {
                LevelPanel2.GetComponent<Animator>().SetInteger("State", -1);
                LevelPanel1.GetComponent<Animator>().SetInteger("State", 2);
            }
            isFirstLevelPanel = !isFirstLevelPanel;
            Refresh();
            StartCoroutine(ResetVariableIsMoved());
        }
    }

    public void Previous_Click()
    {
        if (!isAlreadyFocusedLevel && !isMoved && Mathf.Clamp(_actualLevelID - 1, 0, DataManager.Instance.Levels.Count - 1) != GameManager.Instance.LevelToLoad)
        {

            _actualLevelID = Mathf.Clamp(_actualLevelID - 1, 0, DataManager.Instance.Levels.Count - 1);
            isMoved = true;
            if (isFirstLevelPanel)
            {
                // Mirror of Next_Click: the current card leaves with State -2 and the other card
                // enters with State 1.
                LevelPanel1.GetComponent<Animator>().SetInteger("State", 1);
                LevelPanel2.GetComponent<Animator>().SetInteger("State", -2);
            }

            else
            {
                LevelPanel1.GetComponent<Animator>().SetInteger("State", -2);
                LevelPanel2.GetComponent<Animator>().SetInteger("State", 1);
            }
            isFirstLevelPanel = !isFirstLevelPanel;
            Refresh();
            StartCoroutine(ResetVariableIsMoved());
        }
    }

    #endregion

    #region IEnumerator

    IEnumerator ResetVariableIsMoved()
    {
        yield return new WaitForSeconds(0.5f);
        isMoved = false;
    }

    #endregion

    #region Others

    public void Refresh()
    {
        GameObject actualPanel = isFirstLevelPanel ? LevelPanel1 : LevelPanel2;
        GameManager.Instance.LevelToLoad = _actualLevelID;
        LevelInfo levelData = DataManager.Instance.Levels[_actualLevelID];
        Text[] texts =actualPanel.GetComponentsInChildren<Text>();
        // Relies on the prefab's child order: the first Text is the title, and the seventh Image
        // is the thumbnail. Star images are found by the "Image_Star" tag, and at least three must
        // exist.
        texts[0].text = LanguageManager.Instance.GetTranslate(levelData.Name);
        Image[] images = actualPanel.GetComponentsInChildren<Image>();
        IEnumerable<Image> stars = images.Where(p => p.tag == "Image_Star");
        images[6].sprite = DataManager.Instance.ThumbnailOfLevels[_actualLevelID];
        ActualLevelIsAvailable = !levelData.IsLocked;
        if (levelData.IsLocked)
        {
            actualPanel.GetComponent<Image>().color = LevelCardIsLockedColor;
            actualPanel.transform.Find("IsLocked_Image").GetComponent<Image>().sprite = IC_Lock;
        }
        else
        {

            actualPanel.GetComponent<Image>().color = LevelCardIsUnLockedColor;
            actualPanel.transform.Find("IsLocked_Image").GetComponent<Image>().sprite = IC_Unlock;
        }


        // All three stars are reset first because the card is reused for different levels.
        for (int i = 0; i < 3; i++)
        {
            stars.ElementAt(i).sprite = Star_Empty;
        }

        for (int i = 0; i < levelData.Rating; i++)
        {
            stars.ElementAt(i).sprite = Star_Full;
        }
        CalculateStars();

        PlayerPrefs.SetInt("LastSelectedLevel", _actualLevelID);
        PlayerPrefs.Save();
    }

    void CalculateStars()
    {
        // Example: four levels rated 3, 2, 0 and 1 give "6/12".
        int starsAll = 0;
        int levelMax = 0;
        foreach (var item in DataManager.Instance.Levels)
        {
            levelMax++;
            starsAll += item.Rating;
        }
        Progress_Text.text = starsAll + "/" + (levelMax * 3);
    }


    public void OnClickPanel()
    {
        if (ActualLevelIsAvailable)
        {
            // An open level gets the panel's ClickLevel trigger and card State 50. A locked level
            // plays NotAvailable and returns the card to State 0.
            GetComponent<Animator>().SetTrigger("ClickLevel");
            if (isFirstLevelPanel)
                LevelPanel1.GetComponent<Animator>().SetInteger("State", 50);
            else
                LevelPanel2.GetComponent<Animator>().SetInteger("State", 50);
        }

        else
        {
            if (isFirstLevelPanel)
            {
                LevelPanel1.GetComponent<Animator>().SetTrigger("NotAvailable");
                LevelPanel1.GetComponent<Animator>().SetInteger("State", 0);
            }

            else
            {
                LevelPanel2.GetComponent<Animator>().SetTrigger("NotAvailable");
                LevelPanel2.GetComponent<Animator>().SetInteger("State", 0);
            }
        }
    }

    public void Click_ToastLevelMaker(bool show)
    {
        // While the toast path is active, swipes and taps are off, and closing it turns them back
        // on. If the level maker is locked, the toast animation is restarted from time 0;
        // otherwise scene 3 loads.
        IsFullOpenPanelLevel = !show;
        if (show)
        {
            if (!DataManager.Instance.LevelMakerIsUnlocked)
            {
                ToastLevelMaker.SetActive(true);
                ToastLevelMaker.GetComponent<Animator>().Play("ToastLevelMakerAnim", 0, 0);
            }

            else
            {
                GameManager.Instance.LoadTheScene(3);
            }
        }

        else {
            ToastLevelMaker.SetActive(false);
        }
    }

    #endregion

}
