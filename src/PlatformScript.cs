/*
 * One tile of the board. It holds the object standing on it, belongs to a side, and shows its
 * state through Animator bools. ClickOnPlatform turns a click into selecting a unit, cancelling a
 * mortar's target choice, or firing a mortar at an enemy tile, depending on the WhoseMovement
 * state. SetOwner keeps the DataManager player and enemy platform lists in step with ownership.
 */
using UnityEngine;

public class PlatformScript : MonoBehaviour, IOwnerShip
{
    public GameObject ContentOfPlatform;
    public bool IsRaise;

    public bool IsEnemyObject { get; set; }
    public int ID_Structure { get; set; }

    /// <summary>
    /// On terrain levels other than level 10, the Animator's "Immobility" bool is set. At the start
    /// of every execution phase, focus and target highlighting are cleared.
    /// </summary>
    private void Start()
    {
        IsRaise = true;

        if (DataManager.Instance.LevelHasTerrain && DataManager.Instance.ActualLevelNumber != 10)
            GetComponent<Animator>().SetBool("Immobility", true);

        RoundManager.Instance.ExecutionStateStart += (s, e) => {
            GetComponent<Animator>().SetBool("OnFocus", false);
            SetAvailableAsTarget(false); };
    }

    /// <summary>
    /// A click on an own-side tile plays a sound. It then toggles focus on a tile with content
    /// (except a command tower), or on an empty tile drops any selection and plays its particle
    /// effect.
    /// </summary>
    public void ClickOnPlatform()
    {
        //PC Player
        if (!IsEnemyObject)
        {
            if (WhoseMovementManager.Instance.WhoseIsMovement == WhoseMovementManager.WhoseMovement.Player)
            {
                MusicManager.Instance.PlayOneShot(2);
                
                if (ContentOfPlatform != null)
                {
                    if (!ContentOfPlatform.tag.Equals("CommandTower"))
                    {
                        if (!GetComponent<Animator>().GetBool("OnFocus"))
                        {
                            GetComponent<Animator>().SetBool("OnFocus", true);
                            BuildingManager.Instance.SelectedPlayerPlatformWithContent = gameObject;
                        }
                        else
                        {
                            GetComponent<Animator>().SetBool("OnFocus", false);
                            BuildingManager.Instance.SelectedPlayerPlatformWithContent = null;
                        }
                    }
                }
                else
                {
                    if (BuildingManager.Instance.SelectedPlayerPlatformWithContent != null)
                        BuildingManager.Instance.SelectedPlayerPlatformWithContent = null;
                    GetComponentInChildren<ParticleSystem>().Play();
                }
            }
            else if (WhoseMovementManager.Instance.WhoseIsMovement == WhoseMovementManager.WhoseMovement.SelectTarget)
            {
                // Clicking the waiting mortar's own platform again cancels targeting and returns
                // control to the player.
                if (BuildingManager.Instance.WhoObjectIsWaitingForTarget == ContentOfPlatform)
                {
                    BuildingManager.Instance.WhoObjectIsWaitingForTarget.GetComponent<MortarScript>().SetPlatformsThatAreAvailableAsTargetPLAYER(false);
                    BuildingManager.Instance.WhoObjectIsWaitingForTarget = null;
                    WhoseMovementManager.Instance.WhoseIsMovement = WhoseMovementManager.WhoseMovement.Player;
                }
            }
        }
        //AI
        else
        {
            if (WhoseMovementManager.Instance.WhoseIsMovement == WhoseMovementManager.WhoseMovement.SelectTarget)
            {
                // An enemy tile fires the waiting mortar only while it is marked as an available
                // target.
                if (GetComponent<Animator>().GetBool("IsAvailableAsTarget"))
                {
                    BuildingManager.Instance.WhoObjectIsWaitingForTarget.GetComponent<MortarScript>().LaunchProjectile(gameObject);

                    // The post-decrement compares the old count. With 1 left, control returns to
                    // the player and the count becomes 0; with 0 left it becomes -1 and the state
                    // is not changed.
                    if (PlayerManager.Instance.NumberOfMovements-- > 0)
                        WhoseMovementManager.Instance.WhoseIsMovement = WhoseMovementManager.WhoseMovement.Player;
                }
            }
        }
    }

    /// <summary>
    /// The lists change only when the side actually flips, so repeated calls with the same side
    /// leave them alone. The Animator always receives the new value.
    /// </summary>
    public void SetOwner(bool IsEnemy)
    {
        if (!IsEnemyObject && IsEnemy)
        {
            DataManager.Instance.EnemyPlatforms.Add(gameObject);
            DataManager.Instance.PlayerPlatforms.Remove(gameObject);
        }
        else if (IsEnemyObject && !IsEnemy)
        {
            DataManager.Instance.PlayerPlatforms.Add(gameObject);
            DataManager.Instance.EnemyPlatforms.Remove(gameObject);
        }

        IsEnemyObject = IsEnemy;
        GetComponent<Animator>().SetBool("IsEnemyPlatform", IsEnemyObject);
    }

    public void SetAvailableAsTarget(bool isAvailable)
    {
        GetComponent<Animator>().SetBool("IsAvailableAsTarget", isAvailable);
    }
}
