/*
 * Eases the main camera's field of view toward a target set by the zoom level in state: 40 for 0,
 * 60 for 1, 80 for 2 or more. From 2 up it sets lockUpdate, which the mobile controller reads to
 * stop panning. SetFieldOfView obeys the camera lock; SetRootFieldOfView does not.
 */
using UnityEngine;

public class CameraFieldOfView : MonoBehaviour
{
    public static CameraFieldOfView Instance;

    public bool lockUpdate = false;
    /// <summary>
    /// ActualSpeed takes CameraLowSpeed at level 0 and CameraHighSpeed at level 1; at level 2 it
    /// keeps its last value.
    /// </summary>
    public int CameraHighSpeed = 5, 
               CameraLowSpeed = 2, 
               ActualSpeed = 0;

    private float _targetFieldOfView = 60;
    private int state = 1;

	void Awake ()
    {
        Instance = this;
	}

    void Update()
    {
        if (state == 0)
        {
            _targetFieldOfView = 40;
            ActualSpeed = CameraLowSpeed;
            lockUpdate = false;
        }
        else if (state == 1)
        {
            _targetFieldOfView = 60;
            ActualSpeed = CameraHighSpeed;
            lockUpdate = false;
        }
        else if (state >= 2)
        {
            _targetFieldOfView = 80;
            lockUpdate = true;
        }

        if (_targetFieldOfView != Camera.main.fieldOfView)
        {
            // Moves 60 degrees per second, so going from 60 to 80 takes about a third of a second.
            Camera.main.fieldOfView = Mathf.MoveTowards(Camera.main.fieldOfView, _targetFieldOfView, 60 * Time.deltaTime);
        }
    }

    public void SetFieldOfView(int state)
    {
        if (!CameraManager.Instance.CameraIsLocked)
        {
            this.state = state;
        }
    }

    public void SetRootFieldOfView(int state)
    {
        this.state = state;
    }

    public int GetActualState()
    {
        return state;
    }
}
