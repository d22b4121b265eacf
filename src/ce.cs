using UnityEngine;

// The map's music, through the engine stand-in (which plays nothing).
public class ce
{
	private static AudioSource music = new AudioSource();

	public static void e()
	{
		ce.music = new AudioSource();
	}

	public static void c()
	{
		if (!ce.music.isPlaying)
		{
			ce.music.Play();
		}
	}
}
