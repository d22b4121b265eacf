/*
 * Declares a counter with four integer readings, an increment and an empty check.
 */
using UnityEngine;

public interface ICounter {
	int GetFirst ();

	int GetSecond ();

	int GetThird ();

	int GetFourth ();

	void Increment ();

	bool IsEmpty ();
}
