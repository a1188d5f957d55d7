/*
 * Sets up the camera once: the first StartCamera call adds a CameraControllerMobile with the pan
 * limits, sets the Animator's WorldShow flag from DataManager and enables CameraFieldOfView; later
 * calls do nothing.
 */
using UnityEngine;

public class CameraManager : MonoBehaviour
{
    public static CameraManager Instance;

    public bool CameraIsLocked = false;

    private bool IsInitialized = false;

    void Awake()
    {
        Instance = this;
    }

    public void StartCamera(float x, float z)
    {
        if (!IsInitialized)
        {
            gameObject.AddComponent<CameraControllerMobile>().StartCamera(x, z);

            GetComponent<Animator>().SetBool("WorldShow", DataManager.Instance.WorldShowViaCamera);
            GetComponent<CameraFieldOfView>().enabled = true;
            IsInitialized = true;
        }
    }
}
