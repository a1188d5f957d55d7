/*
 * Holds the player's remaining moves for a turn and runs the player's units when the execution
 * phase starts. Each player-phase start adds three moves, capped at ten. When the count reaches
 * zero, the skip button is hidden and the phase switches to Executing one second later. Execution
 * sorts the registered objects and calls StartExecute on each one that has an IExecute component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerManager : MonoBehaviour
{
    public static PlayerManager Instance;

    //Właściwości do ukrytej zmiennej numberOfMovements
    private int numberOfMovements;
    public int NumberOfMovements
    {
        get
        {
            return numberOfMovements;
        }
        set
        {
            // Clamped to 0..10, so adding 3 to 9 stores 10 and subtracting below zero stores 0.
            numberOfMovements = Mathf.Clamp(value, 0, 10);

            UIManager.Instance.ChangeText_NumberOfMovements(numberOfMovements);
            if (OnNumberOfMovementsChange != null)
            { OnNumberOfMovementsChange(numberOfMovements); }
            if (numberOfMovements == 0)
            {
                UIManager.Instance.SwitchVisibilitySkipButton(false);
                StartCoroutine(StartExecutingDelay());
            }
            print("PlayerManager: Set NumberOfMovements to: " + numberOfMovements);
        }
    }

    private IEnumerator StartExecutingDelay()
    {
        yield return new WaitForSeconds(1f);
        WhoseMovementManager.Instance.WhoseIsMovement = WhoseMovementManager.WhoseMovement.Executing;
    }

    public delegate void DelegateNumberOfMovementsChange(int numberOfMovements);
    public event DelegateNumberOfMovementsChange OnNumberOfMovementsChange;

    public List<GameObject> GameObjectsPlayer = new List<GameObject>();

    private void Awake()
    {
        Instance = this;
        // Needs RoundManager.Instance to be set already, so RoundManager's Awake must run before
        // this one.
        RoundManager.Instance.PlayerStateStart += PlayerStateStart;
        RoundManager.Instance.ExecutionStateStart += Instance_ExecutionStateStart;
    }

    private void Instance_ExecutionStateStart(object sender, System.EventArgs e)
    {
        StartCoroutine(StartAttack());
    }

    private IEnumerator StartAttack()
    {
        // Sorts in descending x order, so objects further along positive x act first.
        GameObjectsPlayer.Sort((x, y) =>
        {
            if (x.transform.position.x > y.transform.position.x)
            {
                return -1;
            }
            else if (x.transform.position.x == y.transform.position.x)
            {
                return 0;
            }
            else if (x.transform.position.x < y.transform.position.x)
            {
                return 1;
            }
            return 0;
        });

        for (int i = 0; i < GameObjectsPlayer.Count; i++)
        {
            Attack(GameObjectsPlayer[i]);
            // Only Soldier and SoldiersGroupManager tagged objects add a 0.3 s pause after acting;
            // all others act in the same frame. Destroyed entries compare equal to null in Unity
            // and are skipped.
            if (GameObjectsPlayer[i] != null && (GameObjectsPlayer[i].tag == "Soldier" || GameObjectsPlayer[i].tag == "SoldiersGroupManager"))
            {
                yield return new WaitForSeconds(0.3f);
            }
        }
    }
    private void Attack(GameObject PlayerObject)
    {
        if (PlayerObject != null && PlayerObject.GetComponent<IExecute>() != null)
        {
            PlayerObject.GetComponent<IExecute>().StartExecute();
        }
    }

    private void PlayerStateStart(System.Object sender, System.EventArgs e)
    {
        NumberOfMovements += 3;
    }
}
