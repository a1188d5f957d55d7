/*
 * Moves a group of platforms, found in the scene as "Platform: " plus their ID, by one
 * displacement. ChangePosition stores a destination per PlatformTransform in a shared dictionary,
 * and Update glides each TargetPosition toward it at Speed units per second until it arrives.
 * Instance is set in Awake, so calls made through it need this object to be awake first.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Glides the platforms of a position change to their new place; PlatformTransform holds each
/// platform at its TargetPosition, so moving that target moves the platform with its content.
/// </summary>
public class PlatformPositionChanger : MonoBehaviour
{
    public static PlatformPositionChanger Instance;

    public float Speed = 1.5f;

    private readonly Dictionary<PlatformTransform, Vector3> _destinations = new Dictionary<PlatformTransform, Vector3>();

    void Awake()
    {
        Instance = this;
    }

    public void ChangePosition(DataPositionChangeData data)
    {
        foreach (int id in data.IDsOfPlatforms)
        {
            GameObject platform = GameObject.Find("Platform: " + id);
            if (platform != null)
            {
                PlatformTransform platformTransform = platform.GetComponent<PlatformTransform>();
                // The destination counts from the current target, so a new change replaces one
                // still in progress: a target at y 0.5, halfway to 1, plus (0,1,0) ends at 1.5,
                // not 2.
                _destinations[platformTransform] = platformTransform.TargetPosition + data.Displacement;
            }
        }
        print("PlatformPositionChanger: Moving " + _destinations.Count + " platforms");
    }

    void Update()
    {
        // ToList copies the keys because entries are removed inside the loop.
        foreach (PlatformTransform platform in _destinations.Keys.ToList())
        {
            if (platform == null)
            {
                _destinations.Remove(platform);
                continue;
            }
            platform.TargetPosition = Vector3.MoveTowards(platform.TargetPosition, _destinations[platform], Speed * Time.deltaTime);
            // Exact equality is reached because MoveTowards returns the destination itself once it
            // is within one step.
            if (platform.TargetPosition == _destinations[platform])
            {
                _destinations.Remove(platform);
            }
        }
    }
}
