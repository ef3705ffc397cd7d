/*
 * Pairs a Message with an id, and wraps raw received bytes.
 */
namespace UnityPluginForWindowsPhone
{
	public class MessageObj
	{
		public int id;
		public Message message;
		
		public MessageObj(Message m, int i)
		{
			id = i;
			message = m;
		}
	}

	public class Dulieutho
	{
		public byte[] dulieu;
		public Dulieutho(byte[] dulieu){
			this.dulieu = dulieu;
		}
	}
}
