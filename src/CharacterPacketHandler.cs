/*
 * Applies item packets to the body item slots and holds two lazily created static instances plus
 * static flags. The three setters each write IsSyncing, then fire a different Clock connection
 * callback.
 */
using System;
using System.IO;
using UnityEngine;

public partial class CharacterPacketHandler : IFlagSink
{
	protected static CharacterPacketHandler FirstInstance;

	protected static CharacterPacketHandler SecondInstance;

	public ItemInfo messWait;

	public static bool IsAutoSync;

	public static bool IsDebugLogging;

	public static bool IsPending;

	public static bool IsFastMode;

	public static bool IsSyncing;

	private float retryDelay;

	private int retryCount;

	private int maxRetries;

	public static bool IsReady;

	public CharacterPacketHandler()
	{
	}

	/// <summary>
	/// Built on the first call, and kept separate from the second instance.
	/// </summary>
	public static CharacterPacketHandler GetFirstInstance()
	{
		if (CharacterPacketHandler.FirstInstance == null)
		{
			CharacterPacketHandler.FirstInstance = new CharacterPacketHandler();
		}
		return CharacterPacketHandler.FirstInstance;
	}

	public static CharacterPacketHandler GetSecondInstance()
	{
		if (CharacterPacketHandler.SecondInstance == null)
		{
			CharacterPacketHandler.SecondInstance = new CharacterPacketHandler();
		}
		return CharacterPacketHandler.SecondInstance;
	}

	public void SetBusy(bool value)
	{
		CharacterPacketHandler.IsSyncing = value;
		Clock.OnConnected();
	}

	public void SetEnabled(bool value)
	{
		CharacterPacketHandler.IsSyncing = value;
		Clock.OnConnectFailed();
	}

	public void SetVisible(bool value)
	{
		CharacterPacketHandler.IsSyncing = value;
		Clock.OnDisconnected();
	}

	public void ReadItems(ItemInfo message)
	{
		try
		{
			// An index past the end of arrItemBody throws into the outer catch before any slot
			// field changes.
			byte slotByte = message.GetPacket().ReadUnsignedByte();
			int slotIndex = slotByte;
			ItemSlot[] arrItemBody = WorldScene.gd.arrItemBody;
			ItemSlot slot = arrItemBody[slotIndex];
			slot.saleCoinLock = message.GetPacket().ReadInt();
			slot.sys = message.GetPacket().ReadByte();
			// Old options are dropped before the new ones are read.
			slot.options = new EffectList();
			try
			{
				// There is no exit condition, so option pairs are read until a read throws,
				// normally at the end of the packet. The inner catch logs it and keeps the options
				// already added.
				while (true)
				{
					slot.options.Add(new ItemOption(message.GetPacket().ReadUnsignedByte(), message.GetPacket().ReadUnsignedShort()));
				}
			}
			catch (Exception ex)
			{
				ErrorLog.LogError("RoomPlayer:IllegalArgumentException" + ex.ToString());
			}
		}
		catch (Exception ex2)
		{
			ErrorLog.LogError("RoomPlayer:IOException" + ex2.ToString());
		}
	}
}
