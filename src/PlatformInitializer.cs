using UnityEngine;

/// <summary>
/// Holds a menu platform at a fixed height PosY while keeping its starting X and Z.
/// </summary>
public class PlatformInitializer : MonoBehaviour
{
    Vector3 StartPosition;
    public float PosY = 30;
    void Awake()
    {
        StartPosition = transform.position;
        // A random start time in the Idle clip keeps platforms from bobbing in sync.
        GetComponent<Animator>().Play("Idle", 0, Random.Range(0f, 1.5f));
    }
    void Update()
    {
        // Rewritten every frame, so any height from the animation or other scripts is overridden.
        transform.position = new Vector3(StartPosition.x, PosY, StartPosition.z);
    }
}
