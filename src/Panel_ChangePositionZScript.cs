/*
 * Small panel for moving a unit up or down on Z. On enable it is placed 170 pixels right of the
 * target's screen position and subscribes to ExecutionStateStart, so the execution phase closes
 * it. Each button asks the unit's MotionOfUnitScript to change position. A refusal shows a toast
 * and closes the panel without using a move. A success decrements the player's movement count.
 * HidePanel clears the target, unlocks the camera and deactivates the panel, and that triggers
 * OnDisable's unsubscribe.
 */
using UnityEngine;

public class Panel_ChangePositionZScript : MonoBehaviour {
    public GameObject TargetObject;

    void OnEnable()
    {
        gameObject.GetComponent<RectTransform>().position = Camera.main.WorldToScreenPoint(TargetObject.transform.position) + new Vector3(170, 0,0);

        // The handler is added on every enable and removed again on disable.
        RoundManager.Instance.ExecutionStateStart += OnExecutionStateStart;
    }

    void OnDisable()
    {
        RoundManager.Instance.ExecutionStateStart -= OnExecutionStateStart;
    }

    void OnExecutionStateStart(object s, System.EventArgs e)
    {
        HidePanel();
    }

    public void Click_Button_Up()
    {
        // A false result from ChangeZPosition means the move was refused. The early return skips
        // the movement decrement below.
        if (TargetObject != null && !TargetObject.GetComponent<MotionOfUnitScript>().ChangeZPosition(true))
        {
            MessagesManager.Instance.SendToast(LanguageManager.Instance.GetTranslate("levelloader_generic_doesntchangeposition"));
            HidePanel();
            return;
        }
        PlayerManager.Instance.NumberOfMovements--;
         HidePanel();
    }

    public void Click_Button_Down()
    {
        if (TargetObject != null && !TargetObject.GetComponent<MotionOfUnitScript>().ChangeZPosition(false))
        {
            MessagesManager.Instance.SendToast(LanguageManager.Instance.GetTranslate("levelloader_generic_doesntchangeposition"));
            HidePanel();
            return;
        }
        PlayerManager.Instance.NumberOfMovements--;
        
         HidePanel();
    }

    public void Cancel()
    {
        HidePanel();
    }


    #region Others

    void HidePanel()
    {
        TargetObject = null;
        CameraManager.Instance.CameraIsLocked = false;
        gameObject.SetActive(false);
    }

    #endregion
}
