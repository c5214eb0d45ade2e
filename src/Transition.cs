/*
 * Names transitions; only NullTransition, valued zero, is defined.
 */
using UnityEngine;

public enum Transition
{
    NullTransition = 0,
}
