/*
 * Names how a fish reacts: escaping, hunting or ignoring.
 */
using UnityEngine;

public enum FishBehaviour
{
    Escape,
    Hunt,
    Ignore
}
