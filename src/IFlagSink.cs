/*
 * Declares a receiver for item changes and for enabled, visible and busy flags.
 */
using UnityEngine;

public interface IFlagSink {
	void OnItemChanged (ItemInfo item);

	void SetEnabled (bool enabled);

	void SetVisible (bool visible);

	void SetBusy (bool busy);
}
