using System;
using UnityEngine;

public class Clock
{
	private static readonly PacketSender2 sprites = new PacketSender2();

	private static bool unload;

	public static long m()
	{
		return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
	}

	// Asks for the unused images and memory to be freed at the next frame step.
	public static void u()
	{
		Clock.unload = true;
	}

	public static void i()
	{
		if (Clock.unload)
		{
			Clock.unload = false;
			Resources.UnloadUnusedAssets();
			GC.Collect();
		}
	}

	public static void aa(Canvas a)
	{
		for (int i = 0; i < WorldScene.DamageTexts.c(); i++)
		{
			((WorldScene.DamageText)WorldScene.DamageTexts.Get(i)).ff(a);
		}
	}

	public static ByteBlock ad(string name)
	{
		return UiManager.bl(name);
	}

	// A sheet of square frames one above the other, loaded once by name.
	public static AnimationSprite abn(string name)
	{
		AnimationSprite sprite = (AnimationSprite)Clock.sprites.Get(name);
		if (sprite == null)
		{
			ByteBlock img = Clock.ad(name);
			int size = Math.Max(1, Canvas.ap(img));
			sprite = new AnimationSprite(img, Math.Max(1, Canvas.aq(img) / size), size);
			Clock.sprites.Put(name, sprite);
		}
		return sprite;
	}

	// Connected: the wait for the server ends.
	public static void w()
	{
		UiManager.aw();
	}

	// The connection could not be made.
	public static void x()
	{
		Clock.y();
	}

	// The connection is lost: back to the login screen.
	public static void y()
	{
		UiManager.aw();
		UiManager.boa = new NetworkState();
		UiManager.boa.fa();
	}
}
