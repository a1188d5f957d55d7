/*
 * Rotates by deltaRotation degrees each frame, so the speed depends on the frame rate.
 */
using UnityEngine;

public class Rotate : MonoBehaviour
{
    public Vector3 deltaRotation = Vector3.zero;

	void Update () {
        transform.Rotate(deltaRotation);
	}
}
