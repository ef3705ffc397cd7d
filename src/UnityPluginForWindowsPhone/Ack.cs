using System;

namespace UnityPluginForWindowsPhone
{
	/// <summary>
	/// A UDP message waiting for the server's ack: time of the last send, timemain of the first.
	/// </summary>
	public class Ack
	{
		public int ID;
		public Message message;
		public DateTime time;
		public DateTime timemain;

		public Ack(Message message, DateTime time, int id)
		{
			this.message = message;
			this.time = time;
			timemain = time;
			ID = id;
		}
	}

	public interface ackListener
	{
		void doneack(int id);
	}
}
