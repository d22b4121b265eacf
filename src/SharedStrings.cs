/*
 * Three static string fields, null until assigned, shared by every caller.
 */
using UnityEngine;

public partial class SharedStrings
{
	public static string FirstValue;

	public static string SecondValue;

	public static string ThirdValue;
}
