/*
 * Base behaviour for a single soldier. It tracks the soldier's side and, when the soldier is its
 * platform's main content, registers it in the player or AI object list. It hands turn execution
 * to MotionOfUnitScript and removes the soldier when hit; subclasses override StartExecute and
 * StartExecuteAI.
 */
using UnityEngine;

public class ParentSoldier : MonoBehaviour, IOwnerShip, IExecute, IHP, IAdditionalAction
{
    /// <summary>
    /// Stays null until the first assignment, so reading IsEnemyObject before then throws.
    /// </summary>
    bool? _isEnemy;

    /// <summary>
    /// The first set only records the side. Each later set moves a main-content soldier from its
    /// current side's list to the other side's list, stores the new value and turns the model 180
    /// degrees.
    /// </summary>
    public bool IsEnemyObject
    {
        get => _isEnemy.Value;
        set
        {
            if (_isEnemy == null)
                _isEnemy = value;
            else
            {
                if (IsMainContentOfPlatform)
                {
                    if (IsEnemyObject)
                    {
                        AI_Main.Instance.GameObjectsAI.Remove(gameObject);
                        PlayerManager.Instance.GameObjectsPlayer.Add(gameObject);
                    }
                    else
                    {
                        PlayerManager.Instance.GameObjectsPlayer.Remove(gameObject);
                        AI_Main.Instance.GameObjectsAI.Add(gameObject);
                    }
                }

                _isEnemy = value;

                transform.Rotate(0, 180, 0);
            }
        }
    }

    public int HP { get; set; }
    public int MaxHP { get; set; }
    public int ID_Structure { get; set; }
    public bool IsMainContentOfPlatform { get; set; }
    public bool IsEnabled { get; set; }
    public LifeStripScript LSS { get; set; }
    public bool IsFrozen { get; set; }

    /// <summary>
    /// Enemies are turned 180 degrees. Only main-content soldiers enter a list, and IsEnemyObject
    /// must be assigned before Start runs. HP starts at MaxHP.
    /// </summary>
    void Start()
    {
        if (IsEnemyObject)
        {
            transform.Rotate(0, 180, 0);
            if (IsMainContentOfPlatform)
                AI_Main.Instance.GameObjectsAI.Add(gameObject);
        }
        else
        {
            if (IsMainContentOfPlatform)
                PlayerManager.Instance.GameObjectsPlayer.Add(gameObject);
        }

        HP = MaxHP;
    }

    public virtual void StartExecute()
    {
        if (IsMainContentOfPlatform)
        {
            if (!IsEnemyObject && !IsFrozen)
            {
                GetComponent<MotionOfUnitScript>().StartMotionExecute();
            }
        }
    }

    public virtual void StartExecuteAI()
    {
        if (IsMainContentOfPlatform)
        {
            if (IsEnemyObject && !IsFrozen)
            {
                GetComponent<MotionOfUnitScript>().StartMotionExecuteAI();
            }
        }
    }

    public virtual void OnHPChange()
    {
    }

    /// <summary>
    /// Requires a parent transform. The platform's content is cleared only if it still points to
    /// this object.
    /// </summary>
    public virtual void DestroyObject()
    {
        if (IsMainContentOfPlatform)
        {
            PlatformScript ThePlatform = transform.parent.GetComponent<PlatformScript>();
            if (ThePlatform != null && ThePlatform.ContentOfPlatform == gameObject)
            {
                ThePlatform.ContentOfPlatform = null;
            }

            if (IsEnemyObject)
            {
                AI_Main.Instance.GameObjectsAI.Remove(gameObject);
            }
            else
                PlayerManager.Instance.GameObjectsPlayer.Remove(gameObject);
        }

        Destroy(gameObject);
    }

    /// <summary>
    /// Any hit, whatever its amount, destroys the soldier.
    /// </summary>
    public virtual void TakeDamage(int hp)
    {
        DestroyObject();
    }

    /// <summary>
    /// Opens the diagonal-move panel for this soldier, but only when it is main content.
    /// </summary>
    public void StartAdditionalActionOfObject()
    {
        if (IsMainContentOfPlatform)
        {
            UIManager.Instance.Show_Panel_ChangePositionZ(false, gameObject);
        }
    }
}
