/*
 * Declares a sink that takes an object value for an integer key.
 */
using UnityEngine;

public interface IValueSink {

	void SetValue (int key, object value);

}
