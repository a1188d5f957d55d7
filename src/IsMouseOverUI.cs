/*
 * Publishes, once per frame, whether the mouse pointer is over any UI element. It does this
 * through a static Instance field, which Awake sets to the latest instance.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class IsMouseOverUI : MonoBehaviour {
    public bool MouseIsOverUI;

    public static IsMouseOverUI Instance;

    void Awake()
    {
        Instance = this;
    }

	
	// Update is called once per frame
	void Update () {
        if (IsPointerOverUI())
        {
            MouseIsOverUI = true;
        }

        else
        {
            MouseIsOverUI = false;
        }
	}

    /// <summary>
    /// Raycasts every EventSystem raycaster at the mouse position. Any hit counts, including
    /// non-interactive graphics that are raycast targets. EventSystem.current must exist.
    /// </summary>
    bool IsPointerOverUI()
    {
        PointerEventData eventDataCurrentPosition = new PointerEventData(EventSystem.current);
        eventDataCurrentPosition.position = Input.mousePosition;
        List<RaycastResult> results = new List<RaycastResult>();
        EventSystem.current.RaycastAll(eventDataCurrentPosition, results);

        return results.Count > 0;
    }
}
