/*
 * Lists the fish kinds that missions require and catches record.
 */
using UnityEngine;

public enum FishType {
		Plankton_A,
		Plankton_B,
		Plankton_C,
		Small_A,
		Big_A,
		Shark_A
}
