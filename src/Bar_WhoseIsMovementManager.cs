/*
 * Shows a bar with translated text saying whose move it is, and hides it again after a delay.
 * ChangeWhoseIsMovementText is the entry point: it clears the Animator's IsHide flag, picks a
 * translation key for the given state and restarts the shared ElapsedTime timer. Update keeps
 * adding frame time to that timer. Once 4 seconds have passed, it sets IsHide, except while
 * WhoseMovementManager reports SelectTarget or Preparing, which keep the bar visible.
 */
using UnityEngine;
using UnityEngine.UI;

public class Bar_WhoseIsMovementManager : MonoBehaviour {
    Animator _animator;
    Text _text;
    float ElapsedTime;

	// Use this for initialization
	void Awake () {
        _animator = GetComponent<Animator>();
        _text = GetComponentInChildren<Text>();
	}
	
    /// <summary>
    /// The bar is un-hidden before the switch runs. A value with no matching case therefore still
    /// shows the bar, but it keeps the old text and does not reset the timer.
    /// </summary>
    public void ChangeWhoseIsMovementText(WhoseMovementManager.WhoseMovement whoseMovement)
    {
        _animator.SetBool("IsHide", false);
        switch (whoseMovement)
        {
            
            case WhoseMovementManager.WhoseMovement.Player:
                _text.text = LanguageManager.Instance.GetTranslate("whoseismovementbar_player");
                ElapsedTime = 0;
                break;
            case WhoseMovementManager.WhoseMovement.Executing:
                _text.text = LanguageManager.Instance.GetTranslate("whoseismovementbar_executing");
                ElapsedTime = 0;
                break;
            case WhoseMovementManager.WhoseMovement.SelectTarget:
                _text.text = LanguageManager.Instance.GetTranslate("whoseismovementbar_selecttarget");
                ElapsedTime = 0;
                break;
            case WhoseMovementManager.WhoseMovement.AI:
                _text.text = LanguageManager.Instance.GetTranslate("whoseismovementbar_ai");
                ElapsedTime = 0;
                break;
            case WhoseMovementManager.WhoseMovement.Preparing:
                _text.text = LanguageManager.Instance.GetTranslate("whoseismovementbar_standby");
                ElapsedTime = 0;
                break;
            case WhoseMovementManager.WhoseMovement.PositionChange:
                _text.text = LanguageManager.Instance.GetTranslate("whoseismovementbar_changeposition");
                ElapsedTime = 0;
                break;
        }
    }

    void Update()
    {
        ElapsedTime += Time.deltaTime;
        // ElapsedTime keeps growing, so IsHide is set again on every frame past 4 seconds.
        // Example: the state changes to SelectTarget at t=0. The bar stays up past t=4. As soon as
        // the manager reports another state, the timer is already above 4, so the bar hides on
        // that frame unless ChangeWhoseIsMovementText resets the timer first.
        if (ElapsedTime >= 4 && WhoseMovementManager.Instance.WhoseIsMovement != WhoseMovementManager.WhoseMovement.SelectTarget && WhoseMovementManager.Instance.WhoseIsMovement != WhoseMovementManager.WhoseMovement.Preparing)
         {
            _animator.SetBool("IsHide", true);
         }
    }
}
