using System;

namespace UnityPluginForWindowsPhone
{
	/// <summary>
	/// A growing byte buffer: writes go to the end, reads go in order from the start.
	/// </summary>
	public class BufferData
	{
		private byte[] data;
		private int length;
		private int pos;

		public BufferData()
		{
			data = new byte[32];
		}

		public BufferData(byte[] abyte)
		{
			data = abyte;
			length = abyte.Length;
		}

		public void ensureAvail(int i)
		{
			if (length + i > data.Length)
			{
				Array.Resize(ref data, Math.Max(data.Length * 2, length + i));
			}
		}

		public void writeByte(byte b)
		{
			ensureAvail(1);
			data[length++] = b;
		}

		public void writeBytes(byte[] abyte, int offset, int count)
		{
			ensureAvail(count);
			Buffer.BlockCopy(abyte, offset, data, length, count);
			length += count;
		}

		public byte readByte()
		{
			if (pos >= length)
			{
				throw new System.IO.EndOfStreamException();
			}
			return data[pos++];
		}

		public byte[] readBytes(int count)
		{
			if (count < 0 || pos + count > length)
			{
				throw new System.IO.EndOfStreamException();
			}
			byte[] abyte = new byte[count];
			Buffer.BlockCopy(data, pos, abyte, 0, count);
			pos += count;
			return abyte;
		}

		/// <summary>
		/// The bytes written so far, as a new array.
		/// </summary>
		public byte[] getData()
		{
			byte[] abyte = new byte[length];
			Buffer.BlockCopy(data, 0, abyte, 0, length);
			return abyte;
		}
	}
}
