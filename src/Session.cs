/*
 * Runs a TCP connection on a background thread and passes every received message to the main
 * thread. Run connects, publishes itself in Current, then reads frames of one command byte, a
 * four-byte big-endian payload length and the payload, wrapping each as an ItemInfo. Handler
 * callbacks are only queued under a lock, and they run when Update drains that queue. Send writes
 * the same frame layout.
 */
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;

public class Session
{
	public static Session Current;

	private IFlagSink handler;

	private NetworkStream stream;

	private Queue<Action> received = new Queue<Action>();

	public Session(IFlagSink handler)
	{
		this.handler = handler;
	}

	public void Connect(string host, int port)
	{
		new Thread(() => this.Run(host, port)) { IsBackground = true }.Start();
	}

	private void Run(string host, int port)
	{
		TcpClient client;
		try
		{
			client = new TcpClient(host, port);
		}
		catch (SocketException)
		{
			this.Queue(() => this.handler.SetEnabled(false));
			return;
		}
		this.stream = client.GetStream();
		Session.Current = this;
		this.Queue(() => this.handler.SetBusy(true));
		// Bytes 1 to 4 hold the payload length, so 07 00 00 00 03 is command 7 with a 3-byte
		// payload.
		byte[] head = new byte[5];
		while (this.Fill(head))
		{
			byte[] payload = new byte[BinaryPrimitives.ReadInt32BigEndian(head.AsSpan(1))];
			if (!this.Fill(payload))
			{
				break;
			}
			ItemInfo msg = new ItemInfo((sbyte)head[0], new NetworkPacket((sbyte[])(Array)payload));
			this.Queue(() => this.handler.OnItemChanged(msg));
		}
		client.Close();
		// Clears Current only while it still points at this session, leaving a newer session in
		// place.
		Interlocked.CompareExchange(ref Session.Current, null, this);
		this.Queue(() => this.handler.SetVisible(false));
	}

	private bool Fill(byte[] data)
	{
		try
		{
			// A read may return fewer bytes than asked, so this loops until the buffer is full; a
			// zero read means the peer closed.
			for (int n = 0, got; n < data.Length; n += got)
			{
				got = this.stream.Read(data, n, data.Length - n);
				if (got == 0)
				{
					return false;
				}
			}
			return true;
		}
		catch (IOException)
		{
			return false;
		}
	}

	private void Queue(Action action)
	{
		lock (this.received)
		{
			this.received.Enqueue(action);
		}
	}

	public void Update()
	{
		Action[] due;
		// The queue is copied and cleared under the lock, so callbacks run outside it; actions
		// queued meanwhile wait for the next Update.
		lock (this.received)
		{
			due = this.received.ToArray();
			this.received.Clear();
		}
		foreach (Action a in due)
		{
			a();
		}
	}

	public void Send(ItemInfo message)
	{
		byte[] payload = message.GetPacket().ToArray();
		byte[] frame = new byte[5 + payload.Length];
		frame[0] = (byte)message.command;
		BinaryPrimitives.WriteInt32BigEndian(frame.AsSpan(1), payload.Length);
		payload.CopyTo(frame, 5);
		lock (this)
		{
			this.stream.Write(frame, 0, frame.Length);
		}
	}
}
