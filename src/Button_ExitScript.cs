/*
 * Keeps a UI element fixed on screen beside TargetPlatform: every frame it takes a point offset
 * from the platform's position and projects it through the main camera.
 */
using UnityEngine;

public class Button_ExitScript : MonoBehaviour
{
    public GameObject TargetPlatform;

    /// <summary>
    /// The offset is one ninth of the platform's rendered width along x and one twentieth of its
    /// depth along z; a 9 by 20 platform gives (1, 0, 1).
    /// </summary>
    private Vector3 _displacementVector;
	void Start ()
    {
        _displacementVector =
            new Vector3(
                TargetPlatform.GetComponent<Renderer>().bounds.size.x / 9f,
                0, 
                TargetPlatform.GetComponent<Renderer>().bounds.size.z / 20f);

        UpdatePosition();
	}

	void Update ()
    {
		UpdatePosition();
    }

    private void UpdatePosition()
    {
        GetComponent<RectTransform>().position = Camera.main.WorldToScreenPoint(TargetPlatform.transform.position + _displacementVector);
    }
}
