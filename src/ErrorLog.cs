using System;

public class ErrorLog
{
	public static void LogError(string text)
	{
		Console.Error.WriteLine(text);
	}

	public static void LogException(string text)
	{
		ErrorLog.LogError(text);
	}

	public static void WriteError(string text)
	{
		ErrorLog.LogError(text);
	}

	public static void PrintError(string text)
	{
		ErrorLog.LogError(text);
	}

	public static void ReportError(string text)
	{
		ErrorLog.LogError(text);
	}
}
