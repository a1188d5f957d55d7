/*
 * Treats up to five soldiers as one unit on a platform. LoadSoldiers spawns them into slot
 * offsets, and the group's HP is its soldier count. Each hit removes two soldiers, and the group
 * destroys itself once none are left. On a turn the group moves through its MotionOfUnitScript and
 * then lets its first child soldier act; side changes are passed down to every soldier.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SoldiersGroupManager : MonoBehaviour, IOwnerShip, IExecute, IHP, IAdditionalAction {

    /// <summary>
    /// The living soldiers; HP is kept equal to this count.
    /// </summary>
    public List<GameObject> ListOfSoldiers = new List<GameObject>();

    /// <summary>
    /// Positions marks which slots are free. PositionData holds the local offset for each slot and
    /// needs at least five entries.
    /// </summary>
    [Header("If used as a group (when the Soldiers group is the main object).")]
    public bool[] Positions = { true, true, true, true, true };
    public Vector3[] PositionData;

    bool? _isEnemy;

    public bool IsMainContentOfPlatform { get; set; }
    public bool IsEnabled { get; set; }

    /// <summary>
    /// The first set only records the side. Each later set moves the group between the AI and
    /// player lists and copies the side to every soldier, and each soldier then turns around
    /// through its own setter.
    /// </summary>
    public bool IsEnemyObject
    {
        get => _isEnemy.Value;
        set
        {
            if (_isEnemy == null)
            {
                _isEnemy = value;
            }
            else
            {
                if (IsEnemyObject)
                    AI_Main.Instance.GameObjectsAI.Remove(gameObject);
                else
                    PlayerManager.Instance.GameObjectsPlayer.Remove(gameObject);

                _isEnemy = value;

                if (IsEnemyObject)
                    AI_Main.Instance.GameObjectsAI.Add(gameObject);
                else
                    PlayerManager.Instance.GameObjectsPlayer.Add(gameObject);

                foreach (var soldier in ListOfSoldiers)
                {
                    soldier.GetComponent<ParentSoldier>().IsEnemyObject = _isEnemy.Value;
                }
            }
        }
    }
    public int ID_Structure { get; set; }
    public int HP { get; set; }
    public int MaxHP { get; set; }
    public LifeStripScript LSS { get; set; }
    public bool IsFrozen { get; set; }

    /// <summary>
    /// A group that is not enabled removes only this component and leaves the GameObject. Otherwise
    /// the group registers in its side's list.
    /// </summary>
    void Start () {
        if (!IsEnabled)
        {
            Destroy(this);
            return;
        }

        if (IsEnemyObject)
        {
            AI_Main.Instance.GameObjectsAI.Add(gameObject);
        }
        else
            PlayerManager.Instance.GameObjectsPlayer.Add(gameObject);
    }

    #region Behaviour
    /// <summary>
    /// The group steps or attacks first. Then the first ParentSoldier found in it runs its own
    /// turn, for example a barricade attack; that soldier's base step acts only if it is main
    /// content.
    /// </summary>
    public void StartExecute()
    {
        if (!IsFrozen)
        {
            GetComponent<MotionOfUnitScript>().StartMotionExecute();
            GetComponentInChildren<ParentSoldier>().StartExecute();
        }
    }

    public void StartExecuteAI()
    {
        if (!IsFrozen)
        {
            GetComponent<MotionOfUnitScript>().StartMotionExecuteAI();
            GetComponentInChildren<ParentSoldier>().StartExecuteAI();
        }
    }

    #endregion

    #region SoldiersGroup

    /// <summary>
    /// ID 7 spawns five copies of Structures[4] and ID 8 five copies of Structures[9]. Any other ID
    /// spawns none, yet true is still returned. Each soldier takes the next free slot and the
    /// group's side. Example: ID 7 on a fresh group gives HP 5 and MaxHP 5.
    /// </summary>
    public bool LoadSoldiers(int soldierID)
    {
        if (soldierID == 7)
        {
            MaxHP = 5;
            for (int i = 1; i <= 5; i++)
            {
                // With false, the prefab keeps its local position relative to the group, and the
                // slot offset is then added to it.
                GameObject newSoldier = Instantiate(DataManager.Instance.Structures[4], transform, false);
                newSoldier.transform.localPosition += GetFreePosition();
                newSoldier.GetComponent<IOwnerShip>().IsEnemyObject = IsEnemyObject;
                ListOfSoldiers.Add(newSoldier);
            }
        }
        else if (soldierID == 8)
        {
            MaxHP = 5;

            for (int i = 1; i <= 5; i++)
            {
                GameObject newSoldier = Instantiate(DataManager.Instance.Structures[9], transform, false);
                newSoldier.transform.localPosition += GetFreePosition();
                newSoldier.GetComponent<IOwnerShip>().IsEnemyObject = IsEnemyObject;
                ListOfSoldiers.Add(newSoldier);
            }
        }

        HP = ListOfSoldiers.Count;

        GetComponent<MotionOfUnitScript>().StartAnimationForAllSoldiersInGroup(0);
        return true;
    }

    /// <summary>
    /// Each pass removes the first soldier that is still alive, since a destroyed entry converts to
    /// false in the match. Example: with three soldiers and count 2, one is left and HP becomes 1;
    /// with one soldier the list empties and the group is destroyed. Passes on an empty list do
    /// nothing.
    /// </summary>
    public void KillSoldiers(int count)
    {
        int i = 0;
        while (i < count)
        {
            i++;
            GameObject currSoldier = ListOfSoldiers.Find(p => p);
            if (currSoldier != null)
            {
                currSoldier.GetComponentInChildren<Animator>().SetInteger("index", 3);
                currSoldier.GetComponent<IHP>().DestroyObject();
                ListOfSoldiers.Remove(currSoldier);
            }
        }

        HP = ListOfSoldiers.Count;

        if (ListOfSoldiers.Count <= 0)
            DestroyObject();
    }

    /// <summary>
    /// Hands out the first free slot and marks it as taken, and returns Vector3.zero once all five
    /// are taken. Example: after two calls, slots 0 and 1 are taken and the third call returns
    /// PositionData[2].
    /// </summary>
    public Vector3 GetFreePosition()
    {
        if (IsFreeSomeonePosition())
        {
            for (int i = 0; i <= 4; i++)
            {
                if (Positions[i])
                {
                    Positions[i] = false;
                    return PositionData[i];
                }
            }
            return Vector3.zero;
        }

        return Vector3.zero;
    }

    public bool IsFreeSomeonePosition()
    {
       
       return Array.Exists(Positions, p => p == true);
        
    }
    #endregion

    /// <summary>
    /// Requires a parent. It clears the platform only if the platform still holds this group,
    /// unregisters the group, and destroys it together with its child soldiers.
    /// </summary>
    public void DestroyObject()
    {
        PlatformScript ThePlatform = transform.parent.GetComponent<PlatformScript>();
        if (ThePlatform != null && ThePlatform.ContentOfPlatform == gameObject)
        {
            ThePlatform.ContentOfPlatform = null;
        }

        if(IsEnemyObject)
        {
            AI_Main.Instance.GameObjectsAI.Remove(gameObject);
        }
        else
            PlayerManager.Instance.GameObjectsPlayer.Remove(gameObject);

        Destroy(gameObject);
    }

    public void OnHPChange()
    {
    }

    /// <summary>
    /// The amount is ignored: every hit kills two soldiers.
    /// </summary>
    public void TakeDamage(int hp)
    {
        KillSoldiers(2);
    }

    public void StartAdditionalActionOfObject()
    {
        if (IsMainContentOfPlatform)
        {
            UIManager.Instance.Show_Panel_ChangePositionZ(false, gameObject);
        }
    }
}
