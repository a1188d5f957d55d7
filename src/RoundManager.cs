/*
 * Central event hub for turn phases. Each StartEvent method raises its event with a null sender
 * and null arguments, and does nothing when no handler is subscribed. Starting the player phase
 * also advances the round counter.
 */
using UnityEngine;
using System;

public class RoundManager : MonoBehaviour
{
    public static RoundManager Instance;
    public int NumberOfRounds;
    private void Awake()
    {
        Instance = this;
    }

    public event EventHandler ExecutionStateStart;
    public void StartEventExecuting()
    {
        if (ExecutionStateStart == null)
        {
            return;
        }

        ExecutionStateStart(null, null);
    }

    public event EventHandler PlayerStateStart;
    public void StartEventPlayer()
    {
        if (PlayerStateStart != null)
        {
            // The round count only advances when PlayerStateStart has a subscriber. It is
            // increased before that event is raised, so its handlers already see the new number.
            NumberOfRounds += 1;
            StartEventOnNumberOfRoundsChange();
            PlayerStateStart(null, null);
        }
    }

    public event EventHandler AIStateStart;
    public void StartEventAI()
    {
        if (AIStateStart == null)
        {
            return;
        }

        AIStateStart(null, null);
    }

    public event EventHandler SelectTargetStateStart;
    public void StartEventSelectTarget()
    {
        if (SelectTargetStateStart == null)
        {
            return;
        }

        SelectTargetStateStart(null, null);
    }

    public event EventHandler OnNumberOfRoundsChange;
    public void StartEventOnNumberOfRoundsChange()
    {
        if (OnNumberOfRoundsChange == null)
        {
            return;
        }

        // The round number is passed, boxed, as the sender.
        OnNumberOfRoundsChange(NumberOfRounds, null);
    }
}
