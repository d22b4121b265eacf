using UnityEngine;

// The map's music, through the engine stand-in (which plays nothing).
public class ce
{
	private static AudioSource music = new AudioSource();

	public static void Reset()
	{
		ce.music = new AudioSource();
	}

	public static void EnsurePlaying()
	{
		if (!ce.music.isPlaying)
		{
			ce.music.Play();
		}
	}
}
