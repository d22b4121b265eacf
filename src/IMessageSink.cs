/*
 * Declares an assembly-internal interface that receives string messages.
 */
using UnityEngine;

internal interface IMessageSink {
	void Receive (string message);
}
