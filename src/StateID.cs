/*
 * Names states, with NullStateID fixed at zero and the rest counting up from one.
 */
using UnityEngine;

public enum StateID
{
    NullStateID = 0,
    Idle,
    Level1,
    Level2,
    Level3,
}
