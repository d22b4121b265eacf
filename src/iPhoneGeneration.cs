/*
 * Enumerates device generations, with Unknown at zero and the named models counting up from one.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public enum iPhoneGeneration {
	Unknown,
	iPhone,
	iPhone3G,
	iPhone3GS,
	iPodTouch1Gen,
	iPodTouch2Gen,
	iPodTouch3Gen,
	iPad1Gen,
	iPhone4,
	iPodTouch4Gen,
	iPad2Gen,
	iPhone4S,
	iPad3Gen,
	iPhone5,
	iPodTouch5Gen,
	iPadMini1Gen,
	iPad4Gen,
	/// <summary>
	/// The per-family unknown values start at 10001, well above the sequential models numbered 1
	/// through 16.
	/// </summary>
	iPhoneUnknown = 10001,
	iPadUnknown = 10002,
	iPodTouchUnknown = 10003
}
