// Stand-in for the Unity engine's input: the host hands in taps and key presses, and the game reads them once a tick.
using System.Collections.Concurrent;

namespace UnityEngine
{
	public static class Input
	{
		private static readonly ConcurrentQueue<int[]> events = new ConcurrentQueue<int[]>();

		// A pointer pressed and released at (x, y).
		public static void Tap(int x, int y)
		{
			events.Enqueue(new int[] { 0, x, y });
		}

		// A key pressed and released.
		public static void Key(int code)
		{
			events.Enqueue(new int[] { 1, code, 0 });
		}

		// The next event: kind 0 is a tap at (a, b), kind 1 a key with code a.
		public static bool Next(out int kind, out int a, out int b)
		{
			int[] e;
			bool got = events.TryDequeue(out e);
			kind = got ? e[0] : -1;
			a = got ? e[1] : 0;
			b = got ? e[2] : 0;
			return got;
		}
	}
}
