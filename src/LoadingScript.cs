/*
 * Shows a loading screen, then loads scene index 1 asynchronously. On the first run, tracked by
 * the FirstRun PlayerPrefs key that defaults to 1, it shows a special text for 7 seconds with the
 * camera animation paused, then clears the flag. Later runs show the main text for 2 seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class LoadingScript : MonoBehaviour
{
    public GameObject MainText;
    public GameObject FirstRunText;

    public Animator CameraAnimator;

    private IEnumerator Start()
    {
    	if (PlayerPrefs.GetInt("FirstRun", 1) == 1)
        {
            FirstRunText.SetActive(true);
            MainText.SetActive(false);
            CameraAnimator.enabled = false;

            yield return new WaitForSeconds(7f);

            MainText.SetActive(true);
            CameraAnimator.enabled = true;
            PlayerPrefs.SetInt("FirstRun", 0);
    	}
        else
        {
            FirstRunText.SetActive(false);
            MainText.SetActive(true);

            yield return new WaitForSeconds(2f);
        }

        StartCoroutine(LoadSceneAsync());
    }

    private IEnumerator LoadSceneAsync()
    {
        AsyncOperation asyncLoad = SceneManager.LoadSceneAsync(1);

        // Checks the load every 0.4 seconds; the scene activates by itself once loading finishes.
        while (!asyncLoad.isDone)
        {
            yield return new WaitForSeconds(0.4f);
        }
    }
}
