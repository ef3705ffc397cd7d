using System.Net.Sockets;

namespace UnityPluginForWindowsPhone
{
	/// <summary>
	/// The socket calls' event args. A call that finishes at once returns false and raises no
	/// Completed event; xong raises it, so the handler runs either way.
	/// </summary>
	public class SuKienSocket : SocketAsyncEventArgs
	{
		public void xong()
		{
			OnCompleted(this);
		}
	}
}
