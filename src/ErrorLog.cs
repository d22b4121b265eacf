using System;

public class ErrorLog
{
	public static void a(string text)
	{
		Console.Error.WriteLine(text);
	}

	public static void c(string text)
	{
		ErrorLog.a(text);
	}

	public static void d(string text)
	{
		ErrorLog.a(text);
	}

	public static void e(string text)
	{
		ErrorLog.a(text);
	}

	public static void f(string text)
	{
		ErrorLog.a(text);
	}
}
