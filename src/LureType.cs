/*
 * Names the kinds of bait a lure can be.
 */
using UnityEngine;

public enum LureType
{
    Worm,
    Fish,
    Penguin
}
