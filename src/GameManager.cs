using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Persistent manager: follows the loaded scene, loads scenes behind the loading screen and holds
/// the level chosen in the level picker.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager Instance;

    public bool FULLVERSION { get; private set; }
    public int LevelToLoad;
    public Scene ActualSceneInfo;

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
        ActualSceneInfo = SceneManager.GetActiveScene();
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    /// <summary>
    /// The level scene gets its level read and built before any of its Start methods run; the
    /// intro shows the banner and a level loads the interstitial shown by the summary.
    /// </summary>
    private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        ActualSceneInfo = scene;
        if (scene.buildIndex == 1)
        {
            AdMobManager.Instance.ShowBannerAD();
        }
        else if (scene.buildIndex == 2)
        {
            AdMobManager.Instance.HideBannerAD();
            AdMobManager.Instance.LoadInterstitialAD();
            DataManager.Instance.LoadLevel(LevelToLoad);
            BuildingManager.Instance.BuildLevel();
        }
    }

    public void LoadTheScene(int sceneIndex)
    {
        UIManager.Instance.ShowLoadingScreen();
        SceneManager.LoadSceneAsync(sceneIndex);
    }

    public void CloseHexanGo()
    {
        Application.Quit();
    }
}
