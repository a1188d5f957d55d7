/*
 * End-of-level summary, filled when the panel is enabled and based on PlayerWon. A win shows
 * rounds, time, level name and platform counts, scores one to three stars and passes them to
 * DataManager.UpdateLevelData. A loss shows only the level name. Both paths show an interstitial
 * ad and run FreezeTime, which reveals the continue button after one second and then stops game
 * time.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class Panel_SummaryScript : MonoBehaviour {
    public GameObject Win_Content, Lose_Content,Continue_Button;

    public bool PlayerWon;
    public Image[] Images_Stars;
    public Sprite Star_Empty, Star_Full;

    void OnEnable()
    {
        if (PlayerWon)
        {
            Lose_Content.SetActive(false);
            Win_Content.SetActive(true);
            // Text indices follow the child order of the win content: the first entry is skipped.
            Text[] texts =Win_Content.GetComponentsInChildren<Text>();
            texts[1].text = LanguageManager.Instance.GetTranslate("levelloader_panelsummary_rounds") + RoundManager.Instance.NumberOfRounds;
            // Minutes and seconds are floored and not zero-padded. Example: 125 seconds reads
            // "2:5".
            texts[2].text = LanguageManager.Instance.GetTranslate("levelloader_panelsummary_time") + Mathf.Floor(DataManager.Instance.TimeOfLevel / 60) + ":" + Mathf.Floor(DataManager.Instance.TimeOfLevel % 60);
            texts[3].text = LanguageManager.Instance.GetTranslate(DataManager.Instance.Levels[DataManager.Instance.ActualLevelNumber].Name);
            texts[4].text = string.Format(LanguageManager.Instance.GetTranslate("levelloader_panelsummary_platformsplayerenemy"), DataManager.Instance.PlayerPlatforms.Count, DataManager.Instance.EnemyPlatforms.Count);

            int countStars = 1;
            int AllPlatforms = DataManager.Instance.PlayerPlatforms.Count + DataManager.Instance.EnemyPlatforms.Count;

            // Stars start at 1. A player share of platforms above 70% adds one: 8 player and 2
            // enemy platforms give 80%. Finishing within MaxNumberOfRoundsForStar rounds adds
            // another, for at most 3. With zero platforms in total the ratio is NaN and the test
            // is false.
            if ((((double)DataManager.Instance.PlayerPlatforms.Count / AllPlatforms) * 100) > 70)
            {
                countStars++;
            }

            if (RoundManager.Instance.NumberOfRounds <= DataManager.Instance.MaxNumberOfRoundsForStar)
            {
                countStars++;
            }

            for (int i = 0; i < countStars; i++)
            {
                Images_Stars[i].sprite = Star_Full;
            }

            // Winning level number 5 unlocks the level maker, both in memory and in PlayerPrefs.
            if (DataManager.Instance.ActualLevelNumber == 5)
            {
                DataManager.Instance.LevelMakerIsUnlocked = true;
                PlayerPrefs.SetInt("LevelMakerIsUnlocked", 1);
            }

            DataManager.Instance.UpdateLevelData(countStars);
            
        }

        else
        {
            Win_Content.SetActive(false);
            Lose_Content.SetActive(true);
            Text[] texts = Lose_Content.GetComponentsInChildren<Text>();
            texts[1].text = LanguageManager.Instance.GetTranslate(DataManager.Instance.Levels[DataManager.Instance.ActualLevelNumber].Name);
        }
        StartCoroutine(FreezeTime());

        AdMobManager.Instance.ShowInterstitialAD();
    }

    #region IEnumerator

    IEnumerator FreezeTime()
    {
        // WaitForSeconds uses scaled time, so the wait has to finish before timeScale becomes 0.
        // Otherwise it would never end.
        yield return new WaitForSeconds(1);
        Continue_Button.SetActive(true);
        Time.timeScale = 0;
    }
    #endregion

    #region OnClicks

    public void OnClickButton_Continue()
    {
        UIManager.Instance.ReturnToIntro();
    }

    #endregion
}
