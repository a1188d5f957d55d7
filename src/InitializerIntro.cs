using UnityEngine;

public class InitializerIntro : MonoBehaviour
{
    public GameObject Prefab_GameManager;
    public GameObject Prefab_DataManager;
    public GameObject Prefab_MusicManager;

    /// <summary>
    /// Creates the persistent managers only if none exist, so going back to the intro does not
    /// create duplicates.
    /// </summary>
    void Awake()
    {
        if(FindObjectOfType<DataManager>() == null)
        {
            GameObject DataManager = Instantiate(Prefab_DataManager) as GameObject;
            DataManager.name = "DataManager";
        }
        if(FindObjectOfType<GameManager>() == null)
        {
            GameObject GameManager = Instantiate(Prefab_GameManager) as GameObject;
            GameManager.name = "GameManager";
        }
        if(FindObjectOfType<MusicManager>() == null)
        {
            GameObject MusicManager = Instantiate(Prefab_MusicManager) as GameObject;
            MusicManager.name = "MusicManager";
        }
    }

    void Start ()
    {
        // The intro particles appear only at maximum quality.
        UIManager.Instance.MainParticlesOnIntro.SetActive(LocalSettings.Instance.MaxQuality);
    }
}
