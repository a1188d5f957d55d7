/*
 * Moves the main camera by touch: one finger pans it inside a clamped area at a fixed height of
 * 35, and a two-finger pinch steps a zoom level from 0 to 2 that is passed to CameraFieldOfView.
 * Panning stops at level 2 and while lockUpdate is set; during lockUpdate the camera glides to a
 * fixed overview point instead. StartCamera sets the clamp limits and the start position.
 */
using UnityEngine;

public class CameraControllerMobile : MonoBehaviour
{
    public static CameraControllerMobile Instance;

    /// <summary>
    /// Set once a single-finger drag leaves the 11-pixel box around its start point, and cleared
    /// when all fingers lift.
    /// </summary>
    public bool IsMoved = false;
    /// <summary>
    /// Touch position from the previous frame. Null means the next single touch starts a new drag
    /// instead of moving the camera.
    /// </summary>
    private Vector2? oldTouchPositions;
    /// <summary>
    /// Zoom level: 0 gives field of view 40, 1 gives 60, 2 gives 80.
    /// </summary>
    private int _state = 1;
    private float _maxPositionX;
    private float _maxPositionZ;

    /// <summary>
    /// Lets each pinch change the zoom by one step only; it is reset when all fingers lift.
    /// </summary>
    private bool _zoomStepIsAllowed = true;
    private float _startDistance;
    private Vector2 start;
    void Awake ()
    {
        Instance = this;
	}

    void Update()
    {
        // While the camera is locked, the drag is dropped, so the next touch after unlocking
        // starts fresh.
        if (CameraManager.Instance.CameraIsLocked)
        {
            oldTouchPositions = null;
            return;
        }

        if (Input.touchCount == 0)
        {
            oldTouchPositions = null;
            _zoomStepIsAllowed = true;
            IsMoved = false;
        }
        else if (Input.touchCount == 1 && _state != 2 && !GetComponent<CameraFieldOfView>().lockUpdate)
        {
            // The first frame of a touch that is not over UI only records positions; movement
            // begins on the next frame.
            if (oldTouchPositions == null && !IsMouseOverUI.Instance.MouseIsOverUI)
            {
                oldTouchPositions = Input.GetTouch(0).position;
                start = Input.GetTouch(0).position;
            }
            else
            {
                // Over UI the stored position is cleared, so the nullable difference below is null
                // and GetValueOrDefault gives a zero move.
                if (IsMouseOverUI.Instance.MouseIsOverUI)
                {
                    oldTouchPositions = null;
                }

                Vector2 touchPosition = Input.GetTouch(0).position;
                float coef = 0.97f;

                // Pan factor is 0.97, or 0.55 at zoom level 0, so the closer view moves less per
                // pixel.
                if (_state == 0) coef = 0.55f;

                // Turns the finger's pixel delta into world units by multiplying it by
                // orthographicSize*2/pixelHeight (world height per screen pixel) and the factor.
                // The old-minus-new order moves the camera opposite to the finger.
                Vector3 direction = transform.TransformDirection(((oldTouchPositions - touchPosition) * Camera.main.orthographicSize * coef / Camera.main.pixelHeight * 2f).GetValueOrDefault());

                // x stays in [-2, _maxPositionX], z in [-5, _maxPositionZ], and the height is
                // fixed at 35.
                transform.position = 
                    new Vector3(
                        Mathf.Clamp(transform.position.x + direction.x, -2, _maxPositionX), 
                        35f, 
                        Mathf.Clamp((transform.position + direction).z, -5, _maxPositionZ));

                Touch touch = Input.GetTouch(0);
                if (touch.phase == TouchPhase.Moved)
                {
                    // Small jitter during a tap stays inside the 11-pixel box, so IsMoved stays
                    // false.
                    bool isNearStart =
                        touch.position.x > start.x - 11f &&
                        touch.position.x < start.x + 11f &&
                        touch.position.y > start.y - 11f &&
                        touch.position.y < start.y + 11f;

                    if (isNearStart)
                    {
                        IsMoved = false;
                    }
                    else
                    {
                        IsMoved = true;

                        if (!IsMouseOverUI.Instance.MouseIsOverUI)
                        {
                            Panel_MenuPullOut.Instance.IsShowed = false;
                        }
                    }
                }

                oldTouchPositions = touchPosition;
            }
        }
        else if (Input.touchCount == 2 && !IsMouseOverUI.Instance.MouseIsOverUI && _zoomStepIsAllowed)
        {
            // The reference spread is taken when the second finger lands; a zoom step needs the
            // spread to change by more than 40 pixels from it.
            if (Input.GetTouch(1).phase == TouchPhase.Began)
            {
                _startDistance = Vector2.Distance(Input.GetTouch(0).position, Input.GetTouch(1).position);
            }

            Vector2 touch0, touch1;
            touch0 = Input.GetTouch(0).position;
            touch1 = Input.GetTouch(1).position;
  
            // For example, from level 1 a spread gives 0 and a pinch gives 2. After one step,
            // _zoomStepIsAllowed blocks further steps until all fingers lift, and the drag is
            // reset.
            if (Vector2.Distance(touch0, touch1) > _startDistance + 40)
            {
                //przeciąganie palców -
                _state = Mathf.Clamp(_state -= 1, 0, 2);
                _zoomStepIsAllowed = false;                
                oldTouchPositions = null;
            }
            else if (Vector2.Distance(touch0, touch1) < _startDistance - 40)
            {
                //zsuwanie palców +
                _state = Mathf.Clamp(_state += 1, 0, 2);
                _zoomStepIsAllowed = false;
                oldTouchPositions = null;
            }

            // Sent on every frame of a two-finger touch, even when no step happened;
            // SetFieldOfView ignores it while the camera is locked.
            GetComponent<CameraFieldOfView>().SetFieldOfView(_state);
        }

        if (GetComponent<CameraFieldOfView>().lockUpdate)
        {
            // At the widest level the camera moves at 10 units per second toward a fixed point
            // near the middle of the x range.
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(_maxPositionX / 2f - 0.85f, 35, -2.5f), 10f * Time.deltaTime);
        }
    }

    /// <summary>
    /// The parameters shadow the fields, so this. is needed below; the camera starts centred on x
    /// at height 35.
    /// </summary>
    public void StartCamera(float _maxPositionX, float _maxPositionZ)
    {
        this._maxPositionX = _maxPositionX;
        this._maxPositionZ = _maxPositionZ;

        transform.position = new Vector3(_maxPositionX / 2f, 35, -3);
    }
}
