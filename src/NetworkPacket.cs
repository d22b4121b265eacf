/*
 * A growable big-endian byte buffer used both to build outgoing messages and to read incoming
 * ones. Writes append at len and enlarge the array when needed. Reads advance pos and throw
 * EndOfStreamException when fewer bytes remain than were asked for. Strings are a 2-byte length
 * followed by UTF-8 bytes, and Mark and Reset save and restore the read position.
 */
using System;
using System.Buffers.Binary;
using System.IO;
using System.Text;

public class NetworkPacket
{
	private byte[] buf;

	private int len;

	private int pos;

	private int mark;

	public NetworkPacket()
	{
		this.buf = new byte[16];
	}

	public NetworkPacket(sbyte[] data)
	{
		// The sbyte array is reinterpreted as bytes without copying, so later changes to data show
		// through.
		this.buf = (byte[])(Array)data;
		this.len = data.Length;
	}

	private int Take(int n)
	{
		// The check comes before pos moves, so a failed read leaves the position unchanged.
		if (this.len - this.pos < n)
		{
			throw new EndOfStreamException();
		}
		this.pos += n;
		return this.pos - n;
	}

	private Span<byte> Put(int n)
	{
		if (this.len + n > this.buf.Length)
		{
			// Growth example: 16 bytes used and 4 more written gives max(32, 20) = 32.
			Array.Resize(ref this.buf, Math.Max(this.buf.Length * 2, this.len + n));
		}
		this.len += n;
		return this.buf.AsSpan(this.len - n, n);
	}

	public sbyte ReadByte()
	{
		return (sbyte)this.buf[this.Take(1)];
	}

	public byte ReadUnsignedByte()
	{
		return this.buf[this.Take(1)];
	}

	public short ReadShort()
	{
		return BinaryPrimitives.ReadInt16BigEndian(this.buf.AsSpan(this.Take(2)));
	}

	public int ReadUnsignedShort()
	{
		return BinaryPrimitives.ReadUInt16BigEndian(this.buf.AsSpan(this.Take(2)));
	}

	public int ReadInt()
	{
		return BinaryPrimitives.ReadInt32BigEndian(this.buf.AsSpan(this.Take(4)));
	}

	public long ReadLong()
	{
		return BinaryPrimitives.ReadInt64BigEndian(this.buf.AsSpan(this.Take(8)));
	}

	public bool ReadBool()
	{
		return this.buf[this.Take(1)] != 0;
	}

	public string ReadString()
	{
		// The length is read unsigned, so a string can be up to 65535 bytes.
		int n = this.ReadUnsignedShort();
		return Encoding.UTF8.GetString(this.buf, this.Take(n), n);
	}

	public int Available()
	{
		return this.len - this.pos;
	}

	public void ReadBytes(ref sbyte[] data)
	{
		this.ReadBytes(ref data, 0, data.Length);
	}

	public void ReadAvailable(ref sbyte[] data)
	{
		// Copies as many bytes as both fit and remain, leaving the rest of data untouched.
		this.ReadBytes(ref data, 0, Math.Min(data.Length, this.Available()));
	}

	public void ReadBytes(ref sbyte[] data, int offset, int count)
	{
		Buffer.BlockCopy(this.buf, this.Take(count), data, offset, count);
	}

	public void Mark(int readLimit)
	{
		this.mark = this.pos;
	}

	public void Reset()
	{
		this.pos = this.mark;
	}

	public void WriteByte(sbyte v)
	{
		this.Put(1)[0] = (byte)v;
	}

	public void WriteShort(short v)
	{
		BinaryPrimitives.WriteInt16BigEndian(this.Put(2), v);
	}

	public void WriteInt(int v)
	{
		BinaryPrimitives.WriteInt32BigEndian(this.Put(4), v);
	}

	public void WriteString(string v)
	{
		byte[] bytes = Encoding.UTF8.GetBytes(v);
		this.WriteShort((short)bytes.Length);
		bytes.CopyTo(this.Put(bytes.Length));
	}

	public byte[] ToArray()
	{
		// Only the first len bytes are copied out, not the spare capacity.
		return this.buf.AsSpan(0, this.len).ToArray();
	}
}
