/*
 * Adds each frame's scaled delta time to the level's elapsed time.
 */
using UnityEngine;

public class TimeManager : MonoBehaviour
{
    void Update()
    {
        DataManager.Instance.TimeOfLevel += Time.deltaTime;
    }
}
