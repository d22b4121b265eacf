/*
 * Declares a controller contract that reports its flags through an attached IFlagSink.
 */
using UnityEngine;

public interface IController {
	bool IsActive ();

	void Attach (IFlagSink sink);

	void Load (string name, int index);

	void Apply (ItemInfo item);

	void Reset ();
}
