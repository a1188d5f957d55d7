using UnityEngine;

namespace LevelMaker
{
    public class CameraController : MonoBehaviour
    {
        /// <summary>
        /// State 2 turns off one-finger panning; state 0 pans at 0.55 speed instead of 0.97.
        /// </summary>
        int _state = 1;
        public bool IsMoved = false;
        Vector2? oldTouchPositions;

        float _maxPositionX;
        float _maxPositionZ;

        float _startDistance;

        Vector2 start;



        /// <summary>
        /// Pans the level editor camera by dragging one finger. IsMoved tells other code whether
        /// the touch was a drag and not a tap.
        /// </summary>
        void Update()
        {
            if (Input.touchCount == 0)
            {
                oldTouchPositions = null;
                IsMoved = false;
            }
            else if (Input.touchCount == 1 && _state != 2)
            {
                // On the first frame of a touch only the start point is recorded, so the camera
                // does not jump.
                if (!oldTouchPositions.HasValue)
                {
                    oldTouchPositions = Input.GetTouch(0).position;
                    start = Input.GetTouch(0).position;
                }
                else
                {
                    Vector2 newTouchPosition = Input.GetTouch(0).position;
                    float speed = 0.97f;
                    if (_state == 0)
                        speed = 0.55f;
                    // The pixel change is scaled by orthographicSize / pixelHeight * 2, which
                    // makes the drag follow the finger in world units at any zoom.
                    Vector3 vector = transform.TransformDirection(((oldTouchPositions.Value - newTouchPosition) * Camera.main.orthographicSize) * speed / Camera.main.pixelHeight * 2);
                    // Height is fixed at 7; only X and Z follow the drag.
                    transform.position = new Vector3((transform.position + vector).x, 7, (transform.position + vector).z);

                    Touch touch = Input.GetTouch(0);
                    if (touch.phase == TouchPhase.Moved)
                    {
                        // Staying within 11 pixels of the start point still counts as a tap.
                        if (touch.position.x > start.x - 11 && touch.position.x < start.x + 11 && touch.position.y > start.y - 11 && touch.position.y < start.y + 11)
                        {
                            IsMoved = false;
                        }
                        else
                        {
                            IsMoved = true;
                        }
                    }

                    oldTouchPositions = newTouchPosition;
                }
            }
        }
    }
}
