/*
 * Forwards Unity mouse and collision callbacks from this object's collider to delegates assigned
 * from outside. Unset mouse-down, mouse-up and mouse-exit delegates log a message; unset
 * mouse-over and collision delegates are skipped without a message.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class ColliderDetector : MonoBehaviour
{
    public delegate void MouseDetectDelegate();
    public MouseDetectDelegate MouseDetectOnMouseDown;
    public MouseDetectDelegate MouseDetectOnMouseUp;
    public MouseDetectDelegate MouseDetectOnMouseExit;
    public MouseDetectDelegate MouseDetectOnMouseOver;

    /// <summary>
    /// The collision handler receives the Collision from OnCollisionEnter as it is.
    /// </summary>
    public delegate void ColliderDetectDelegate(Collision col);
    public ColliderDetectDelegate CollisionDetectOnCollisionEnter;

    private void OnMouseDown()
    {
        if (MouseDetectOnMouseDown != null)
        {
            MouseDetectOnMouseDown();
        }
        else print("Delegat MouseDetectOnMouseDown w klasie ColliderDetector jest null'em");
    }
    private void OnMouseUp()
    {
        if (MouseDetectOnMouseUp != null)
        {
            MouseDetectOnMouseUp();
        }
        else print("Delegat MouseDetectOnMouseUp w klasie ColliderDetector jest null'em");
    }
    private void OnMouseExit()
    {
        if (MouseDetectOnMouseExit != null)
        {
            MouseDetectOnMouseExit();
        }
        else print("Delegat MouseDetectOnMouseExit w klasie ColliderDetector jest null'em");
    }
    private void OnCollisionEnter(Collision collision)
    {
        if(CollisionDetectOnCollisionEnter != null)
        {
            CollisionDetectOnCollisionEnter(collision);
        }
    }
    private void OnMouseOver()
    {
        if (MouseDetectOnMouseOver != null)
        {
            MouseDetectOnMouseOver();
        }
    }
}
