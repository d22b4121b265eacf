using UnityEngine;

public class EffectPlayer
{
	private static EffectPlayer instance;

	private readonly AudioSource[] sounds = new AudioSource[12];

	private EffectPlayer()
	{
		for (int i = 0; i < this.sounds.Length; i++)
		{
			this.sounds[i] = new AudioSource();
		}
	}

	public static EffectPlayer b()
	{
		if (EffectPlayer.instance == null)
		{
			EffectPlayer.instance = new EffectPlayer();
		}
		return EffectPlayer.instance;
	}

	public void s()
	{
		this.sounds[0].Play();
	}

	public void ap()
	{
		this.sounds[1].Play();
	}

	public void k()
	{
		this.sounds[2].Play();
	}

	public void l()
	{
		this.sounds[3].Play();
	}

	public void av()
	{
		this.sounds[4].Play();
	}

	public void f()
	{
		this.sounds[5].Play();
	}

	public void ae()
	{
		this.sounds[6].Play();
	}

	public void af()
	{
		this.sounds[7].Play();
	}

	public void @as()
	{
		this.sounds[8].Play();
	}

	public void at()
	{
		this.sounds[9].Play();
	}

	public void au()
	{
		this.sounds[10].Play();
	}

	public void bo(int dir, int x, int y)
	{
		this.sounds[11].Play();
	}

	public void bs()
	{
		// The engine stand-in plays nothing, so no sound has a frame to step.
	}

	public bool aq()
	{
		return this.sounds[8].isPlaying;
	}

	public bool ar()
	{
		return this.sounds[10].isPlaying;
	}
}
