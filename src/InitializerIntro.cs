/*
 * Makes sure a DataManager, GameManager and MusicManager exist, creating each from its prefab only
 * when none is found. On Start it shows the intro particles only at maximum quality.
 */
using UnityEngine;

public class InitializerIntro : MonoBehaviour
{
    public GameObject Prefab_GameManager;
    public GameObject Prefab_DataManager;
    public GameObject Prefab_MusicManager;

    void Awake()
    {
        if(FindObjectOfType<DataManager>() == null)
        {
            GameObject dataManager = Instantiate(Prefab_DataManager);
            // Renamed to remove the "(Clone)" suffix that Instantiate adds.
            dataManager.name = "DataManager";
        }
        if(FindObjectOfType<GameManager>() == null)
        {
            GameObject gameManager = Instantiate(Prefab_GameManager);
            gameManager.name = "GameManager";
        }
        if(FindObjectOfType<MusicManager>() == null)
        {
            GameObject musicManager = Instantiate(Prefab_MusicManager);
            musicManager.name = "MusicManager";
        }
    }

    void Start ()
    {
        UIManager.Instance.MainParticlesOnIntro.SetActive(LocalSettings.Instance.MaxQuality);
    }
}
