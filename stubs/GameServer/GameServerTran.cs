// The match part of the server stand-in: a player's out-home notice (cmd 10) is answered with 10,
// and DoiThu sends an account the other player's going (11) or coming back (12).
using UnityPluginForWindowsPhone;

public partial class GameServer
{
	partial void DangKyTran()
	{
		// the client sends its flag as text ("True"); the answer carries it as a bool
		xuly[10] = (k, m) =>
		{
			bool og;
			bool.TryParse(myIO.readString(m), out og);
			Gui(k, Tin(10, og));
		};
	}

	/// <summary>
	/// Tells the account nick that the other player went (back false: cmd 11) or came back
	/// (back true: cmd 12).
	/// </summary>
	public void DoiThu(string nick, bool back)
	{
		lock (khoa)
		{
			TaiKhoan t = taikhoan.Find(a => a.nick == nick);
			if (t != null)
			{
				Gui(t, Tin(back ? 12 : 11, true));
			}
		}
	}
}
