/*
 * Parses table packets from the network into shared game state and, when the packet answers a
 * request, saves its raw bytes to storage. NetworkApi reads a version byte and a sub-function
 * byte, then fills option templates, the item table or a frame matrix. The last item-range case
 * also stores the version and, once all four server versions match the local ones, loads images
 * and notifies the network layer. ReceiveJaggedTable reads a byte-sized jagged table into
 * Transport, and ReadIntMatrix falls back to a fixed one-row table if reading fails.
 */
using System;
using System.Text;

public partial class CharacterPacketHandler : IFlagSink
{
	/// <summary>
	/// Static, so every handler shares it; ReceiveJaggedTable stores tables here keyed by function
	/// ID text.
	/// </summary>
	public static PacketSender2 Transport = new PacketSender2();

	private void NetworkApi(NetworkPacket dataIO, sbyte funcID, bool isResponse)
	{
		try
		{
			// Each isResponse branch calls Reset to rewind here, so the saved bytes start with the
			// version byte.
			dataIO.Mark(100000);
			WorldScene.ItemVersion = dataIO.ReadByte();
			// The funcID argument is ignored; the sub-function always comes from the packet.
			funcID = dataIO.ReadByte();
			switch (funcID)
			{
			case 0:
			{
				// The count is read unsigned, so up to 255 templates; each template's id is its
				// array index.
				WorldScene.GetInstance().iOptionTemplates = new OptionTemplate[dataIO.ReadUnsignedByte()];
				for (int l = 0; l < WorldScene.GetInstance().iOptionTemplates.Length; l++)
				{
					WorldScene.GetInstance().iOptionTemplates[l] = new OptionTemplate();
					WorldScene.GetInstance().iOptionTemplates[l].id = l;
					WorldScene.GetInstance().iOptionTemplates[l].name = dataIO.ReadString();
					WorldScene.GetInstance().iOptionTemplates[l].type = dataIO.ReadByte();
				}
				if (isResponse)
				{
					dataIO.Reset();
					sbyte[] value = new sbyte[dataIO.Available()];
					dataIO.ReadAvailable(ref value);
					StringUtil.SaveBytes(StringDecoder.DecodeWithExpiry(string.Empty, 60032), value);
				}
				break;
			}
			case 1:
			{
				// The full list clears the table first, while case 2 appends without clearing.
				ItemTable.instance.Clear();
				int count = dataIO.ReadShort();
				for (int m = 0; m < count; m++)
				{
					ItemTemplate newp2 = new ItemTemplate((short)m, dataIO.ReadByte(), dataIO.ReadByte(), dataIO.ReadString(), dataIO.ReadString(), dataIO.ReadByte(), dataIO.ReadInt(), dataIO.ReadShort(), dataIO.ReadShort(), dataIO.ReadBool());
					ItemTable.Add(newp2);
				}
				if (isResponse)
				{
					dataIO.Reset();
					sbyte[] value2 = new sbyte[dataIO.Available()];
					dataIO.ReadAvailable(ref value2);
					StringUtil.SaveBytes(StringDecoder.DecodeWithExpiry(string.Empty, 57861), value2);
				}
				break;
			}
			case 2:
			{
				int first = dataIO.ReadShort();
				int end = dataIO.ReadShort();
				// Ids run from first up to end minus one, e.g. first 10 and end 15 add ids 10
				// through 14.
				for (int n = first; n < end; n++)
				{
					ItemTemplate newp = new ItemTemplate((short)n, dataIO.ReadByte(), dataIO.ReadByte(), dataIO.ReadString(), dataIO.ReadString(), dataIO.ReadByte(), dataIO.ReadInt(), dataIO.ReadShort(), dataIO.ReadShort(), dataIO.ReadBool());
					ItemTable.Add(newp);
				}
				if (isResponse)
				{
					dataIO.Reset();
					sbyte[] value3 = new sbyte[dataIO.Available()];
					dataIO.ReadAvailable(ref value3);
					StringUtil.SaveBytes(StringDecoder.DecodeWithExpiry(string.Empty, 60868), value3);
					sbyte[] value4 = new sbyte[1] { WorldScene.ItemVersion };
					StringUtil.SaveBytes(StringDecoder.DecodeWithExpiry(string.Empty, 62792), value4);
					NetworkState.isItemDataPending = false;
					// Images load and the data-loaded notice fires only when all four version
					// pairs match.
					if (WorldScene.ServerResourceVersion == WorldScene.ResourceVersion && WorldScene.ServerNpcMobVersion == WorldScene.NpcMobVersion && WorldScene.ServerSkillVersion == WorldScene.SkillVersion && WorldScene.ServerItemVersion == WorldScene.ItemVersion)
					{
						WorldScene.GetInstance().LoadPartSets();
						WorldScene.GetInstance().LoadMenuImages();
						WorldScene.GetInstance().LoadBarImages();
						WorldScene.GetInstance().LoadSkyAndKeyImages();
						Network.GetInstance().NotifyDataLoaded();
					}
				}
				break;
			}
			case 100:
			{
				// ReadIntMatrix catches its own errors, so a bad matrix yields the fallback table,
				// not the log entry below.
				PlayerCharacter.MonkeyFrames = ReadIntMatrix(dataIO);
				if (!isResponse)
				{
					break;
				}
				dataIO.Reset();
				sbyte[] array = new sbyte[dataIO.Available()];
				dataIO.ReadAvailable(ref array);
				StringUtil.SaveBytes(StringDecoder.DecodeWithExpiry(string.Empty, 63082), array);
				break;
			}
			}
		}
		catch (Exception ex)
		{
			ErrorLog.LogError(ex.ToString());
		}
	}

	private void ReceiveJaggedTable(ItemInfo data, int funcID)
	{
		try
		{
			// A negative row count or length makes array creation throw; the catch logs it and
			// nothing is stored.
			int rows = data.GetPacket().ReadByte();
			int[][] table = new int[rows][];
			for (int i = 0; i < rows; i++)
			{
				int length = data.GetPacket().ReadByte();
				table[i] = new int[length];
				for (int j = 0; j < length; j++)
				{
					table[i][j] = data.GetPacket().ReadByte();
				}
			}
			// The key is the decimal form of funcID, e.g. 7 becomes "7".
			Transport.Put(new StringBuilder().Append(funcID).Append(string.Empty).ToString(), table);
		}
		catch (Exception ex)
		{
			ErrorLog.LogError(ex.ToString());
		}
	}

	private int[][] ReadIntMatrix(NetworkPacket dataIO)
	{
		int[][] table = new int[1][]
		{
			new int[2] { 542, 543 }
		};
		try
		{
			int rows = dataIO.ReadShort();
			int[][] read = new int[rows][];
			for (int i = 0; i < read.Length; i++)
			{
				int length = dataIO.ReadByte();
				read[i] = new int[length];
				for (int j = 0; j < length; j++)
				{
					read[i][j] = dataIO.ReadShort();
				}
			}
			// Assigned only after every row reads, so any failure part way leaves the fallback.
			table = read;
		}
		catch (Exception)
		{
		}
		return table;
	}
}
