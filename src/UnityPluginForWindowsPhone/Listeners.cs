/*
 * Callback interfaces through which Messenger.processMessage hands decoded server messages to the
 * screens. Messenger keeps one static reference per interface, set by its set*Listener methods and
 * cleared by resetvalue, so only the last screen to register hears a message; with none set, the
 * call is skipped. Methods invoked by name through reflection get their arguments read from the
 * payload in declared parameter order, so their signatures are the wire format.
 */
using System;

namespace UnityPluginForWindowsPhone
{
	// The screens' side of the Messenger: each set*Listener of the Messenger keeps one of these.

	public interface loginListener
	{
		/// <summary>
		/// Cmd 1 with ok byte 1; after it returns, a cmd 55 held back while the login reply was
		/// pending is processed.
		/// </summary>
		void doneLogin(Player player, string mess);
		/// <summary>
		/// Cmd 1 with ok byte 0, carrying the server's refusal text.
		/// </summary>
		void exceptionLogin(string mess);
	}

	public interface registerListener
	{
		/// <summary>
		/// Cmd 3, the refused registration's text.
		/// </summary>
		void exceptionRegister(string mess);
	}

	public interface updateversionListener
	{
		/// <summary>
		/// Cmd 4, the link of the newer version.
		/// </summary>
		void doneupdateversion(string link);
	}

	public interface dangnhaptrungListener
	{
		/// <summary>
		/// Cmd 6, sent when the account is in use elsewhere.
		/// </summary>
		void donedangnhaptrung(string mess);
	}

	public interface disvaolaiListner
	{
		/// <summary>
		/// Cmd 55 kind 1, a match to resume with cmd 17 to follow; kind 0 calls exceptionvaolai.
		/// </summary>
		void donevaolai();
		void exceptionvaolai();
		/// <summary>
		/// Cmd 55 kind 2, invoked by name: renaming it or reordering or retyping its parameters
		/// changes how the payload is read.
		/// </summary>
		void playwithuservirtual(int tourid, int tableid, long money, bool simple, int userid1, String nick1, String name1, long xp1, int login1, int idstick1, long vip1, int userid2, String nick2, String name2, long xp2, int login2, int idstick2, long vip2);
	}

	public interface reconnectstartgameListener
	{
		/// <summary>
		/// Cmd 17 kind 1, invoked by name; each array arrives as a short count then its items, in
		/// parameter order.
		/// </summary>
		void donereconnectstartgame(String sml, String ssl, String ml, String sl, String tc, bool sishootable, bool sisnewshot, int hostplayerin, float sxtimeline, double[] sposx, double[] sposy, int[] singame, bool[] ssmallball, bool[] sbigball, bool spenalty, int sfirstmove, bool spenaltyadv, int sfirstmoveadv, int snbih, int[] slocalbih, bool sselectballforfirstplayer, bool sselectballforsecondplayer, bool sendgameplayer1, bool sendgameplayer2, bool sisselectball, int slocalballfirsttouch, bool localballfirstcontactinwall, bool localnewballinhole, bool localball0inhole, bool localball8inhole, int localnumberballinwall, bool localsmallballinwall, bool localbigballinwall, bool localselectholehasball, bool localselectholehasbigball, bool localselectholehassmallball, int tourid, int tableid, long money, bool simple, int userid1, String nick1, String name1, long xp1, int login1, int idstick1, int userid2, String nick2, String name2, long xp2, int login2, int idstick2, int isaftershot, double dx, double dy, double dz, double hitx, double hity, double power, double cuex, double cuey, int hshr, bool ishr, long vip1, long vip2);
	}

	public interface reconnectstartgamecase2Listener
	{
		/// <summary>
		/// Cmd 17 kind 2, read by reflection the same way.
		/// </summary>
		void donereconnectstartgamecase2(string sml, string ssl, string ml, string sl, string tc, bool sishootable, bool sisnewshot, int hostplayerin, float sxtimeline, bool hasshoted, bool spenalty, int sfirstmove, bool spenaltyadv, int sfirstmoveadv, int tourid, int tableid, long money, bool simple, int userid1, String nick1, String name1, long xp1, int login1, int idstick1, int userid2, String nick2, String name2, long xp2, int login2, int idstick2, int isaftershot, double dx, double dy, double dz, double hitx, double hity, double power, double cuex, double cuey, int[] newpos, double[] newarc, long vip1, long vip2);
	}

	public interface reconnectstartgamecase4Listener
	{
		/// <summary>
		/// Cmd 17 kind 4; its float arrays are read as doubles and narrowed to float.
		/// </summary>
		void donereconnectstartgamecase4(String sml, String ssl, String ml, String sl, String tc, bool sishootable, bool sisnewshot, int hostplayerin, float sxtimeline, float[] sposx, float[] sposy, int[] singame, bool[] ssmallball, bool[] sbigball, bool spenalty, int sfirstmove, bool spenaltyadv, int sfirstmoveadv, int snbih, int[] slocalbih, bool sselectballforfirstplayer, bool sselectballforsecondplayer, bool sendgameplayer1, bool sendgameplayer2, bool sisselectball, int slocalballfirsttouch, bool localnewballinhole, bool localball0inhole, bool localball8inhole, int localnumberballinwall, bool localsmallballinwall, bool localbigballinwall, int tourid, int tableid, long money, bool simple, int userid1, String nick1, String name1, long xp1, int login1, int userid2, String nick2, String name2, long xp2, int login2);
	}

	public interface bonusnumspinListener
	{
		/// <summary>
		/// Cmd 70, the spin count.
		/// </summary>
		void donebonusnumspin(int numspin);
	}

	public interface logoutListener
	{
		/// <summary>
		/// Cmd 99, no payload.
		/// </summary>
		void donelogout();
	}

	public interface songuoionlineListener
	{
		/// <summary>
		/// Cmd 57, no payload.
		/// </summary>
		void donesonguoionline();
	}

	public interface addfriendListener
	{
		/// <summary>
		/// Cmd 90, the server's text.
		/// </summary>
		void doneaddfriend(string mess);
	}

	public interface inviteplayListener
	{
		/// <summary>
		/// Cmd 88 kind 1.
		/// </summary>
		void onlinefriend();
		/// <summary>
		/// Cmd 88 kind 2; any kind other than 1 or 2 goes to exceptioninvitefriend.
		/// </summary>
		void offlinefriend(string deviceid, int simple);
		void exceptioninvitefriend(string mess);
	}

	public interface profilegameplayListener
	{
		/// <summary>
		/// Cmd 94, called by reflection after the leading idstick is read into
		/// ShareNetWork.idstickviewfriend.
		/// </summary>
		void doneprofile(int userid, long moneymax, long moneyearn, long bestmoney, long totalball, long achi, int win, int total, int winconsec, int wtour, int ttour, long vip, int numwinvietnam, int numwinchina, int numwinindia, int numwingerman, int numwinamerica);
	}

	public interface nhanthuongListener
	{
		/// <summary>
		/// Cmd 68 ok 1, called after ShareNetWork.player's moneys and jewel are overwritten from
		/// the payload.
		/// </summary>
		void donenhanthuong();
		void exceptionnhanthuong(string mess);
	}

	public interface naptheListener
	{
		/// <summary>
		/// Cmd 119 ok 1; ok 0 calls exceptionnapthe.
		/// </summary>
		void donenapthe(byte style, long money, long vip, String mess);
		void exceptionnapthe(String mess);
	}

	public interface nhanfreegoldListener
	{
		/// <summary>
		/// Cmd 118, an id and the server's text.
		/// </summary>
		void donefreegold(int id, string mess);
	}

	public interface disconnectListener
	{
		/// <summary>
		/// Cmd 11, one bool.
		/// </summary>
		void donedisconnect(bool dcn);
	}

	public interface outhomeListener
	{
		/// <summary>
		/// Cmd 10, one bool.
		/// </summary>
		void doneouthome(bool og);
	}

	public interface reconnectListener
	{
		/// <summary>
		/// Cmd 12, one bool.
		/// </summary>
		void donereconnect(bool drn);
	}
}
