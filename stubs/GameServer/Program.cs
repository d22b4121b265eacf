// Stand-in for the game's server: listens on 127.0.0.1 at the port given as its argument. When a client connects it
// sends the messages of messages.txt (beside the program), then each line typed on its standard input, and prints
// every message the client sends: its command and its payload's bytes.
// A message is one line: the command, then its fields in order, each a type letter, a colon and the value:
//   b:N  byte (-128..255)   h:N  16-bit int   i:N  32-bit int   l:N  64-bit int   z:N  boolean (0 or 1)
//   s:text  string (a 2-byte length and UTF-8; '_' stands for a space)
// Blank lines and lines starting with '#' are skipped. A frame is the command (one byte), the payload's length
// (4 bytes) and the payload; every number is big-endian.
using System;
using System.Buffers.Binary;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public static class Program
{
	private static NetworkStream client;

	public static void Main(string[] args)
	{
		TcpListener listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
		listener.Start();
		Console.WriteLine("listening on 127.0.0.1:" + args[0]);
		new Thread(Typed) { IsBackground = true }.Start();
		while (true)
		{
			using (TcpClient accepted = listener.AcceptTcpClient())
			{
				Console.WriteLine("client connected");
				client = accepted.GetStream();
				foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "messages.txt")))
				{
					Send(line);
				}
				Receive();
				client = null;
				Console.WriteLine("client gone");
			}
		}
	}

	private static void Typed()
	{
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			try
			{
				Send(line);
			}
			catch (Exception e) when (e is FormatException || e is OverflowException || e is IOException)
			{
				Console.WriteLine("not sent: " + e.Message);
			}
		}
	}

	private static void Send(string line)
	{
		line = line.Trim();
		if (line.Length == 0 || line.StartsWith("#"))
		{
			return;
		}
		string[] parts = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		MemoryStream payload = new MemoryStream();
		for (int n = 1; n < parts.Length; n++)
		{
			string value = parts[n].Substring(2);
			byte[] field = new byte[8];
			switch (parts[n].Substring(0, 2))
			{
			case "b:":
			case "z:":
				payload.WriteByte((byte)short.Parse(value));
				break;
			case "h:":
				BinaryPrimitives.WriteInt16BigEndian(field, (short)int.Parse(value));
				payload.Write(field, 0, 2);
				break;
			case "i:":
				BinaryPrimitives.WriteInt32BigEndian(field, int.Parse(value));
				payload.Write(field, 0, 4);
				break;
			case "l:":
				BinaryPrimitives.WriteInt64BigEndian(field, long.Parse(value));
				payload.Write(field, 0, 8);
				break;
			case "s:":
				byte[] text = Encoding.UTF8.GetBytes(value.Replace('_', ' '));
				BinaryPrimitives.WriteInt16BigEndian(field, (short)text.Length);
				payload.Write(field, 0, 2);
				payload.Write(text, 0, text.Length);
				break;
			default:
				throw new FormatException("unknown field " + parts[n]);
			}
		}
		byte[] frame = new byte[5 + payload.Length];
		frame[0] = (byte)sbyte.Parse(parts[0]);
		BinaryPrimitives.WriteInt32BigEndian(frame.AsSpan(1), (int)payload.Length);
		payload.ToArray().CopyTo(frame, 5);
		NetworkStream to = client;
		if (to == null)
		{
			Console.WriteLine("not sent: no client");
			return;
		}
		lock (to)
		{
			to.Write(frame, 0, frame.Length);
		}
	}

	private static void Receive()
	{
		byte[] head = new byte[5];
		while (Fill(head))
		{
			byte[] payload = new byte[BinaryPrimitives.ReadInt32BigEndian(head.AsSpan(1))];
			if (!Fill(payload))
			{
				return;
			}
			StringBuilder line = new StringBuilder("client: ").Append((sbyte)head[0]).Append(':');
			foreach (byte b in payload)
			{
				line.Append(' ').Append((sbyte)b);
			}
			Console.WriteLine(line);
		}
	}

	private static bool Fill(byte[] data)
	{
		try
		{
			for (int n = 0, got; n < data.Length; n += got)
			{
				got = client.Read(data, n, data.Length - n);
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
}
