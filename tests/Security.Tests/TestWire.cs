using System;
using System.Buffers.Binary;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// What the tests share: messages built with the program's own writer, handed to the handler as the session hands
// them, and a loopback peer that the program's session connects to, to see the requests the program sends.
public static class TestWire
{
	// Creates what Main.Open creates before it connects (the canvas manager and its screens and panels).
	public static void Start()
	{
		new UiManager();
	}

	public static ItemInfo Msg(sbyte command, Action<NetworkPacket> write = null)
	{
		ItemInfo msg = new ItemInfo(command);
		write?.Invoke(msg.GetPacket());
		return msg;
	}

	public static void Hand(ItemInfo msg)
	{
		CharacterPacketHandler.GetFirstInstance().OnItemChanged(msg);
	}

	public static void Hand(sbyte command, Action<NetworkPacket> write = null)
	{
		Hand(Msg(command, write));
	}
}

public sealed class Peer : IDisposable
{
	private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);

	private readonly Socket socket;

	public readonly Session Session;

	public Peer()
	{
		this.listener.Start();
		this.Session = new Session(CharacterPacketHandler.GetFirstInstance());
		this.Session.Connect("localhost", ((IPEndPoint)this.listener.LocalEndpoint).Port);
		this.socket = this.listener.AcceptSocket();
		this.socket.ReceiveTimeout = 5000;
		SpinWait.SpinUntil(() => Session.Current == this.Session, 5000);
	}

	// The next request the program sent: its command and its payload.
	public (sbyte command, NetworkPacket body) Next()
	{
		byte[] head = this.Read(5);
		byte[] body = this.Read(BinaryPrimitives.ReadInt32BigEndian(head.AsSpan(1)));
		return ((sbyte)head[0], new NetworkPacket((sbyte[])(Array)body));
	}

	// True when the program sent nothing within the time given.
	public bool Quiet(int ms = 300)
	{
		return !this.socket.Poll(ms * 1000, SelectMode.SelectRead);
	}

	public void Send(ItemInfo msg)
	{
		byte[] payload = msg.GetPacket().ToArray();
		byte[] frame = new byte[5 + payload.Length];
		frame[0] = (byte)msg.command;
		BinaryPrimitives.WriteInt32BigEndian(frame.AsSpan(1), payload.Length);
		payload.CopyTo(frame, 5);
		this.socket.Send(frame);
	}

	private byte[] Read(int n)
	{
		byte[] data = new byte[n];
		for (int got = 0; got < n; )
		{
			int r = this.socket.Receive(data, got, n - got, SocketFlags.None);
			if (r == 0)
			{
				throw new Exception("connection closed");
			}
			got += r;
		}
		return data;
	}

	public void Dispose()
	{
		this.socket.Close();
		this.listener.Stop();
		SpinWait.SpinUntil(() => Session.Current != this.Session, 5000);
	}
}
