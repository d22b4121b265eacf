using System;
using UnityEngine;

public class Clock
{
	private static readonly PacketSender2 sprites = new PacketSender2();

	private static bool unload;

	public static long CurrentTimeMillis()
	{
		return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
	}

	// Asks for the unused images and memory to be freed at the next frame step.
	public static void RequestUnload()
	{
		Clock.unload = true;
	}

	public static void UnloadIfRequested()
	{
		if (Clock.unload)
		{
			Clock.unload = false;
			Resources.UnloadUnusedAssets();
			GC.Collect();
		}
	}

	public static void PaintDamageTexts(Canvas canvas)
	{
		for (int i = 0; i < WorldScene.DamageTexts.c(); i++)
		{
			((WorldScene.DamageText)WorldScene.DamageTexts.Get(i)).Draw(canvas);
		}
	}

	public static ByteBlock LoadImage(string name)
	{
		return UiManager.bl(name);
	}

	// A sheet of square frames one above the other, loaded once by name.
	public static AnimationSprite GetAnimationSprite(string name)
	{
		AnimationSprite sprite = (AnimationSprite)Clock.sprites.Get(name);
		if (sprite == null)
		{
			ByteBlock img = Clock.LoadImage(name);
			int size = Math.Max(1, Canvas.GetImageWidth(img));
			sprite = new AnimationSprite(img, Math.Max(1, Canvas.GetImageHeight(img) / size), size);
			Clock.sprites.Put(name, sprite);
		}
		return sprite;
	}

	// Connected: the wait for the server ends.
	public static void OnConnected()
	{
		UiManager.CloseDialog();
	}

	// The connection could not be made.
	public static void OnConnectFailed()
	{
		Clock.OnDisconnected();
	}

	// The connection is lost: back to the login screen.
	public static void OnDisconnected()
	{
		UiManager.CloseDialog();
		UiManager.loginScene = new NetworkState();
		UiManager.loginScene.Activate();
	}
}
