using System.Net.Sockets;

namespace UnityPluginForWindowsPhone
{
	/// <summary>
	/// The socket calls' event args. A call that finishes at once returns false and raises no
	/// Completed event; xong raises it on the thread pool, so the handler runs either way and a
	/// receive loop never nests.
	/// </summary>
	public class SuKienSocket : SocketAsyncEventArgs
	{
		public void xong()
		{
			System.Threading.ThreadPool.QueueUserWorkItem(o => OnCompleted(this));
		}
	}
}
