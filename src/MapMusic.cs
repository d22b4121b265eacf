using UnityEngine;

// The map's music, through the engine stand-in (which plays nothing).
public class MapMusic
{
	private static AudioSource music = new AudioSource();

	public static void Reset()
	{
		MapMusic.music = new AudioSource();
	}

	public static void EnsurePlaying()
	{
		if (!MapMusic.music.isPlaying)
		{
			MapMusic.music.Play();
		}
	}
}
