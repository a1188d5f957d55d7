/*
 * Sets the sibling UI_MoveTowards target to (0, 250) at start.
 */
using UnityEngine;

public class Ic_touchInitializer : MonoBehaviour
{
    void Start()
    {
        GetComponent<UI_MoveTowards>().TargetPosition = new Vector2(0, 250);
    }
}
