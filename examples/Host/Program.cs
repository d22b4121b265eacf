// The host's part: it creates Main, starts it, then runs Update and OnGUI once a frame.
// Lines typed on standard input become engine input: "tap X Y" or "key N".
using System;
using System.Threading;

public static class Program
{
	public static void Main()
	{
		global::Main main = new global::Main();
		try
		{
			main.Start();
		}
		catch (Exception e)
		{
			Console.WriteLine(e);
			return;
		}
		new Thread(ReadInput) { IsBackground = true }.Start();
		while (true)
		{
			main.Update();
			main.OnGUI();
			Thread.Sleep(50);
		}
	}

	private static void ReadInput()
	{
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] p = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (p.Length == 3 && p[0] == "tap")
			{
				UnityEngine.Input.Tap(int.Parse(p[1]), int.Parse(p[2]));
			}
			else if (p.Length == 2 && p[0] == "key")
			{
				UnityEngine.Input.Key(int.Parse(p[1]));
			}
		}
	}
}
