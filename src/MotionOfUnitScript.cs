/*
 * Moves a unit, either a lone soldier or a soldier group, one platform at a time, and makes it
 * attack whatever it runs into. Neighbouring platforms are found with short downward raycasts from
 * points offset around the unit. StartMotionExecute looks along +x for the player side,
 * StartMotionExecuteAI looks along -x for the enemy side, and the ChangeZPosition pair jump to
 * diagonal platforms. A step clears the old platform's content, gives the new platform to the
 * mover's side, reparents the unit under it and sets TargetPosition, whose setter wakes Update so
 * the unit walks there. Animators are driven through an integer "index": 0 is idle, 1 is walk, and
 * 2 is set after an attack.
 */
using System.Collections;
using UnityEngine;

public class MotionOfUnitScript : MonoBehaviour {

    /// <summary>
    /// When true, neither the forward step nor the attack runs, and on the enemy side the diagonal
    /// fallback is tried instead.
    /// </summary>
    public bool AreStopped;

    Vector3 _targetPosition;

    /// <summary>
    /// Setting this re-enables the component so that Update starts moving. It lifts the goal 0.26
    /// above the given point, the same height the ChangeZPosition methods use, and switches all
    /// child animators to walk.
    /// </summary>
    public Vector3 TargetPosition
    {
        get => _targetPosition;
        set
        {
            enabled = true;
            _targetPosition = new Vector3(value.x, value.y + 0.26f, value.z);
            StartAnimationForAllSoldiersInGroup(1);
        }
    }

    /// <summary>
    /// Runs only while the component is enabled and moves the unit at 1 unit per second. On arrival
    /// it plays idle and disables itself, so nothing moves again until TargetPosition is set again.
    /// </summary>
    void Update()
    {
        transform.position = Vector3.MoveTowards(transform.position, TargetPosition, 1.0f * Time.deltaTime);
        // MoveTowards lands exactly on the target once the goal is within one frame's step, so
        // this equality is reached.
        if (transform.position == TargetPosition)
        {
            StartAnimationForAllSoldiersInGroup(0);
            enabled = false;
        }
    }

    /// <summary>
    /// Player-side turn. It steps onto the +x platform if that platform is empty, and otherwise
    /// attacks an enemy-owned occupant. It does nothing when no platform is hit ahead or when
    /// AreStopped is set.
    /// </summary>
    public void StartMotionExecute()
    {
        PlatformScript FrontPlatform = GetFrontThePlatformScript();

        if (FrontPlatform != null && !AreStopped)
        {
            if (FrontPlatform.ContentOfPlatform == null)
            {
                // This must run before the transform moves, because the current platform is found
                // by a raycast from the unit's present position; if it finds none, this line
                // throws.
                GetCurrentThePlatformScript().ContentOfPlatform = null;
                // The destination platform switches to the mover's side, and the unit becomes its
                // child so it follows the platform's transform.
                FrontPlatform.SetOwner(GetComponent<IOwnerShip>().IsEnemyObject);
                transform.SetParent(FrontPlatform.transform);
                FrontPlatform.ContentOfPlatform = gameObject;
                TargetPosition = FrontPlatform.transform.position;
            }

            // After a successful step the content is this unit itself, so this check reads the
            // unit's own side; for a player unit that side is false and no attack follows.
            if (FrontPlatform.ContentOfPlatform.GetComponent<IOwnerShip>().IsEnemyObject)
            {
                // Groups are matched by tag before the IHP test, so a group loses two soldiers
                // instead of taking 40 damage, and the platform plays its hit trigger.
                if (FrontPlatform.ContentOfPlatform.tag == "SoldiersGroupManager")
                {
                    FrontPlatform.ContentOfPlatform.GetComponent<SoldiersGroupManager>().KillSoldiers(2);
                    FrontPlatform.GetComponent<Animator>().SetTrigger("TakeDamage");
                }
                else if (FrontPlatform.ContentOfPlatform.GetComponent<IHP>() != null)
                {
                    FrontPlatform.ContentOfPlatform.GetComponent<IHP>().TakeDamage(40);
                }
                else if (FrontPlatform.ContentOfPlatform.tag == "CommandTower")
                {
                    // A command tower loses one HP per soldier in an attacking group, for example
                    // 5 for a full group of five, or 1 when a lone unit attacks. This branch is
                    // reached only when the tower has no IHP component.
                    if (GetComponent<SoldiersGroupManager>() != null)
                    {
                        FrontPlatform.ContentOfPlatform.GetComponent<CommandBaseScript>().HP -= GetComponent<SoldiersGroupManager>().ListOfSoldiers.Count;
                    }
                    else
                        FrontPlatform.ContentOfPlatform.GetComponent<CommandBaseScript>().HP--;
                }

                // Every child animator gets index 2, and the coroutine sets them back to idle 0.7
                // seconds later.
                StartAnimationForAllSoldiersInGroup(2);
                StartCoroutine(IdleAnimAfterAttack());
            }
        }
    }

    /// <summary>
    /// Enemy-side version of StartMotionExecute: it steps toward -x and attacks player-owned
    /// occupants. If there is no platform behind, or AreStopped is set, it tries the +x diagonal
    /// platforms instead, the z -1.5 one first and then the z +1.5 one.
    /// </summary>
    public void StartMotionExecuteAI()
    {
        PlatformScript BackPlatform = GetBackThePlatformScript();

        if (BackPlatform != null && !AreStopped)
        {
            if (BackPlatform.ContentOfPlatform == null)
            {
                GetCurrentThePlatformScript().ContentOfPlatform = null;
                BackPlatform.SetOwner(GetComponent<IOwnerShip>().IsEnemyObject);
                transform.SetParent(BackPlatform.transform);
                BackPlatform.ContentOfPlatform = gameObject;
                TargetPosition = BackPlatform.transform.position;
            }

            // This is the same self-check as on the player path; here the unit's own side is
            // enemy, so after a plain step the negation is false and no attack follows.
            if (!BackPlatform.ContentOfPlatform.GetComponent<IOwnerShip>().IsEnemyObject)
            {
                if (BackPlatform.ContentOfPlatform.tag == "SoldiersGroupManager")
                {
                    BackPlatform.ContentOfPlatform.GetComponent<SoldiersGroupManager>().KillSoldiers(2);
                    BackPlatform.GetComponent<Animator>().SetTrigger("TakeDamage");
                }
                else if (BackPlatform.ContentOfPlatform.GetComponent<IHP>() != null)
                {
                    BackPlatform.ContentOfPlatform.GetComponent<IHP>().TakeDamage(40);
                }
                else if (BackPlatform.ContentOfPlatform.tag == "CommandTower")
                {
                    if (GetComponent<SoldiersGroupManager>() != null)
                    {
                        BackPlatform.ContentOfPlatform.GetComponent<CommandBaseScript>().HP -= GetComponent<SoldiersGroupManager>().ListOfSoldiers.Count;
                    }
                    else
                        BackPlatform.ContentOfPlatform.GetComponent<CommandBaseScript>().HP--;
                }
                StartAnimationForAllSoldiersInGroup(2);
                StartCoroutine(IdleAnimAfterAttack());
            }
        }
        else if (!ChangeZPositionAI(false) && !ChangeZPositionAI(true))
        {
            print("MotionOfUnitScript: No possibility of movement");
        }
    }

    /// <summary>
    /// Player-side diagonal jump. toUp selects the -x,+z platform, and otherwise the -x,-z platform
    /// is used; only an existing, empty platform is taken. Unlike a forward step, the unit is
    /// placed at once and no walk animation starts. Returns whether the unit moved.
    /// </summary>
    public bool ChangeZPosition(bool toUp)
    {
        PlatformScript BackPlatformSide;
        if (toUp)
            BackPlatformSide = GetBackLeftThePlatformScript();
        else
            BackPlatformSide = GetBackRightThePlatformScript();


        if (BackPlatformSide != null)
        {
            if (BackPlatformSide.ContentOfPlatform == null)
            {
                GetCurrentThePlatformScript().ContentOfPlatform = null;
                BackPlatformSide.SetOwner(GetComponent<IOwnerShip>().IsEnemyObject);
                transform.SetParent(BackPlatformSide.transform);
                BackPlatformSide.ContentOfPlatform = gameObject;
                // Uses the same 0.26 lift as the TargetPosition setter, but writes the position
                // directly instead of going through Update.
                transform.position = BackPlatformSide.transform.position + new Vector3(0f, 0.26f, 0f);
                return true;
            }
            return false;
        }
        return false;
    }

    /// <summary>
    /// Enemy-side counterpart that uses the +x diagonals, with the same empty-platform rule and
    /// instant placement.
    /// </summary>
    public bool ChangeZPositionAI(bool toUp)
    {
        PlatformScript FrontPlatformSide;
        if (toUp)
            FrontPlatformSide = GetFrontLeftThePlatformScript();
        else
            FrontPlatformSide = GetFrontRightThePlatformScript();


        if (FrontPlatformSide != null)
        {
            if (FrontPlatformSide.ContentOfPlatform == null)
            {
                GetCurrentThePlatformScript().ContentOfPlatform = null;
                FrontPlatformSide.SetOwner(GetComponent<IOwnerShip>().IsEnemyObject);
                transform.SetParent(FrontPlatformSide.transform);
                FrontPlatformSide.ContentOfPlatform = gameObject;
                transform.position = FrontPlatformSide.transform.position + new Vector3(0f, 0.26f, 0f);
                return true;
            }
            return false;
        }
        return false;
    }

    /// <summary>
    /// Waits 0.7 seconds, then sets every child animator back to idle.
    /// </summary>
    IEnumerator IdleAnimAfterAttack()
    {
        yield return new WaitForSeconds(0.7f);
        StartAnimationForAllSoldiersInGroup(0);
    }


    #region Get platform scripts
    /// <summary>
    /// Each probe casts from 0.3 above the unit, shifted on x and z, straight down with a reach of
    /// 1. The collider it hits is resolved to the PlatformScript on that object or an ancestor, and
    /// no hit returns null. The back probe is shifted by x -1.73.
    /// </summary>
    public PlatformScript GetBackThePlatformScript()
    {
        RaycastHit hit = new RaycastHit();
        Physics.Raycast(transform.position + new Vector3(-1.73f, 0.3f), Vector3.down + new Vector3(0, 0.5f, 0), out hit, 1);

        if (hit.collider != null)
            return hit.collider.GetComponentInParent<PlatformScript>();
        else
            return null;
    }

    /// <summary>
    /// Probes directly below the unit; every step and jump relies on this finding the platform the
    /// unit stands on.
    /// </summary>
    public PlatformScript GetCurrentThePlatformScript()
    {
        RaycastHit hit = new RaycastHit();
        Physics.Raycast(transform.position + new Vector3(0f, 0.3f), Vector3.down + new Vector3(0, 0.5f, 0), out hit, 1);

        if (hit.collider != null)
            return hit.collider.GetComponentInParent<PlatformScript>();
        else
            return null;
    }

    public PlatformScript GetFrontThePlatformScript()
    {
        // Draws the probe in the Scene view for 100 seconds; it has no effect on gameplay.
        Debug.DrawRay(transform.position + new Vector3(1.73f, 0.3f), Vector3.down + new Vector3(0, 0.5f, 0), Color.green, 100);
        RaycastHit hit = new RaycastHit();
        Physics.Raycast(transform.position + new Vector3(1.73f, 0.3f), Vector3.down + new Vector3(0, 0.5f, 0), out hit, 1);

        if (hit.collider != null)
            return hit.collider.GetComponentInParent<PlatformScript>();
        else
            return null;
    }

    /// <summary>
    /// The diagonal probes use x ±0.85 with z ±1.5: left is +z, right is -z, back is -x and front
    /// is +x.
    /// </summary>
    public PlatformScript GetBackLeftThePlatformScript()
    {
        RaycastHit hit = new RaycastHit();
        Physics.Raycast(transform.position + new Vector3(-0.85f, 0.3f, 1.5f), Vector3.down + new Vector3(0, 0.5f, 0), out hit, 1);

        if (hit.collider != null)
            return hit.collider.GetComponentInParent<PlatformScript>();
        else
            return null;
    }

    public PlatformScript GetBackRightThePlatformScript()
    {
        RaycastHit hit = new RaycastHit();
        Physics.Raycast(transform.position + new Vector3(-0.85f, 0.3f, -1.5f), Vector3.down + new Vector3(0, 0.5f, 0), out hit, 1);

        if (hit.collider != null)
            return hit.collider.GetComponentInParent<PlatformScript>();
        else
            return null;
    }

    public PlatformScript GetFrontLeftThePlatformScript()
    {
        RaycastHit hit = new RaycastHit();
        Physics.Raycast(transform.position + new Vector3(0.85f, 0.3f, 1.5f), Vector3.down + new Vector3(0, 0.5f, 0), out hit, 1);

        if (hit.collider != null)
            return hit.collider.GetComponentInParent<PlatformScript>();
        else
            return null;
    }

    public PlatformScript GetFrontRightThePlatformScript()
    {
        RaycastHit hit = new RaycastHit();
        Physics.Raycast(transform.position + new Vector3(0.85f, 0.3f, -1.5f), Vector3.down + new Vector3(0, 0.5f, 0), out hit, 1);

        if (hit.collider != null)
            return hit.collider.GetComponentInParent<PlatformScript>();
        else
            return null;
    }
    #endregion

    /// <summary>
    /// Writes index to every Animator on this object and its children, so a group animates all its
    /// soldiers together. Idle and walk also restart at a random normalized time, 0 to 25 for idle
    /// and 0 to 1 for walk, so the soldiers start at different points in the cycle. Any other index
    /// only sets the parameter.
    /// </summary>
    public void StartAnimationForAllSoldiersInGroup(int index)
    {
        Animator[] anims = GetComponentsInChildren<Animator>();

        foreach (var a in anims)
        {
            a.SetInteger("index", index);

            if(index == 0)
                a.Play("Idle", 0, Random.Range(0f, 25f));

            if (index == 1)
                a.Play("Walk", 0, Random.Range(0f, 1f));
        }
    }
}
