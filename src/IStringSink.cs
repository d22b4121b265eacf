/*
 * Declares a writer of string key-value pairs with a separate Flush call.
 */
using UnityEngine;

public interface IStringSink {
	void Write (string key, string value);

	void Flush ();
}
