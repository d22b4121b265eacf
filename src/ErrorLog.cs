/*
 * Writes error text as one line to the standard error stream.
 */
using System;

public class ErrorLog
{
	public static void LogError(string text)
	{
		Console.Error.WriteLine(text);
	}
}
