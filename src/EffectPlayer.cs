/*
 * One shared set of twelve AudioSource slots, one per sound; each play method starts its own fixed
 * slot, and the two query methods report whether the teleport or takeoff slot is still playing.
 */
using UnityEngine;

public class EffectPlayer
{
	private static EffectPlayer instance;

	private readonly AudioSource[] sounds = new AudioSource[12];

	/// <summary>
	/// The constructor is private, so the instance GetInstance creates lazily is the only one.
	/// </summary>
	private EffectPlayer()
	{
		for (int i = 0; i < this.sounds.Length; i++)
		{
			this.sounds[i] = new AudioSource();
		}
	}

	public static EffectPlayer GetInstance()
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

	public void PlayPickupSound()
	{
		this.sounds[3].Play();
	}

	public void PlayMapLoadedSound()
	{
		this.sounds[4].Play();
	}

	public void f()
	{
		this.sounds[5].Play();
	}

	public void PlayPanelCloseSound()
	{
		this.sounds[6].Play();
	}

	public void af()
	{
		this.sounds[7].Play();
	}

	public void PlayTeleportSound()
	{
		this.sounds[8].Play();
	}

	public void PlayLandingSound()
	{
		this.sounds[9].Play();
	}

	public void PlayTakeoffSound()
	{
		this.sounds[10].Play();
	}

	public void bo(int dir, int x, int y)
	{
		this.sounds[11].Play();
	}

	public void Update()
	{
		// The engine stand-in plays nothing, so no sound has a frame to step.
	}

	/// <summary>
	/// Reads slot 8, the one PlayTeleportSound starts.
	/// </summary>
	public bool IsTeleportSoundPlaying()
	{
		return this.sounds[8].isPlaying;
	}

	public bool IsTakeoffSoundPlaying()
	{
		return this.sounds[10].isPlaying;
	}
}
