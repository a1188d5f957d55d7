/*
 * Soldier that destroys a barricade directly ahead before taking its normal turn. It finds
 * platforms through the MotionOfUnitScript on this object or a parent, so it works both alone and
 * inside a group.
 */
using System.Collections;
using UnityEngine;

public class Soldier3 : ParentSoldier {

    /// <summary>
    /// Only an enemy-owned platform holding a "Barricade"-tagged object qualifies. That object
    /// takes 2000 damage through IHP, and then the base turn runs.
    /// </summary>
    public override void StartExecute()
    {
        if (!IsEnemyObject)
        {
            PlatformScript currFront = GetComponentInParent<MotionOfUnitScript>().GetFrontThePlatformScript();

            if (currFront != null && currFront.ContentOfPlatform != null && currFront.IsEnemyObject && currFront.ContentOfPlatform.tag == "Barricade")
            {
                GetComponentInParent<MotionOfUnitScript>().StartAnimationForAllSoldiersInGroup(2);
                currFront.ContentOfPlatform.GetComponent<IHP>().TakeDamage(2000);
            }
        }
        base.StartExecute();
    }

    IEnumerator StartSecondAttack()
    {
        yield return new WaitForSeconds(1.5f);
        GetComponent<MotionOfUnitScript>().StartMotionExecute();
    }

    /// <summary>
    /// Enemy-side version that checks the platform behind for a player-owned barricade.
    /// </summary>
    public override void StartExecuteAI()
    {
        if (IsEnemyObject)
        {
            PlatformScript currBack = GetComponentInParent<MotionOfUnitScript>().GetBackThePlatformScript();

            if (currBack != null && currBack.ContentOfPlatform != null && !currBack.IsEnemyObject && currBack.ContentOfPlatform.tag == "Barricade")
            {
                GetComponentInParent<MotionOfUnitScript>().StartAnimationForAllSoldiersInGroup(2);
                currBack.ContentOfPlatform.GetComponent<IHP>().TakeDamage(2000);
            }
        }

        base.StartExecuteAI();
    }
}
