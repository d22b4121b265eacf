using System;
using System.Text;

public partial class CharacterPacketHandler : IFlagSink
{
	public static PacketSender2 Transport = new PacketSender2();

	private void NetworkApi(NetworkPacket dataIO, sbyte funcID, bool isResponse)
	{
		try
		{
			dataIO.d(100000);
			WorldScene.hb = dataIO.c();
			funcID = dataIO.c();
			switch (funcID)
			{
			case 0:
			{
				WorldScene.ac().iOptionTemplates = new OptionTemplate[dataIO.f()];
				for (int l = 0; l < WorldScene.ac().iOptionTemplates.Length; l++)
				{
					WorldScene.ac().iOptionTemplates[l] = new OptionTemplate();
					WorldScene.ac().iOptionTemplates[l].id = l;
					WorldScene.ac().iOptionTemplates[l].name = dataIO.o();
					WorldScene.ac().iOptionTemplates[l].type = dataIO.c();
				}
				if (isResponse)
				{
					dataIO.e();
					sbyte[] value = new sbyte[dataIO.s()];
					dataIO.r(ref value);
					StringUtil.a(StringDecoder.DecodeWithExpiry(string.Empty, 60032), value);
				}
				break;
			}
			case 1:
			{
				ItemTable.aky.b();
				int count = dataIO.g();
				for (int m = 0; m < count; m++)
				{
					ItemTemplate newp2 = new ItemTemplate((short)m, dataIO.c(), dataIO.c(), dataIO.o(), dataIO.o(), dataIO.c(), dataIO.i(), dataIO.g(), dataIO.g(), dataIO.l());
					ItemTable.a(newp2);
				}
				if (isResponse)
				{
					dataIO.e();
					sbyte[] value2 = new sbyte[dataIO.s()];
					dataIO.r(ref value2);
					StringUtil.a(StringDecoder.DecodeWithExpiry(string.Empty, 57861), value2);
				}
				break;
			}
			case 2:
			{
				int first = dataIO.g();
				int end = dataIO.g();
				for (int n = first; n < end; n++)
				{
					ItemTemplate newp = new ItemTemplate((short)n, dataIO.c(), dataIO.c(), dataIO.o(), dataIO.o(), dataIO.c(), dataIO.i(), dataIO.g(), dataIO.g(), dataIO.l());
					ItemTable.a(newp);
				}
				if (isResponse)
				{
					dataIO.e();
					sbyte[] value3 = new sbyte[dataIO.s()];
					dataIO.r(ref value3);
					StringUtil.a(StringDecoder.DecodeWithExpiry(string.Empty, 60868), value3);
					sbyte[] value4 = new sbyte[1] { WorldScene.hb };
					StringUtil.a(StringDecoder.DecodeWithExpiry(string.Empty, 62792), value4);
					NetworkState.pi = false;
					if (WorldScene.hc == WorldScene.gy && WorldScene.hd == WorldScene.bba && WorldScene.he == WorldScene.bbb && WorldScene.hf == WorldScene.hb)
					{
						WorldScene.ac().aa();
						WorldScene.ac().y();
						WorldScene.ac().z();
						WorldScene.ac().ab();
						Network.a().ci();
					}
				}
				break;
			}
			case 100:
			{
				PlayerCharacter.MonkeyFrames = ReadIntMatrix(dataIO);
				if (!isResponse)
				{
					break;
				}
				dataIO.e();
				sbyte[] array = new sbyte[dataIO.s()];
				dataIO.r(ref array);
				StringUtil.a(StringDecoder.DecodeWithExpiry(string.Empty, 63082), array);
				break;
			}
			}
		}
		catch (Exception ex)
		{
			ErrorLog.c(ex.ToString());
		}
	}

	private void ReceiveJaggedTable(ItemInfo data, int funcID)
	{
		try
		{
			int rows = data.b().c();
			int[][] table = new int[rows][];
			for (int i = 0; i < rows; i++)
			{
				int length = data.b().c();
				table[i] = new int[length];
				for (int j = 0; j < length; j++)
				{
					table[i][j] = data.b().c();
				}
			}
			Transport.e(new StringBuilder().Append(funcID).Append(string.Empty).ToString(), table);
		}
		catch (Exception ex)
		{
			ErrorLog.c(ex.ToString());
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
			int rows = dataIO.g();
			int[][] read = new int[rows][];
			for (int i = 0; i < read.Length; i++)
			{
				int length = dataIO.c();
				read[i] = new int[length];
				for (int j = 0; j < length; j++)
				{
					read[i][j] = dataIO.g();
				}
			}
			table = read;
		}
		catch (Exception)
		{
		}
		return table;
	}
}
