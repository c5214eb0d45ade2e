using UnityEngine;

/// <summary>
/// A state of a finite state machine.
/// </summary>
public abstract class FSMState
{
    public abstract void Reason(GameObject player, GameObject npc);

    public abstract void Act(GameObject player, GameObject npc);
}
