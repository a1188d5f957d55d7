using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Creates any missing persistent managers, then holds the level in Preparing state while the intro
/// plays.
/// </summary>
public class InitializerLevelLoader : MonoBehaviour
{
    public GameObject Prefab_GameManager;
    public GameObject Prefab_DataManager;
    public GameObject Prefab_MusicManager;

    void Awake()
    {
        // Each manager is created only when none exists, so returning to the scene never makes
        // duplicates.
        if (FindObjectOfType<DataManager>() == null)
        {
            GameObject dataManager = Instantiate(Prefab_DataManager);
            dataManager.name = "DataManager";
        }

        if (FindObjectOfType<GameManager>() == null)
        {
            GameObject gameMan = Instantiate(Prefab_GameManager);
            gameMan.name = "GameManager";
        }

        if (FindObjectOfType<MusicManager>() == null)
        {
            GameObject musicMan = Instantiate(Prefab_MusicManager);
            musicMan.name = "MusicManager";
        }
    }

    IEnumerator Start()
    {
        // MainParticles are removed when the quality setting is not at maximum.
        if (!LocalSettings.Instance.MaxQuality)
        {
            Destroy(GameObject.Find("MainParticles"));
        }
        CameraManager.Instance.CameraIsLocked = true;
        WhoseMovementManager.Instance.WhoseIsMovement = WhoseMovementManager.WhoseMovement.Preparing;
        // The camera fly-over needs 5.5 seconds; without it the wait is 2.5 seconds. During the
        // wait the camera stays locked and the player cannot move.
        if(DataManager.Instance.WorldShowViaCamera)
        {
            yield return new WaitForSeconds(5.5f);
        }
        else
        {
            yield return new WaitForSeconds(2.5f);
        }
        CameraManager.Instance.CameraIsLocked = false;
        WhoseMovementManager.Instance.WhoseIsMovement = WhoseMovementManager.WhoseMovement.Player;
        // The loader removes itself once control has passed to the player.
        Destroy(this.gameObject);
    }
}
