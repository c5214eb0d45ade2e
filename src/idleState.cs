/*
 * FSM state whose Reason and Act overrides are both empty.
 */
using UnityEngine;

public class idleState : FSMState
{
    public override void Reason(GameObject player, GameObject npc)
    {
        
    }

    public override void Act(GameObject player, GameObject npc)
    {
        
    }
}
