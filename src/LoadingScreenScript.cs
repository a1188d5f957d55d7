/*
 * Sets the loading label: the LevelLoader scene gets the loading key, and any other scene gets the
 * set-platforms key.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadingScreenScript : MonoBehaviour
{
    public Text LoadingText;

    void Awake()
    {
        if (SceneManager.GetActiveScene().name == "LevelLoader") {
            LoadingText.text = LanguageManager.Instance.GetTranslate("levelloader_generic_loading");
        }

        else {
            LoadingText.text = LanguageManager.Instance.GetTranslate("levelloader_generic_setplatforms");
        } 
    }
}
