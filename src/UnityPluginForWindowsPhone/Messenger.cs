using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityPluginForWindowsPhone
{
	/// <summary>
	/// Reads each server message by its command and hands it to the listener the screens set.
	/// The server's messages, payload fields in order (as myIO writes them):
	///
	/// | cmd | fields                                                          | listener call                            |
	/// |-----|-----------------------------------------------------------------|------------------------------------------|
	/// | 1   | byte ok; ok 1: int userid, string nick, string name, long xp,   | loginListener.doneLogin(player, mess)    |
	/// |     | int ilogin, int idstick, long vip, long moneys, long jewel,     |                                          |
	/// |     | long moneymax, long moneyearn, string shopstick,                |                                          |
	/// |     | string thanhtich, int numspin, string mess; ok 0: string mess   | loginListener.exceptionLogin(mess)       |
	/// | 3   | string mess (register refused)                                  | registerListener.exceptionRegister       |
	/// | 4   | string link                                                     | updateversionListener.doneupdateversion  |
	/// | 6   | string mess (account in use elsewhere)                          | dangnhaptrungListener.donedangnhaptrung  |
	/// | 7   | int minutes (maintenance)                                       | ShareNetWork.baotri = 1, timebaotri      |
	/// | 10  | bool                                                            | outhomeListener.doneouthome              |
	/// | 11  | bool                                                            | disconnectListener.donedisconnect        |
	/// | 12  | bool                                                            | reconnectListener.donereconnect          |
	/// | 17  | byte kind; then the parameters of the listener method in order  | kind 1 donereconnectstartgame,           |
	/// |     | (see doc below)                                                 | kind 2 donereconnectstartgamecase2,      |
	/// |     |                                                                 | kind 4 donereconnectstartgamecase4       |
	/// | 55  | byte kind (after a login: the unfinished match): 0 none,        | disvaolaiListner.exceptionvaolai,        |
	/// |     | 1 one to resume (17 follows), 2 against a virtual user and the  | donevaolai, playwithuservirtual          |
	/// |     | parameters of playwithuservirtual in order                      |                                          |
	/// | 57  | (none)                                                          | songuoionlineListener.donesonguoionline  |
	/// | 68  | byte ok; ok 1: long moneys, long jewel (after the credit);      | nhanthuongListener.donenhanthuong /      |
	/// |     | ok 0: string mess                                               | exceptionnhanthuong                      |
	/// | 70  | int numspin                                                     | bonusnumspinListener.donebonusnumspin    |
	/// | 71  | (after a login) long bestmoney, int win, int total, int wintour,| player.record, player.numwin             |
	/// |     | int totaltour, int winconsec, long totalball, long achievement, |                                          |
	/// |     | int[] numwin (tour wins by tour)                                |                                          |
	/// | 72  | (after a login) short n; n times int id, string title,          | player.vThuong, ShareNetWork.send111     |
	/// |     | string idimage, long money, long jewel                          |                                          |
	/// | 73  | (after a login) short n; n times int id, string name,           | ShareNetWork.arrthanhtich                |
	/// |     | string icon, int number, long money                             |                                          |
	/// | 74  | string content, string link (a notice for the menu)             | ShareNetWork.isshowdialognotification    |
	/// | 88  | byte kind: 1 (none); 2 string deviceid, int simple;             | inviteplayListener.onlinefriend,         |
	/// |     | 0 string mess                                                   | offlinefriend, exceptioninvitefriend     |
	/// | 90  | string mess                                                     | addfriendListener.doneaddfriend          |
	/// | 94  | int idstick (the cue while logged in, else 0), then the         | ShareNetWork.idstickviewfriend,          |
	/// |     | parameters of doneprofile in order                              | profilegameplayListener.doneprofile      |
	/// | 99  | (none)                                                          | logoutListener.donelogout                |
	/// | 100 | int id (the server's ack of a UDP message)                      | ackListener.doneack                      |
	/// | 105 | (none, heartbeat answer)                                        | ShareNetWork.nhan105 = gui105            |
	/// | 118 | int id, string mess                                             | nhanfreegoldListener.donefreegold        |
	/// | 119 | byte ok; ok 1: byte style, long money, long vip, string mess;   | naptheListener.donenapthe /              |
	/// |     | ok 0: string mess                                               | exceptionnapthe                          |
	///
	/// doc: parameters written one after another by type: string, bool, byte, int, long, double;
	/// a float as a double; an array as a short count and then its items.
	/// The client acks a UDP message that carries an id with cmd 100 and that id.
	/// </summary>
	public class Messenger
	{
		/// <summary>A login was sent and its reply (cmd 1) is awaited.</summary>
		public static bool chuanhangoilogin;
		/// <summary>The login reply is being handled.</summary>
		public static bool dangxulygoilogin;
		/// <summary>A 55 came before the login reply and waits in goi55 to be handled after it.</summary>
		public static bool luugoi55lai;
		/// <summary>When that 55 was kept (Environment.TickCount), -1 when none is.</summary>
		public static long thoigianluulai55 = -1;
		public static bool isrecv17;
		public static bool isrecvforshootball;
		public static bool isrecvforcallhole;
		public static bool isrecvforxinthua;

		private static Message goi55;

		private static ackListener ack;
		private static loginListener login;
		private static registerListener register;
		private static updateversionListener updateversion;
		private static dangnhaptrungListener dangnhaptrung;
		private static disvaolaiListner disvaolai;
		private static reconnectstartgameListener reconnectstartgame;
		private static reconnectstartgamecase2Listener reconnectstartgamecase2;
		private static reconnectstartgamecase4Listener reconnectstartgamecase4;
		private static bonusnumspinListener bonusnumspin;
		private static logoutListener logout;
		private static songuoionlineListener songuoionline;
		private static addfriendListener addfriend;
		private static inviteplayListener inviteplay;
		private static profilegameplayListener profilegameplay;
		private static nhanthuongListener nhanthuong;
		private static naptheListener napthe;
		private static nhanfreegoldListener nhanfreegold;
		private static disconnectListener disconnect;
		private static outhomeListener outhome;
		private static reconnectListener reconnect;

		/// <summary>
		/// Drops every screen's listener (the session's ack listener stays), so only the screen that
		/// sets one next hears its messages.
		/// </summary>
		public static void resetvalue()
		{
			login = null; register = null; updateversion = null; dangnhaptrung = null; disvaolai = null;
			reconnectstartgame = null; reconnectstartgamecase2 = null; reconnectstartgamecase4 = null;
			bonusnumspin = null; logout = null; songuoionline = null; addfriend = null; inviteplay = null;
			profilegameplay = null; nhanthuong = null; napthe = null; nhanfreegold = null;
			disconnect = null; outhome = null; reconnect = null;
		}

		public void setAckListener(ackListener l) { ack = l; }
		public void setLoginListener(loginListener l) { login = l; }
		public void setRegisterListener(registerListener l) { register = l; }
		public void setUpdateVersionListener(updateversionListener l) { updateversion = l; }
		public void setDangNhapTrungListener(dangnhaptrungListener l) { dangnhaptrung = l; }
		public void setDisVaoLaiListener(disvaolaiListner l) { disvaolai = l; }
		public void setReConnectStartGameListener(reconnectstartgameListener l) { reconnectstartgame = l; }
		public void setReConnectStartGameCase2Listener(reconnectstartgamecase2Listener l) { reconnectstartgamecase2 = l; }
		public void setReConnectStartGameCase4Listener(reconnectstartgamecase4Listener l) { reconnectstartgamecase4 = l; }
		public void setBonusSpinListener(bonusnumspinListener l) { bonusnumspin = l; }
		public void setLogoutListner(logoutListener l) { logout = l; }
		public void setSoNguoiOnline(songuoionlineListener l) { songuoionline = l; }
		public void setAddFriendListener(addfriendListener l) { addfriend = l; }
		public void setInvitedPlayListener(inviteplayListener l) { inviteplay = l; }
		public void setGetProfileGamePlayListener(profilegameplayListener l) { profilegameplay = l; }
		public void setNhanThuongListener(nhanthuongListener l) { nhanthuong = l; }
		public void setNaptheListner(naptheListener l) { napthe = l; }
		public void setDoneFreeGoldListener(nhanfreegoldListener l) { nhanfreegold = l; }
		public void setDisConnectListener(disconnectListener l) { disconnect = l; }
		public void setOutHomeListener(outhomeListener l) { outhome = l; }
		public void setReConnectListener(reconnectListener l) { reconnect = l; }

		/// <summary>
		/// Acknowledges a UDP message's id (cmd 100), itself sent without an ack of its own.
		/// </summary>
		public void sendACKtoServer(Session session, int id)
		{
			Message m = new Message(100);
			myIO.writeInt(id, m);
			session.sendMessageUDP(m, 0);
		}

		public void processMessage(Message m)
		{
			switch (m.getCmd())
			{
				case 1:
					dangxulygoilogin = true;
					if (myIO.readByte(m) == 1)
					{
						Player p = new Player(myIO.readInt(m), myIO.readString(m), myIO.readString(m), myIO.readLong(m), myIO.readInt(m), myIO.readInt(m), myIO.readLong(m));
						p.moneys = myIO.readLong(m);
						p.jewel = myIO.readLong(m);
						p.moneymax = myIO.readLong(m);
						p.moneyearn = myIO.readLong(m);
						p.shopstick = myIO.readString(m);
						p.thanhtich = myIO.readString(m);
						p.numspin = myIO.readInt(m);
						string mess = myIO.readString(m);
						if (login != null) login.doneLogin(p, mess);
					}
					else
					{
						string mess = myIO.readString(m);
						if (login != null) login.exceptionLogin(mess);
					}
					chuanhangoilogin = false;
					dangxulygoilogin = false;
					if (luugoi55lai)
					{
						luugoi55lai = false;
						thoigianluulai55 = -1;
						processMessage(goi55);
					}
					break;
				case 3:
					string messregister = myIO.readString(m);
					if (register != null) register.exceptionRegister(messregister);
					break;
				case 4:
					string link = myIO.readString(m);
					if (updateversion != null) updateversion.doneupdateversion(link);
					break;
				case 6:
					string messtrung = myIO.readString(m);
					if (dangnhaptrung != null) dangnhaptrung.donedangnhaptrung(messtrung);
					break;
				case 7:
					ShareNetWork.timebaotri = myIO.readInt(m);
					ShareNetWork.baotri = 1;
					break;
				case 10:
					bool og = myIO.readBoolean(m);
					if (outhome != null) outhome.doneouthome(og);
					break;
				case 11:
					bool dcn = myIO.readBoolean(m);
					if (disconnect != null) disconnect.donedisconnect(dcn);
					break;
				case 12:
					bool drn = myIO.readBoolean(m);
					if (reconnect != null) reconnect.donereconnect(drn);
					break;
				case 17:
					isrecv17 = true;
					byte kind17 = myIO.readByte(m);
					if (kind17 == 1 && reconnectstartgame != null) goi(reconnectstartgame, "donereconnectstartgame", m);
					else if (kind17 == 2 && reconnectstartgamecase2 != null) goi(reconnectstartgamecase2, "donereconnectstartgamecase2", m);
					else if (kind17 == 4 && reconnectstartgamecase4 != null) goi(reconnectstartgamecase4, "donereconnectstartgamecase4", m);
					break;
				case 55:
					if (chuanhangoilogin)
					{
						goi55 = m;
						luugoi55lai = true;
						thoigianluulai55 = Environment.TickCount;
						break;
					}
					byte kind55 = myIO.readByte(m);
					if (disvaolai == null) break;
					if (kind55 == 0) disvaolai.exceptionvaolai();
					else if (kind55 == 1) disvaolai.donevaolai();
					else if (kind55 == 2) goi(disvaolai, "playwithuservirtual", m);
					break;
				case 57:
					if (songuoionline != null) songuoionline.donesonguoionline();
					break;
				case 68:
					if (myIO.readByte(m) == 1)
					{
						ShareNetWork.player.moneys = myIO.readLong(m);
						ShareNetWork.player.jewel = myIO.readLong(m);
						if (nhanthuong != null) nhanthuong.donenhanthuong();
					}
					else
					{
						string messthuong = myIO.readString(m);
						if (nhanthuong != null) nhanthuong.exceptionnhanthuong(messthuong);
					}
					break;
				case 70:
					int numspin = myIO.readInt(m);
					if (bonusnumspin != null) bonusnumspin.donebonusnumspin(numspin);
					break;
				case 71:
					Record rc = ShareNetWork.player.record;
					rc.bestmoney = myIO.readLong(m);
					rc.win = myIO.readInt(m);
					rc.total = myIO.readInt(m);
					rc.wintour = myIO.readInt(m);
					rc.totaltour = myIO.readInt(m);
					rc.winconsec = myIO.readInt(m);
					rc.totalball = myIO.readLong(m);
					rc.achievement = myIO.readLong(m);
					ShareNetWork.player.numwin = (int[]) doc(typeof(int[]), m);
					break;
				case 72:
					ShareNetWork.player.vThuong = new List<Thuong>();
					for (int i = myIO.readShort(m); i > 0; i--)
					{
						ShareNetWork.player.vThuong.Add(new Thuong(myIO.readInt(m), myIO.readString(m), myIO.readString(m), myIO.readLong(m), myIO.readLong(m)));
					}
					ShareNetWork.send111 = true;
					break;
				case 73:
					ShareNetWork.arrthanhtich = new List<ThanhTich>();
					for (int i = myIO.readShort(m); i > 0; i--)
					{
						ShareNetWork.arrthanhtich.Add(new ThanhTich(myIO.readInt(m), myIO.readString(m), myIO.readString(m), myIO.readInt(m), myIO.readLong(m)));
					}
					break;
				case 74:
					ShareNetWork.iscontentdialognotification = myIO.readString(m);
					ShareNetWork.linkdialognotification = myIO.readString(m);
					ShareNetWork.isshowdialognotification = true;
					break;
				case 88:
					byte kind88 = myIO.readByte(m);
					if (inviteplay == null) break;
					if (kind88 == 1) inviteplay.onlinefriend();
					else if (kind88 == 2) inviteplay.offlinefriend(myIO.readString(m), myIO.readInt(m));
					else inviteplay.exceptioninvitefriend(myIO.readString(m));
					break;
				case 90:
					string messfriend = myIO.readString(m);
					if (addfriend != null) addfriend.doneaddfriend(messfriend);
					break;
				case 94:
					ShareNetWork.idstickviewfriend = myIO.readInt(m);
					if (profilegameplay != null) goi(profilegameplay, "doneprofile", m);
					break;
				case 99:
					if (logout != null) logout.donelogout();
					break;
				case 100:
					int idack = myIO.readInt(m);
					if (ack != null) ack.doneack(idack);
					break;
				case 105:
					ShareNetWork.nhan105 = ShareNetWork.gui105;
					break;
				case 118:
					int idfreegold = myIO.readInt(m);
					string messfreegold = myIO.readString(m);
					if (nhanfreegold != null) nhanfreegold.donefreegold(idfreegold, messfreegold);
					break;
				case 119:
					if (myIO.readByte(m) == 1)
					{
						byte style = myIO.readByte(m);
						long money = myIO.readLong(m);
						long vip = myIO.readLong(m);
						string messnapthe = myIO.readString(m);
						if (napthe != null) napthe.donenapthe(style, money, vip, messnapthe);
					}
					else
					{
						string messnapthe = myIO.readString(m);
						if (napthe != null) napthe.exceptionnapthe(messnapthe);
					}
					break;
			}
		}

		/// <summary>
		/// Calls a listener method with its parameters read from the message in order.
		/// </summary>
		private static void goi(object listener, string ten, Message m)
		{
			MethodInfo method = listener.GetType().GetMethod(ten);
			ParameterInfo[] ps = method.GetParameters();
			object[] args = new object[ps.Length];
			for (int i = 0; i < ps.Length; i++)
			{
				args[i] = doc(ps[i].ParameterType, m);
			}
			method.Invoke(listener, args);
		}

		private static object doc(Type t, Message m)
		{
			if (t.IsArray)
			{
				Array a = Array.CreateInstance(t.GetElementType(), myIO.readShort(m));
				for (int i = 0; i < a.Length; i++)
				{
					a.SetValue(doc(t.GetElementType(), m), i);
				}
				return a;
			}
			if (t == typeof(string)) return myIO.readString(m);
			if (t == typeof(bool)) return myIO.readBoolean(m);
			if (t == typeof(byte)) return myIO.readByte(m);
			if (t == typeof(int)) return myIO.readInt(m);
			if (t == typeof(long)) return myIO.readLong(m);
			if (t == typeof(float)) return (float) myIO.readDouble(m);
			return myIO.readDouble(m);
		}

		/// <summary>
		/// Writes values as doc reads them: the sending side of the parameters in the table.
		/// </summary>
		public static void ghi(object v, Message m)
		{
			if (v is Array)
			{
				Array a = (Array) v;
				myIO.writeShort(a.Length, m);
				foreach (object o in a) ghi(o, m);
			}
			else if (v is string) myIO.writeString((string) v, m);
			else if (v is bool) myIO.writeBoolean((bool) v, m);
			else if (v is byte) myIO.writeByte((byte) v, m);
			else if (v is int) myIO.writeInt((int) v, m);
			else if (v is long) myIO.writeLong((long) v, m);
			else if (v is float) myIO.writeDouble((float) v, m);
			else myIO.writeDouble((double) v, m);
		}
	}
}
