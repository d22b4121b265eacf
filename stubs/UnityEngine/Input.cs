// Stand-in for the Unity engine's input: the pointer and the characters typed, as the game reads them once a frame.
// The host sets them for the next frame (Tap, Key); a read takes what was set since the read before.
using System.Collections.Concurrent;

namespace UnityEngine
{
	public static class Input
	{
		private static readonly ConcurrentQueue<Vector3> taps = new ConcurrentQueue<Vector3>();

		private static readonly object sync = new object();

		private static string typed = string.Empty;

		// Where the pointer was pressed, its y counted from the bottom of the screen.
		public static Vector3 mousePosition { get; private set; }

		// The characters typed this frame.
		public static string inputString
		{
			get
			{
				lock (Input.sync)
				{
					string s = Input.typed;
					Input.typed = string.Empty;
					return s;
				}
			}
		}

		public static bool GetMouseButtonDown(int button)
		{
			Vector3 p;
			if (button != 0 || !Input.taps.TryDequeue(out p))
			{
				return false;
			}
			Input.mousePosition = p;
			return true;
		}

		// The host's part: a pointer pressed at (x, y), y counted from the top of the screen.
		public static void Tap(int x, int y)
		{
			Input.taps.Enqueue(new Vector3(x, Screen.height - y, 0));
		}

		// The host's part: a key typed, as its character code.
		public static void Key(int code)
		{
			lock (Input.sync)
			{
				Input.typed += (char)code;
			}
		}
	}
}
