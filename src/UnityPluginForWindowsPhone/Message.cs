namespace UnityPluginForWindowsPhone
{
	/// <summary>
	/// One command and its payload. ID is the UDP ack id (-2 TCP, -1 no ack, >= 0 to be acked),
	/// dodaidata the payload length on the wire, quicklz 1 when the payload was compressed,
	/// loi set by ShareNetWork.getMessage on a frame that cannot be read.
	/// </summary>
	public class Message
	{
		private byte cmd;
		private BufferData buffer;
		public int ID = -1;
		public int dodaidata;
		public bool isudp;
		public byte quicklz;
		public bool loi;

		public Message(int cmd)
		{
			this.cmd = (byte) cmd;
			buffer = new BufferData();
		}

		public Message(int cmd, byte[] data, int id, int length)
		{
			this.cmd = (byte) cmd;
			buffer = new BufferData(data);
			ID = id;
			dodaidata = length;
		}

		public BufferData getBuffer()
		{
			return buffer;
		}

		public byte getCmd()
		{
			return cmd;
		}

		public void setIDAck(int id)
		{
			ID = id;
		}

		public byte[] getIDAack()
		{
			return myIO.int2Bytes(ID);
		}
	}
}
