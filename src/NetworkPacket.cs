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
		this.buf = (byte[])(Array)data;
		this.len = data.Length;
	}

	private int Take(int n)
	{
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
			Array.Resize(ref this.buf, Math.Max(this.buf.Length * 2, this.len + n));
		}
		this.len += n;
		return this.buf.AsSpan(this.len - n, n);
	}

	public sbyte a()
	{
		return this.c();
	}

	public sbyte c()
	{
		return (sbyte)this.buf[this.Take(1)];
	}

	public byte f()
	{
		return this.buf[this.Take(1)];
	}

	public short g()
	{
		return BinaryPrimitives.ReadInt16BigEndian(this.buf.AsSpan(this.Take(2)));
	}

	public int h()
	{
		return BinaryPrimitives.ReadUInt16BigEndian(this.buf.AsSpan(this.Take(2)));
	}

	public int i()
	{
		return BinaryPrimitives.ReadInt32BigEndian(this.buf.AsSpan(this.Take(4)));
	}

	public long j()
	{
		return BinaryPrimitives.ReadInt64BigEndian(this.buf.AsSpan(this.Take(8)));
	}

	public bool k()
	{
		return this.buf[this.Take(1)] != 0;
	}

	public bool l()
	{
		return this.k();
	}

	public string o()
	{
		int n = this.h();
		return Encoding.UTF8.GetString(this.buf, this.Take(n), n);
	}

	public int s()
	{
		return this.len - this.pos;
	}

	public void q(ref sbyte[] data)
	{
		this.x(ref data, 0, data.Length);
	}

	public void r(ref sbyte[] data)
	{
		this.x(ref data, 0, Math.Min(data.Length, this.s()));
	}

	public void x(ref sbyte[] data, int offset, int count)
	{
		Buffer.BlockCopy(this.buf, this.Take(count), data, offset, count);
	}

	public void d(int readLimit)
	{
		this.mark = this.pos;
	}

	public void e()
	{
		this.pos = this.mark;
	}

	public void c(sbyte v)
	{
		this.Put(1)[0] = (byte)v;
	}

	public void g(short v)
	{
		BinaryPrimitives.WriteInt16BigEndian(this.Put(2), v);
	}

	public void i(int v)
	{
		BinaryPrimitives.WriteInt32BigEndian(this.Put(4), v);
	}

	public void o(string v)
	{
		byte[] bytes = Encoding.UTF8.GetBytes(v);
		this.g((short)bytes.Length);
		bytes.CopyTo(this.Put(bytes.Length));
	}

	public byte[] ToArray()
	{
		return this.buf.AsSpan(0, this.len).ToArray();
	}
}
