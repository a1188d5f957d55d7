/*
 * Soldier that keeps the base turn behaviour; both overrides just call base.
 */
using UnityEngine;

public class Soldier1 : ParentSoldier {

    public override void StartExecute()
    {
        base.StartExecute();
    }

    public override void StartExecuteAI()
    {
        base.StartExecuteAI();
    }
}
