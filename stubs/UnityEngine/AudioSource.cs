// Stand-in for the Unity engine's AudioSource: it plays nothing, so it is never playing.
namespace UnityEngine
{
	public class AudioSource
	{
		public bool isPlaying
		{
			get { return false; }
		}

		public void Play()
		{
		}
	}
}
