/*
 * Holds the current turn phase and runs that phase's entry actions whenever it is assigned, so
 * every transition goes through the WhoseIsMovement setter. The player phase can first detour into
 * a scheduled platform position change and return after four seconds. The executing phase raises
 * the execution event and moves to AI two seconds later. The previous phase decides whether the
 * round, AI and target-selection events fire, and the UI is told of each new phase.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WhoseMovementManager : MonoBehaviour
{
    public enum WhoseMovement
    {
        Player,
        AI,
        SelectTarget,
        Preparing,
        Executing,
        ChangeEnvironment,
        PositionChange
    }

    [HideInInspector] public static WhoseMovementManager Instance;
    private WhoseMovement whoseIsMovement;
    private WhoseMovement previousWhoseIsMovement;
    public WhoseMovement WhoseIsMovement
    {
        get
        {
            return whoseIsMovement;
        }
        set
        {
            // Saved before overwriting, so the branches below can tell a real phase change from a
            // repeat.
            previousWhoseIsMovement = whoseIsMovement;
            whoseIsMovement = value;
            if (value == WhoseMovement.Preparing)
            {
                //Zablokuj Karty

                //Blokuj Skip
                CardsManager.Instance.AllCardsAreHide = true;
                UIManager.Instance.SwitchVisibilitySkipButton(false);
            }
            else if (value == WhoseMovement.Player)
            {
                // A scheduled position change for this round runs first, then returns to Player
                // after 4 s; wasChange stops it repeating in the same turn, and coming back from
                // target selection never starts one.
                positionChangeData = DataManager.Instance.PositionChangeData.Find(p => p.When == RoundManager.Instance.NumberOfRounds);
                if (positionChangeData != null && !wasChange && previousWhoseIsMovement != WhoseMovement.SelectTarget)
                {
                    // This is a recursive set: the inner call records Player as previous, applies
                    // the change and updates the UI, and this outer call returns before its own UI
                    // update. Four seconds later Player is set again with PositionChange as
                    // previous, so the round event fires at that point.
                    WhoseIsMovement = WhoseMovement.PositionChange;
                    return;
                }
                // Round start, with the extra moves it grants, fires only when entering Player
                // from a phase other than SelectTarget or Player itself.
                if (previousWhoseIsMovement != WhoseMovement.SelectTarget && previousWhoseIsMovement != WhoseMovement.Player)
                {
                    RoundManager.Instance.StartEventPlayer();
                }
                UIManager.Instance.SwitchVisibilitySkipButton(true);

                CardsManager.Instance.AllCardsAreHide = false;

                wasChange = false;
            }
            else if (value == WhoseMovement.Executing)
            {
                // Raised first so the player's units start acting; AI follows after a fixed two
                // seconds, however long their attacks take.
                RoundManager.Instance.StartEventExecuting();
                UIManager.Instance.SwitchVisibilitySkipButton(false);
                CardsManager.Instance.AllCardsAreHide = true;
                StartCoroutine(StartAI());
            }
            else if (value == WhoseMovement.AI)
            {
                // Repeated AI assignments do not raise the AI event again.
                if (previousWhoseIsMovement != WhoseMovement.AI)
                {
                    RoundManager.Instance.StartEventAI();
                }
            }
            else if (value == WhoseMovement.SelectTarget)
            {
                if (previousWhoseIsMovement != WhoseMovement.SelectTarget)
                {
                    RoundManager.Instance.StartEventSelectTarget();
                }
            }
            else if (value == WhoseMovement.PositionChange)
            {

                // Applies the change found in the Player branch, then clears the stored data.
                PlatformPositionChanger.Instance.ChangePosition(positionChangeData);
                StartCoroutine(StartPlayer());
                positionChangeData = null;
                wasChange = true;
            }
            // Reached for every phase except the Player call that redirects to PositionChange.
            UIManager.Instance.ChangeWhoseIsMovement(value);
            print("WhoseMovementManager: Zmieniono na: " + value);
        }
    }

    private DataPositionChangeData positionChangeData;
    private bool wasChange;

    private void Awake()
    {
        Instance = this;
    }

    private IEnumerator StartAI()
    {
        yield return new WaitForSeconds(2f);
        WhoseIsMovement = WhoseMovement.AI;
    }
    private IEnumerator StartPlayer()
    {

        yield return new WaitForSeconds(4f);
        WhoseIsMovement = WhoseMovement.Player;
    }

    public void SkipRoundOfPlayer()
    {
        // Any selected player platform is deselected before the turn ends.
        if (BuildingManager.Instance.SelectedPlayerPlatformWithContent != null)
        {
            BuildingManager.Instance.SelectedPlayerPlatformWithContent = null;
        }
        WhoseIsMovement = WhoseMovement.Executing;
    }


}
