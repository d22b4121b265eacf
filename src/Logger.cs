/*
 * Small static helpers: console logging, newline unescaping, random numbers from one shared
 * generator, absolute value, ordinal string splitting and invariant number formatting.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

public class Logger
{
	private static readonly Random random = new Random();

	public static void Log(string text)
	{
		Console.WriteLine(text);
	}

	// Server texts mark their line breaks as the two characters \n.
	public static string UnescapeNewlines(string text)
	{
		return text.Replace("\\n", "\n");
	}

	public static int RandomRange(int min, int max)
	{
		// Random.Next excludes max, so RandomRange(1, 4) returns 1, 2 or 3.
		return Logger.random.Next(min, max);
	}

	public static int RandomBelow(int max)
	{
		return Logger.random.Next(max);
	}

	public static int Abs(int value)
	{
		return Math.Abs(value);
	}

	public static string[] Split(string text, string separator, int start)
	{
		List<string> parts = new List<string>();
		int at;
		// Splitting begins at index start. An empty separator skips the loop, so the whole rest
		// comes back as one part. For example, "a,b,,c" split from 0 on "," gives a, b, an empty
		// part and c.
		while (separator.Length > 0 && (at = text.IndexOf(separator, start, StringComparison.Ordinal)) >= 0)
		{
			parts.Add(text.Substring(start, at - start));
			start = at + separator.Length;
		}
		parts.Add(text.Substring(start));
		return parts.ToArray();
	}

	public static string FormatNumber(long value)
	{
		// Invariant culture groups thousands with commas: 1234567 becomes 1,234,567.
		return value.ToString("#,0", CultureInfo.InvariantCulture);
	}
}
