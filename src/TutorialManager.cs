/*
 * Drives a step-by-step tutorial over the game scene. On start it hides the main UI bars and
 * mobile camera control and shows the first advice panel. Each LoadAdvice call then shows another
 * panel and, for some steps, reveals a bar, hides the background or switches to an animated
 * tutorial camera. Passing -1, from the skip button or the first card placement, restores the
 * camera, bars and replace-bar colour, unsubscribes and destroys the manager.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class TutorialManager : MonoBehaviour {
    public GameObject[] Advices;
    public GameObject TutorialCamera_Prefab;
    public GameObject MainCamera;

    public GameObject BackgroundHolder;

    public GameObject UI_BarStats;
    public GameObject UI_BarCards;
    public GameObject UI_BarWhoseIsMovement;

    public GameObject UI_Bar_OpenSurrender;

    private GameObject _activeAdvice;
    public GameObject _tutorialCamera;

    void Start() {
        MainCamera = Camera.main.gameObject;
        transform.SetAsLastSibling();

        // The handler is removed in the -1 branch, so placing a card ends the tutorial.
        CardsManager.Instance.OnCardPlaceHandler += OnCardPlace;

        UI_BarStats = GameObject.Find("Bar_Tools");
        UI_BarCards = GameObject.Find("Bar_Cards");
        UI_BarWhoseIsMovement = GameObject.Find("Bar_WhoseIsMovement");
        UI_Bar_OpenSurrender = GameObject.Find("Panel_MenuPullout");

        // The replace bar is made transparent here; the -1 branch sets it back to a fixed colour.
        UIManager.Instance.Bar_Replace.GetComponent<Image>().color = Color.clear;

        if(MainCamera.GetComponent<CameraControllerMobile>() != null) {
            MainCamera.GetComponent<CameraControllerMobile>().enabled = false;
        }
        UI_Bar_OpenSurrender.SetActive(false);
        UI_BarStats.SetActive(false);
        UI_BarCards.SetActive(false);
        UI_BarWhoseIsMovement.SetActive(false);

        foreach(GameObject GO in Advices) {
            GO.SetActive(false);
        }

        LoadAdvice(0);//First tutorial panel
    }

    /// <summary>
    /// i must be -1 or a valid index into Advices; any other out-of-range value throws before the
    /// step logic runs.
    /// </summary>
    public void LoadAdvice(int i) {
        if(i != -1) {
            Advices[i].SetActive(true);
        }

        if(i == -1) {//SKIP TUTORIAL
            MainCamera.SetActive(true);
            if(MainCamera.GetComponent<CameraControllerMobile>() != null) {
                MainCamera.GetComponent<CameraControllerMobile>().enabled = true;
            }
            UI_BarStats.SetActive(true);
            UI_BarCards.SetActive(true);
            UI_BarWhoseIsMovement.SetActive(true);
            UI_Bar_OpenSurrender.SetActive(true);

            UIManager.Instance.Bar_Replace.GetComponent<Image>().color = new Color(1, 0.682353F, 0.2058824F);
            // Stays null if the tutorial ends before step 1 has created it.
            if(_tutorialCamera != null) {
                Destroy(_tutorialCamera);
            }
            CardsManager.Instance.OnCardPlaceHandler -= OnCardPlace;
            Destroy(gameObject);
            return;
        }

        if(i == 1) {//Command center
            // The tutorial camera starts where the main camera is, and the main camera is turned
            // off until the -1 branch turns it back on.
            _tutorialCamera = Instantiate(TutorialCamera_Prefab);
            _tutorialCamera.transform.position = MainCamera.transform.position;
            MainCamera.SetActive(false);
            _tutorialCamera.GetComponent<Animator>().SetBool("LookAtCommandCenter", true);
        } else if(i == 2) {//Cards bar
            UI_BarCards.SetActive(true);
        } else if(i == 3) {//Stat bar
            UI_BarStats.SetActive(true);
        } else if(i == 8) {//See mountain
            BackgroundHolder.SetActive(false);
        }
    }

    /// <summary>
    /// Disabling the EventTrigger stops further clicks on the fading panel, and ColorFade destroys
    /// the panel once the fade ends.
    /// </summary>
    public void HideAdvice(GameObject advice) {
        advice.GetComponent<EventTrigger>().enabled = false;
        advice.AddComponent<ColorFade>().DestroyAfterFade = true;
    }

    public void SkipTutorial() {
        LoadAdvice(-1);
    }

    private void OnCardPlace(object sender, EventArgs e) {
        LoadAdvice(-1);
    }
}
