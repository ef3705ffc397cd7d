/*
 * Writes primitive values into a Message's buffer and reads them back in big-endian byte order, so
 * reader and writer must handle fields in the same order. Strings go as a 16-bit length followed
 * by one 16-bit UTF-16 code unit per char; arrays go as a 16-bit count followed by their elements.
 * Writers reserve room with ensureAvail first, and int2Bytes and bytes2Int convert without a
 * Message, giving Session its frame length field.
 */
using System;

namespace UnityPluginForWindowsPhone
{
	public class myIO
	{
		public myIO()
		{
		}

		public static byte readByte(Message message)
		{
			return message.getBuffer().readByte();
		}

		/// <summary>
		/// Builds a big-endian 16-bit value; example: bytes 01 02 give 258, and FF FE give -2,
		/// because the result is a signed short.
		/// </summary>
		public static short readShort(Message message)
		{
			short c = 0;
			for (int i = 0; i < 2; i++)
			{
				c = (short) (c << 8);
				c = (short) (c | (short) (0xFF & message.getBuffer().readByte()));
			}

			return c;
		}

		/// <summary>
		/// Reads a length prefix written by write(); a negative length, or one larger than the
		/// whole buffer, throws EndOfStreamException, so usable lengths run from 0 to 32767.
		/// </summary>
		public static byte[] readBytes(Message message)
		{
			int i = readShort(message);
			if (i < 0 || i > message.getBuffer().getData().Length)
			{
				throw new System.IO.EndOfStreamException("Invalid byte array length: " + i);
			}
			return message.getBuffer().readBytes(i);
		}

		public static long readLong(Message message)
		{
			long l = 0;
			for (int i = 0; i < 8; i++)
			{
				l = l << 8;
				l = l | (long)(0xFF & message.getBuffer().readByte());
			}
			return l;
		}

		/// <summary>
		/// Reads eight big-endian bytes as readLong does and reinterprets the bits as a double,
		/// matching writeDouble.
		/// </summary>
		public static double readDouble(Message message)
		{
            long l = 0;
			for (int i = 0; i < 8; i++)
			{
				l = l << 8;
                l = l | (long)(0xFF & message.getBuffer().readByte());
			}
            return BitConverter.Int64BitsToDouble(l);
		}

		public static int readInt(Message message)
		{
			int l = 0;
			for (int i = 0; i < 4; i++)
			{
				l = l << 8;
				l = l | (0xFF & message.getBuffer().readByte());
			}

			return l;
		}
		
		public static bool readBoolean(Message message)
		{
			byte b = message.getBuffer().readByte();

			return (b == 1);
		}

		public static char readChar(Message message)
		{
			short chr = readShort(message);

			return (char)chr;
		}
		/// <summary>
		/// The length counts UTF-16 code units, not bytes; a negative length makes the
		/// StringBuilder constructor throw ArgumentOutOfRangeException.
		/// </summary>
		public static string readString(Message message)
		{
			int length = readShort(message);

			System.Text.StringBuilder builder = new System.Text.StringBuilder(length);
			for (int i = 0; i < length; i++)
			{
				builder.Append(readChar(message));
			}

			return builder.ToString();
		}

		/// <summary>
		/// A negative count makes the array allocation throw OverflowException.
		/// </summary>
		public static string[] readArrayString(Message message)
		{
			short count = readShort(message);

			int la = count;
			
			string[] s = new string[la];

			for (int i = 0; i < la; i ++)
			{
				s[i] = readString(message);
			}

			return s;
		}

		public static int[] readArrayInt(Message message)
		{
			short count = readShort(message);

			int la = count;
			
			int[] s = new int[la];

			for (int i = 0; i < la; i ++)
			{
				s[i] = readInt(message);
			}

			return s;
		}

		/// <summary>
		/// Returns int values from 0 to 255, one per byte, matching writeArrayByte.
		/// </summary>
		public static int[] readArrayByte(Message message)
		{
			short count = readShort(message);

			int la = count;
			
			int[] s = new int[la];

			for (int i = 0; i < la; i++)
			{
				s[i] = readByte(message);
			}

			return s;
		}

		public static void writeArrayInt(int[] values, Message message)
		{
			writeShort((short) values.Length, message);
			for (int j = 0; j < values.Length; j++)
			{
				writeInt(values[j], message);
			}
		}

		public static void writeArrayByte(int[] values, Message message)
		{
			writeShort((short) values.Length, message);
			for (int j = 0; j < values.Length; j++)
			{
				writeByte(values[j], message);
			}
		}

		/// <summary>
		/// Writes a 16-bit count followed by the raw bytes, the layout readBytes expects.
		/// </summary>
		public static void write(byte[] bytes, int offset, int count, Message message)
		{
			BufferData bufferdata = message.getBuffer();
			bufferdata.ensureAvail(count + 2);
			writeShort(count, message);
			message.getBuffer().writeBytes(bytes, offset, count);
		}

		public static void writeByte(int i, Message message)
		{
			BufferData bufferdata = message.getBuffer();
			bufferdata.ensureAvail(1);
			message.getBuffer().writeByte((byte) i);
		}

		public static void writeBoolean(bool flag, Message message)
		{
			BufferData bufferdata = message.getBuffer();
			bufferdata.ensureAvail(1);
			if (flag)
			{
				message.getBuffer().writeByte((byte) 1);
			}
			else
			{
				message.getBuffer().writeByte((byte) 0);
			}
		}

		/// <summary>
		/// Most significant byte first; example: 258 is written as 00 00 01 02.
		/// </summary>
		public static void writeInt(int i, Message message)
		{
			BufferData bufferdata = message.getBuffer();
			bufferdata.ensureAvail(4);

			for (int j = 3; j >= 0; j--)
			{
				message.getBuffer().writeByte((byte) (i >> (j * 8)));
			}
		}

		public static void writeShort(short value, Message message)
		{
			BufferData bufferdata = message.getBuffer();
			bufferdata.ensureAvail(2);
			for (int i = 1; i >= 0; i--)
			{
				message.getBuffer().writeByte((byte) (value >> (i * 8)));
			}
		}

		public static void writeShort(int i, Message message)
		{
			writeShort((short) i, message);
		}

		public static void writeLong(long l, Message message)
		{
			BufferData bufferdata = message.getBuffer();
			bufferdata.ensureAvail(8);
			for (int i = 7; i >= 0; i--)
			{
				message.getBuffer().writeByte((byte) (int) (l >> (i * 8)));
			}
		}

		public static void writeDouble(double d, Message message)
		{
			writeLong(BitConverter.DoubleToInt64Bits(d), message);
		}

		public static void writeChar(char c, Message message)
		{
			writeShort((short)c, message);
		}

		/// <summary>
		/// A null string is written as an empty one, with a zero length prefix. Example: "Hi"
		/// becomes 00 02 00 48 00 69.
		/// </summary>
		public static void writeString(string s, Message message)
		{
			if (s == null)
			{
				s = string.Empty;
			}
			BufferData bufferdata = message.getBuffer();
			int i = s.Length;
			bufferdata.ensureAvail(4 + 2 * i);
			writeShort((short) i, message);
			for (int j = 0; j < i; j++)
			{
				short c = (short) s[j];
				writeShort(c, message);
			}
		}

		public static void writeArrayString(string[] a, Message message)
		{
			writeShort((short) a.Length, message);

			for (int i = 0; i < a.Length; i++)
			{
				writeString(a[i], message);
			}
		}

		/// <summary>
		/// Big-endian, like writeInt; example: 300 gives 00 00 01 2C. Session uses it for the frame
		/// length field.
		/// </summary>
		public static byte[] int2Bytes(int i)
		{
			byte[] bytes = new byte[4];
			for (int j = 3; j >= 0; j--)
			{
				bytes[j] = (byte) i;
				i >>= 8;
			}

			return bytes;
		}

		/// <summary>
		/// Inverse of int2Bytes; it reads the first four bytes, so the array must hold at least
		/// four.
		/// </summary>
		public static int bytes2Int(byte[] bytes)
		{
			int i = 0;
			for (int j = 0; j < 4; j++)
			{
				i <<= 8;
				i |= 0xFF & bytes[j];
			}
			return i;
		}
	}
}
