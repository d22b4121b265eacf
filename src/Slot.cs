/*
 * Declares three slots with explicit values zero, one and two.
 */
using UnityEngine;

public enum Slot {
	First = 0,
	Second = 1,
	Third = 2
}
