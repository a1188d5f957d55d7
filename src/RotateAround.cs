/*
 * Rotates by Delta degrees per second, scaled by the frame time.
 */
using UnityEngine;

public class RotateAround : MonoBehaviour
{
    public Vector3 Delta;

    void Update()
    {
        transform.Rotate(Delta * Time.deltaTime);
    }
}
