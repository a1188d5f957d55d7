/*
 * Glides the camera to the selected player platform and back. StartFocus(true) locks the camera,
 * saves the current position and zoom level once, and aims at a point offset from the platform;
 * StartFocus(false) aims back at the saved position. Update moves the camera there and then
 * disables itself, unlocking the camera only when leaving focus.
 */
using UnityEngine;

public class CameraOnFocusPlatform : MonoBehaviour
{
    public Vector3 TargetPosition;

    public bool IsFocused = false;

    private float _distance;
    private int _beforeFocusState = 1;

    /// <summary>
    /// Vector3.zero means nothing is saved, so focusing again while already focused keeps the first
    /// saved position.
    /// </summary>
    public Vector3 _beforeFocusPosition = Vector3.zero;

    private void Update()
    {
        // Speed is the whole start-to-target distance per second, so each move takes about one
        // second however long it is.
        transform.position = Vector3.MoveTowards(transform.position, TargetPosition, _distance / 1f * Time.deltaTime);

        if (transform.position == TargetPosition)
        {
            if (!IsFocused)
            {
                CameraManager.Instance.CameraIsLocked = false;
            }

            enabled = false;
        }
    }

    public void StartFocus(bool isEnabled)
    {
        if (isEnabled)
        {
            Camera.main.GetComponent<CameraOnFocusPlatform>().TargetPosition =
                BuildingManager.Instance.SelectedPlayerPlatformWithContent.transform.position + new Vector3(-2f, 2.6f, 0);

            CameraManager.Instance.CameraIsLocked = true;

            if (_beforeFocusPosition == Vector3.zero)
            {
                _beforeFocusState = CameraFieldOfView.Instance.GetActualState();
                _beforeFocusPosition = Camera.main.gameObject.transform.position;
            }
        }
        else
        {
            TargetPosition = _beforeFocusPosition;
            _beforeFocusPosition = Vector3.zero;
        }

        IsFocused = isEnabled;
        _distance = Vector3.Distance(transform.position, TargetPosition);

        GetComponent<Animator>().SetBool("IsFocus", IsFocused);
        GetComponent<CameraFieldOfView>().SetRootFieldOfView(isEnabled ? 1 : _beforeFocusState);

        enabled = true;
    }
}
