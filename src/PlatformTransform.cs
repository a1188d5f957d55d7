/*
 * Drops a platform into place after a delay and then pins its height. On levels without terrain it
 * waits WaitingTime, slides to TargetPosition at 20 units per second, then rises 2 units at 8 per
 * second. After that it holds x and z and fixes y at Height. Terrain levels skip the animation and
 * pin at once.
 */
using System.Collections;
using UnityEngine;

public class PlatformTransform : MonoBehaviour
{
    public float Height = -10;
    public float WaitingTime;
    public Vector3 TargetPosition;

    bool StartAnimIsRunning;
    bool StartAnimIsCompleted;
    bool toUp;

    private void Awake()
    {
        if (DataManager.Instance.LevelHasTerrain)
        {
            StartAnimIsRunning = false;
            StartAnimIsCompleted = true;
        }
    }

    IEnumerator Start()
    {
        yield return new WaitForSeconds(WaitingTime);
        if (!DataManager.Instance.LevelHasTerrain)
        {
            StartAnimIsRunning = true;
        }
    }

    private void Update()
    {
        if (StartAnimIsRunning)
        {
            // The frame that reaches the low point also raises the target, and the climb below
            // starts in that same frame.
            if (transform.localPosition != TargetPosition && !toUp)
            {
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, TargetPosition, 20f * Time.deltaTime);
                if (transform.localPosition == TargetPosition)
                {
                    toUp = true;
                    TargetPosition = TargetPosition + new Vector3(0, 2f, 0f);
                }
            }
                
            if (toUp)
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, TargetPosition, 8f * Time.deltaTime);

            if (transform.localPosition == TargetPosition)
            {
                StartAnimIsRunning = false;
                StartAnimIsCompleted = true;
            }
        }
        else if (!StartAnimIsRunning && StartAnimIsCompleted)
        {
            // Runs every frame once the animation is finished, so y stays at Height rather than at
            // the raised target.
            transform.localPosition = new Vector3(TargetPosition.x, Height, TargetPosition.z);
        }
    }
}
