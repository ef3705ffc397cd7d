/*
 * Keeps the client's shared network and game state in static fields and turns raw socket bytes
 * into messages. Received chunks queued in dulieuthotcpqueue or dulieuthoqueue are appended to
 * vByteMessage or vByteMessageUDP by protcpmes and proudpmes. Those methods cut frames with
 * getMessage and put the good ones into messagequeue, and treatmessage then hands each queued
 * message to session.itsMessenger.processMessage. UDP frames with an id are acknowledged and
 * recorded in session.lbytone, so a repeated id is not queued again. resetpck clears the queues
 * and reassembly buffers, and connectServer creates the Session on first use and opens UDP and TCP
 * where flagged disconnected. Helpers turn xp, VIP points, achievement points and tournament wins
 * into levels, tiers, titles and badge counts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;

using UnityEngine;

using LitJson;

namespace UnityPluginForWindowsPhone
{
    /// <summary>
    /// Every member is static, so one copy of this state exists for the process and every caller
    /// shares it. The queues below are the hand-off points between receive code and message
    /// processing.
    /// </summary>
    public class ShareNetWork
    {
		#region "ngon ngu"
		public static string paramlanguage = "ENG";
		public static string paramnamelanguage = "nameeng";
		#endregion

		//goi cong
		public static int idlaycong = 0;//1 cong game xanh 2 moi ban 3 cong vip
        public static bool iskhongdongbomoichoibanbenua = false;
        public static bool isdangmanhinhdongbodoithu = false;
        public static bool isclickfindtour = false;
        public static bool isclickdongytimtourvongloai = false;
        public static bool isclickdongytimtourchungket = false;
        public static bool issetnumwintour = false;
		public static bool isshowlandauquangcao = true;
		public static bool isshowdialogprofile = false;
		public static byte icothechoitiepgiaidau = 0;//1 choi tiep 2đến sau mua vé 3 đến sau bắt thăm

		public static int clickxinchoivodichgiaidau = 0;//click xin chơi từ cửa sổ vò địch giải đấu
        public static int numbuttonanimetion = -1;
        public static int numthuonganimation = 0;
		public static bool iscallfreegold = false;
		public static bool isdonefreegold = false;
		public static List<int> iscene = new List<int>();
		public static int icurrscene = 0;
		/// <summary>
		/// Not initialized here, so it stays null until some code assigns a list; readers have to
		/// allow for null.
		/// </summary>
		public static List<rankdailytournament> rankdaily ;//xếp hạng giải đấu hàng ngày

		public static int iclickchat = 0;
		public static bool isclickchat = false;

		public static int minfreegold = 0;
		public static int secfreegold = 0;

		//thông tin khi view thong tin 1 friend
		public static bool iscallviewthongtinfriend = false;
		public static int useridviewthongtinfriend = 0;
		public static string nickviewthongtinfriend;
		public static string nameviewthongtinfriend;
		public static int viewrank = 0;
		public static int useridviewplayer = 0;
		public static int idstickviewplayer = 1;

		public static int iloginviewthongtinfriend = 0;
		public static long levelviewthongtinfriend = 0;
		public static int idstickviewfriend = 0;
		public static int iloginviewrank= 0;

		public static string devicepush= string.Empty;

		//thông tin moi ban choi loi moi khi share
		public static int useridfriendinvite = 0;
		public static long xpfriendinvite = 0;
		public static bool issreadyhowinvitefriend = false;
		public static bool iscallsendinvite = false;

		public static bool isloadfriend = false;

		/// <summary>
		/// Fixed amount tables. moneysimple and levelrequire have seven entries, while moneytour,
		/// moneyresultchungkettour and jeweltour have five each, so an index valid for one group is
		/// not valid for the other.
		/// </summary>
		public static long[] moneysimple = {1000, 5000, 10000, 20000, 50000, 250000, 1000000};
		public static long[] moneytour = {2000, 5000, 10000, 20000, 25000};
		public static long[] moneyresultchungkettour = {12000,80000, 160000, 320000, 400000};
		public static long[] jeweltour = {0, 10, 20, 40, 50};
		public static long[] levelrequire = {0, 2, 4, 8, 12, 16,20};
		public static bool isshowdialognotification = false;
		public static bool isdoccongxong = false;
		public static string iscontentdialognotification;
		public static string linkdialognotification;
		public static int vuachoidon = 0;
		public static bool isvuacongtieninvite = false;
		public static bool isshowdialogpublic = false;
		public static int iCallShop = 0;
		public static int steptournament = 0;//0 nho mat danh 1 bat dau dem nguoc 
		public static int stagetournament = 0;//0 chua vao 1 dau sẳng sang 2 dưới 30 giây
		public static int holewillbecall = 0;
		public static bool shootball = false;
		/// <summary>
		/// A DateTime field with no initializer holds DateTime.MinValue until assigned.
		/// </summary>
		public static DateTime last_time_revdata_tour;
		public static float timevaogameplay = 0f;

		public static int sizewaittour = 0;
		public static int sizeplayerwait = 0;
		public static bool isdonefind = false;
		public static bool isnextmatch = false;//bằng true là đã nhận dc trúng giải;
		public static bool gameovertour = false;
		public static bool dangdautranfinaltour = false;
		public static int istepnextmatch;
		public static bool drawtournament = false;
		public static bool vaoscenetournament = false;
		public static bool thangluon;

        #region "Khai bao bien"

		public static readonly object _lockertcp = new object();
		public static readonly object _lockerudp = new object();
		/// <summary>
		/// protcpmes holds this lock for its whole run and proudpmes holds the next one. Each
		/// stream is reassembled by one thread at a time, while the other stream can proceed in
		/// parallel.
		/// </summary>
		public static readonly object _lockerrevicemessage = new object();
		public static readonly object _lockerrevicemessageudp = new object();
		
		public static bool laydulieubandau = false;
		/// <summary>
		/// Bytes received on TCP that do not yet form a whole frame. Null stands for empty, which
		/// addAll handles by returning the new chunk itself; vByteMessageUDP plays the same part
		/// for UDP.
		/// </summary>
		public static byte[] vByteMessage = null;
		public static byte[] vByteMessageUDP = null;
		
		public static float last_udpdisconnect = 0;
		/// <summary>
		/// resetpck sets these counters and buffers, and their UDP twins, back to 1, 0, 0, a new
		/// four-byte array and null.
		/// </summary>
		public static int numsize = 1;
		public static int numsizeUDP = 1;
		public static int countReceived = 0;
		public static int countReceivedUDP = 0;
		
		public static byte[] data = null;
		public static byte[] dataUDP = null;
		
		public static byte b1 = (byte)0;
		public static byte b1UDP = (byte)0;
		
		public static byte quicklztcp = (byte)0;
		public static byte quicklzudp = (byte)0;
		public static byte[] lendata = new byte[4];
		public static byte[] lendataUDP = new byte[4];

		public static byte[] lenackTCP = new byte[4];
		public static byte[] lenackUDP = new byte[4];
		
		public static bool send110 = false;
		public static bool send115 = false;
		
		public static bool send112 = false;
		public static bool send111 = false;
		public static bool send113 = false;
		
		public static bool isshowinvitefriend = false;
		public static bool isinvitecommit = false;
		public static string datainvitefriend;
		public static bool isdangogameovertattay = false;

		public static bool isConnect = false;
		/// <summary>
		/// Both start true, so the first connectServer call opens UDP and TCP; on any call it only
		/// reconnects a side whose flag is true.
		/// </summary>
		public static bool disconnect = true;
		public static bool disconnectudp = true;
		//kiem soat resize camera trường hợp resume game
		public static bool resizeroot = true;
		public static float resizecameramain = 8f;	// the match scenes were laid out for 8
		public static bool isBackLogin = false;
		public static bool isreconnecttimeout = false;
		public static bool isplaywithvirtual = false;
		public static bool guigoitin5roi = false;
		public static bool isLogin = false;
		public static string nickchoilai;
		
		public static string oldkhuyenmai;
		public static string oldthongtin;
		
		/// <summary>
		/// Created by connectServer on first use and then kept. treatmessage dereferences it
		/// without a null check, so it must be set before queued messages are handled.
		/// </summary>
		public static Session session = null;
		public static Player player = null;

		public static bool iscallrank = false;
		public static bool iscalldrawiconpublicinvite = false;
		public static bool shoot = false;
		public static bool hasshoted = false;
		
		public static string ratio = "0:0";
		public static bool ischoilairoi = false;
		public static bool isstartgame = false;
		public static bool sishootable = false;
		public static bool sisnewshot = false;
		public static bool spenalty = false;
		public static bool spenaltyadv = false;
		public static bool sselectballforfirstplayer;
		public static bool sselectballforsecondplayer = false;
		public static bool sendgameplayer1 = false;
		public static bool sendgameplayer2 = false;
		public static bool sisselectball = false;
		public static bool localnewballinhole = false;
		public static bool localball0inhole = false;
		public static bool localball8inhole = false;
		public static bool localsmallballinwall = false;
		public static bool localbigballinwall = false;
		public static int isaftershot = 0;
		public static int hostplayerin = 0;
		public static int sfirstmove = 0;
		public static int sfirstmoveadv = 0;
		public static int snbih = 0;
		public static int slocalballfirsttouch;
		public static int localnumberballinwall = 0;
		public static float sxtimeline = 0;
		public static bool localselectholehasball = false;
		public static bool localselectholehasbigball = false;
		public static bool localselectholehassmallball = false;
		public static bool localfirstcontactinwall = false;
		public static double dx = 0, dy = 0, dz = 0, hitx = 0, hity = 0, power = 0, cuex = 0, cuey = 0;
		public static int[] newpos = null;
		public static int[] reconnewpos = null;
		public static double[] newarc = null;
		public static double[] reconnewarc = null;
		public static double[] sposx = null;
		public static double[] sposy = null;
		public static int[] singame = null;
		public static int[] slocalbih = null;
		public static bool[] ssmallball = null;
		public static bool[] sbigball = null;
		public static string sml = null;
		public static string ssl = null;
		public static string ml = null;
		public static string sl = null;
		public static string tc = null;
		public static Player tempplayer1 = null;
		public static Player tempplayer2 = null;
		public static Table temptable = null;
		public static bool isselectholerecv = false;
		public static bool islencaproikia = false;
		public static bool iskhonglencapdau = false;
		public static int hasselectholerecv = 0;
		
		public static bool virtualuser = false;
		public static bool thuadohetthoigiantong = false;
		/// <summary>
		/// Five counters of fixed length; every entry starts at zero.
		/// </summary>
		public static int[] numwin = new int[5];
		
		/// <summary>
		/// mainqueue and secondqueue are only cleared in this class, by resetpck.
		/// </summary>
		public static List<Message> mainqueue = new List<Message>();
		public static List<Message> secondqueue = new List<Message>();
		
		/// <summary>
		/// Decoded messages waiting for treatmessage. Both receive methods add under a lock on this
		/// list, and treatmessage drains it under the same lock.
		/// </summary>
		public static List<MessageObj> messagequeue = new List<MessageObj>();
		/// <summary>
		/// Raw UDP chunks in arrival order, consumed from index 0 by proudpmes; the next list is
		/// the TCP counterpart, consumed by protcpmes.
		/// </summary>
		public static List<Dulieutho> dulieuthoqueue = new List<Dulieutho>();
		public static List<Dulieutho> dulieuthotcpqueue = new List<Dulieutho>();


		public static List<ThanhTich> arrthanhtich;
		
		public static List<OStick> arrStick;
		
		/// <summary>
		/// connectServer builds the Session from port and defIP only when session is null, so
		/// changing them later has no effect until session is set back to null.
		/// </summary>
		public static int port = 2222;
		public static string defIP = "203.0.113.10";
		
		/// <summary>
		/// Copied from channelCode.channel once, at static initialization.
		/// </summary>
		public static string channel = channelCode.channel;
		public static string messbaotri = "";
		
		public static int virratio1 = 0;
		public static int virratio2 = 0;
		public static int turnnum = 0;
		public static int hitnum = 0;
		public static bool virfirstturn = false;

		public static string dstr1 = "";
		public static string dstr2 = "";
		public static string dstr3 = "";
		public static string dstr4 = "";
		public static string dstr5 = "";
		public static string dstr6 = "";

		public static float recalcultime = 0;

		/// <summary>
		/// init and resetpck both set expectid to -1 and zero nhan105 and gui105; proudpmes copies
		/// nhan105 into gui105 for each new UDP frame.
		/// </summary>
		public static int expectid;
		public static int nhan105 = 0;
		public static int gui105 = 0;

		public static int goi87id0type4tableid = 0;
		public static int goi87id0type4tourId = 0;
		public static int goi87id0type4idtournamentpref = 0;

		public static bool goi87id0type4 = false;
		public static int totaltime1 = 0;
		public static int totaltime2 = 0;
		public static int baotri = 0;
		public static int timebaotri = 0;
		public static int startgamenum = 0;
		public static int iApps = 0;
		public static int iGameOver = 0;
		public static int iSettingLogin = 0;
		
		public static string nick81;
		public static string shopstick81;
		public static string mess81;
		public static int idstick81 = 0;
		public static long money81 = 0;
		public static bool isbuystickexception = false;
		
		//set bang mac dinh mua bang bat ki;
		public static bool isdonebuystickmoney = false;
		public static bool isdoneusingstick = false;
		
		public static bool isdonebuystickjewel = false;
		public static int tourmaster;
		public static bool donboudpxong = false;
		
		public static string billlonggooglegold = string.Empty;
		public static string billinggooglejewel = string.Empty;

		public static bool statusnetwork = true;
		public static bool isshowadsinterinbox = true;
		public static int numrate = 0;
		public static bool iscothemoidau = false;
		public static bool matchinvite = false;
		public static bool ischoilai = false;
		public static bool isdonefindplayer = false;
		public static bool isdonefindplayervirtual = false;
		public static int bonusspin = 0;
		public static int numplayofflinenotlogin = 0;
		public static long moneyusingplayoffline = 0;
		public static bool isloadcompleteluatchoi = false;
		public static bool isMusic = true;

		public static bool huytimkiemtour = false;
		public static bool roitour = false;
		public static long addxp = 0;

		#endregion

		/// <summary>
		/// Empties every message queue and the reassembly state, so bytes from before a reconnect
		/// cannot be joined with new ones.
		/// </summary>
		public static void resetpck()
		{
			if (mainqueue != null)
			{
				mainqueue.Clear();
			}
			if (secondqueue != null)
			{
				secondqueue.Clear();
			}
			if (messagequeue != null)
			{
				messagequeue.Clear();
			}
			if (dulieuthoqueue != null)
			{
				dulieuthoqueue.Clear();
			}
			if (dulieuthotcpqueue != null)
			{
				dulieuthotcpqueue.Clear();
			}
			expectid = -1;
			nhan105 = gui105 = 0;
			// session.lack is cleared inside a lock on the list itself; lbytone and lid are
			// cleared without one.
			if (session != null && session.lack != null)
			{
				lock (session.lack)
				{
					session.lack.Clear();
				}
			}
			if (session != null && session.lbytone != null)
			{
				// Clearing lbytone forgets every UDP id already seen, so after a reset proudpmes
				// queues a frame with an old id again.
				session.lbytone.Clear();
			}
			if (session != null && session.lid != null)
			{
				session.lid.Clear();
			}
			// A half frame left in these buffers would be prefixed to the next bytes, and
			// getMessage would read the new data at the wrong offsets.
			vByteMessageUDP = null;
			vByteMessage = null;
			
			numsize = 1;
			numsizeUDP = 1;
			countReceived = 0;
			countReceivedUDP = 0;
			
			b1UDP = 0;
			b1 = 0;
			// New four-byte arrays replace the length buffers instead of zeroing them, so any code
			// still holding an old array keeps its contents.
			lendata = new byte[4];
			data = null;
			lendataUDP = new byte[4];
			dataUDP = null;
		}
		
		/// <summary>
		/// Resets shot and message counters before a connection; connectServer calls it first.
		/// hasshoted becomes true and isaftershot -1 here, unlike their field defaults of false and
		/// 0.
		/// </summary>
		public static void init()
		{
			hitnum = 0;
			gui105 = 0;
			nhan105 = 0;
			turnnum = 0;
			hasshoted = true;
			ssl = null;
			isaftershot = -1;
			expectid = -1;
			
		}
		
		/// <summary>
		/// Returns a short display name made of the text before the first space. If that first word
		/// is Guest or Khách, the whole name is kept. A first word longer than 12 characters
		/// becomes its first 10 plus ..., so a 14-letter word gives 13 characters, while one of
		/// exactly 12 is kept as is. An empty name returns empty, and a null name throws.
		/// </summary>
		public static string thugonten(string name)
		{
			
			string s1 = name.Split(' ')[0];
			if (s1.Equals("Guest") || s1.Equals("Khách"))
			{
				return name;
			}
			if (s1.Length > 12)
			{
				return (s1.Substring(0, 10) + "...");
			}
			else
			{
				return s1;
			}
		}
		
		/// <summary>
		/// Joins two arrays into a new one, array1 first, so 3 bytes and 2 bytes give a 5-byte
		/// array. When array1 is null, array2 itself is returned, not a copy, and the buffer then
		/// shares that chunk's array. array2 must not be null.
		/// </summary>
		public static byte[] addAll(byte[] array1, byte[] array2)
		{
			if (array1 == null)
			{
				return array2;
			}
			byte[] joinedArray = new byte[array1.Length + array2.Length];
			System.Array.Copy(array1, 0, joinedArray, 0, array1.Length);
			System.Array.Copy(array2, 0, joinedArray, array1.Length, array2.Length);
			return joinedArray;
		}
		
		/// <summary>
		/// Same joining rule as addAll, including returning array2 itself when array1 is null.
		/// </summary>
		public static byte[] addAllUDP(byte[] array1, byte[] array2)
		{
			if (array1 == null)
			{
				return array2;
			}
			byte[] joinedArray = new byte[array1.Length + array2.Length];
			System.Array.Copy(array1, 0, joinedArray, 0, array1.Length);
			System.Array.Copy(array2, 0, joinedArray, array1.Length, array2.Length);
			return joinedArray;
		}
		
		
		/// <summary>
		/// Prepares counters with init, creates the Session once, then opens only the sides flagged
		/// as disconnected, UDP before TCP. It returns true in every case, whatever the connect
		/// calls did, so the result says nothing about success.
		/// </summary>
		public static bool connectServer()
		{
			init();
			if (session == null)
			{
				session = new Session(defIP, port);
			}
			if (disconnectudp)
			{
				session.ConnectUDP();
			}
			if (disconnect)
			{
				session.ConnectTCP(false);
			}
			return true;
		}	
		
		/// <summary>
		/// Asks the Android activity to run getStatusNetWork through Unity's Java bridge, then
		/// returns statusnetwork as it stands. The Java call's result is not read here, so the
		/// value is whatever was last written to that field.
		/// </summary>
		public static bool IsConnected()
		{
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			jo.Call("getStatusNetWork");
			return statusnetwork;
		}
		
		/// <summary>
		/// Starts at level 1 with a threshold of 1000. Each time xp is above the threshold, the
		/// level goes up and the threshold becomes (5L + L(L+1)/2 - 1) * 200 for the new level L:
		/// 2400 at level 2, 4000 at level 3 and 5800 at level 4. So xp 1000 gives level 1, 1001
		/// gives 2, 2400 gives 2 and 2401 gives 3. Zero or negative xp gives 1.
		/// </summary>
		public static int getLevel(long xp)
		{
			int level = 1;

			long temp = 1000;
			while (xp > temp) 
			{
				level++;
				temp = ((level*5) + (level*(level+1) /2 -1))*200 ;
			}
			
			return level;
		}
		
		/// <summary>
		/// Integer-divides the points by 10000 and maps the quotient to tiers 0 to 5 at 25, 200,
		/// 1000, 2000 and 5000, lower bounds inclusive. 2,500,000 points give 250 and tier 2, while
		/// 249,999 give 24 and tier 0. Negative input gives 0.
		/// </summary>
		public static int getVip(long vip)
		{
			long vip1 = vip / 10000;
			if (vip1 < 25) 
			{
				return 0;
			}
			else if (vip1 >= 25 && vip1 < 200) 
			{
				return 1;
			}
			else if (vip1 >= 200 && vip1 < 1000) 
			{
				return 2;
			}
			else if (vip1 >= 1000 && vip1 < 2000) 
			{
				return 3;
			}
			else if (vip1 >= 2000 && vip1 < 5000) 
			{
				return 4;
			}
			return 5;
		}
		
		
		/// <summary>
		/// Maps tiers 0 to 4 to VN names; every other value, 5 or out of range, falls through to
		/// vipbachkim.
		/// </summary>
		public static string getNameVip(int vip)
		{
			if (vip == 0)
			{
				return VN.vipbinhthuong;
			}
			if (vip == 1)
			{
				return VN.vipdong;
			}
			if (vip == 2)
			{
				return VN.vipbac;
			}
			if (vip == 3)
			{
				return VN.vipvang;
			}
			if (vip == 4)
			{
				return VN.vipkimcuong;
			}
			return VN.vipbachkim;
		}
		
		/// <summary>
		/// Counts tournament badges from player.numwin[tourid] and writes three results into the
		/// player's arrays at tourid. tourid 0 and 1 use solanvodichdatdanhhieu1 and all others the
		/// second table. Each of five steps takes its threshold off the remaining wins if there are
		/// enough, and after the fifth, every further smx[4] wins adds a badge. tourid must be a
		/// valid index into all four arrays.
		/// </summary>
		public static void getsohuyhieu(Player player, int tourid) {
			int sohuyhieu = 0;
			int positionhuyhieu = 0;
			int[] smx;
			int sotran = player.numwin[tourid];
			if(tourid < 2) {
				smx = solanvodichdatdanhhieu1;
			}
			else {
				smx = solanvodichdatdanhhieu2;
			}
			// The steps are separate ifs, but because each table never decreases, once one step
			// fails the later ones fail too. With {5,5,8,8,10} and 30 wins, 25, 20, 12 and 4
			// remain after four badges, and 4 is short of 10.
			if(sotran >= smx[0]) {
				sohuyhieu = 1;
				positionhuyhieu = 1;
				sotran-=smx[0];
			}
			if(sotran >= smx[1]) {
				sohuyhieu = 2;
				positionhuyhieu = 2;
				sotran-=smx[1];
			}
			if(sotran >= smx[2]) {
				sohuyhieu = 3;
				positionhuyhieu = 3;
				sotran-=smx[2];
			}
			if(sotran >= smx[3]) {
				sohuyhieu = 4;
				positionhuyhieu = 4;
				sotran-=smx[3];
			}
			if(sotran >= smx[4]) {
				sohuyhieu = 5;
				positionhuyhieu = 5;
				sotran-=smx[4];
			}
			while(sotran >= smx[4]) {
				sohuyhieu++;
				sotran-=smx[4];
			}
			player.sohuyhieutour[tourid] = sohuyhieu;
			// Wins needed for the next badge are smx at the badge position, clamped to the last
			// entry once five are earned. In the 30-win case this is smx[4] = 10, with the 4
			// leftover wins stored on the next line.
			player.sotrancanthangdedatdanhhieu[tourid] = smx[Math.Min(positionhuyhieu, smx.Length - 1)];
			player.sotrandanthangdatdanhhieu[tourid] = sotran;
		}
		
		/// <summary>
		/// Same badge count as getsohuyhieu, from a given win count and without touching any
		/// player. With tourid 2 and 32 wins, the second table takes 3, 3, 5, 5 and 8, leaving 8,
		/// and the loop adds one more, for 6 badges.
		/// </summary>
		public static int getsohuyhieumodeplayer(int tourid,int numwin)
		{
			int sohuyhieu = 0;
			int[] smx;
			if(tourid < 2) {
				smx = solanvodichdatdanhhieu1;
			}
			else {
				smx = solanvodichdatdanhhieu2;
			}
			if(numwin >= smx[0]) {
				sohuyhieu = 1;
				numwin-=smx[0];
			}
			if(numwin >= smx[1]) {
				sohuyhieu = 2;
				numwin-=smx[1];
			}
			if(numwin >= smx[2]) {
				sohuyhieu = 3;
				numwin-=smx[2];
			}
			if(numwin >= smx[3]) {
				sohuyhieu = 4;
				numwin-=smx[3];
			}
			if(numwin >= smx[4]) {
				sohuyhieu = 5;
				numwin-=smx[4];
			}
			while(numwin >= smx[4]) {
				sohuyhieu++;
				numwin-=smx[4];
			}

			return sohuyhieu;
		}
		
		/// <summary>
		/// Wins needed per badge for tourid below 2 and for the rest; the last entry repeats for
		/// every badge past the fifth. Both badge methods read indexes 0 to 4 and rely on each
		/// table never decreasing.
		/// </summary>
		public static int[] solanvodichdatdanhhieu1 = { 5, 5, 8, 8, 10 };
		public static int[] solanvodichdatdanhhieu2 = { 3, 3, 5, 5, 8 };
		/// <summary>
		/// Maps achievement points to a VN title by bands with an inclusive lower bound and an
		/// exclusive upper bound. 3500 gives achiStaff, 299 or any negative value gives achiNewbie,
		/// and 105000 or more gives achiPoolGod.
		/// </summary>
		public static string getAchievement(long achi)
		{
			string achiDesc = VN.achiNewbie;
			if (achi >= 300 && achi < 1500)
			{
				achiDesc = VN.achiTraining;
			}
			else if (achi >= 1500 && achi < 3500) {
				achiDesc = VN.achiBeginner;
			} else if (achi >= 3500 && achi < 6000) {
				achiDesc = VN.achiStaff;
			} else if (achi >= 6000 && achi < 9000) {
				achiDesc = VN.achiProfessional;
			} else if (achi >= 9000 && achi < 12000) {
				achiDesc = VN.achiExpert;
			} else if (achi >= 12000 && achi < 15000) {
				achiDesc = VN.achiWarrior;
			} else if (achi >= 15000 && achi < 18000) {
				achiDesc = VN.achiMaster;
			} else if (achi >= 18000 && achi < 21000) {
				achiDesc = VN.achiSuperMaster;
			} else if (achi >= 21000 && achi < 24000) {
				achiDesc = VN.achiGrandMaster;
			} else if (achi >= 24000 && achi < 30000) {
				achiDesc = VN.achiChampion;
			} else if (achi >= 30000 && achi < 45000) {
				achiDesc = VN.achiHero;
			} else if (achi >= 45000 && achi < 75000) {
				achiDesc = VN.achiKing;
			} else if (achi >= 75000 && achi < 105000) {
				achiDesc = VN.achiTitan;
			} else if (achi >= 105000) {
				achiDesc = VN.achiPoolGod;
			}
			return achiDesc;
		}
		
		/// <summary>
		/// Adds raw TCP chunks to vByteMessage and cuts out every complete frame. A partial frame
		/// stays buffered until the next chunk arrives; a bad one is cut and dropped.
		/// </summary>
		public static void protcpmes()
		{
			
			lock (_lockerrevicemessage)
			{
				Dulieutho tempdulieutho = null;
				// Chunks are taken from the front, so bytes are appended in the order they were
				// queued.
				while (dulieuthotcpqueue.Count > 0)
				{
					tempdulieutho = dulieuthotcpqueue[0];
					dulieuthotcpqueue.RemoveAt(0);
					
					if (tempdulieutho != null)
					{
						vByteMessage = addAll(vByteMessage, tempdulieutho.dulieu);
						Message message;
						bool ducac = true;
						while (ducac)
						{
							// A null result means the buffer does not yet hold a whole frame; the
							// bytes stay in vByteMessage and wait for the next chunk.
							message = getMessage(vByteMessage);
							if (message == null)
							{
								break;
							}
							else
							{
								
								// A frame spans 10 header bytes plus dodaidata, the on-wire
								// payload size, and any bytes after it become the new buffer. With
								// 25 buffered bytes and a frame whose dodaidata is 5, the first 15
								// are cut and 10 remain. If nothing remains, the buffer is cleared
								// and the loop ends.
								if (vByteMessage.Length > 10 + message.dodaidata)
								{
									byte[] temparray2 = new byte[vByteMessage.Length - 10 - message.dodaidata];
									Buffer.BlockCopy(vByteMessage, 10 + message.dodaidata, temparray2, 0, vByteMessage.Length - 10 - message.dodaidata);
									vByteMessage = temparray2;
								}
								else
								{
									ducac = false;
									vByteMessage = null;
								}
								// Bad frames are dropped only after being cut, so the next frame
								// still starts at the right offset.
								if (message.loi)
								{
									continue;
								}
								try
								{
									// TCP messages are marked as not UDP and given id -1; none are
									// acknowledged or checked for repeats.
									message.isudp = false;
									MessageObj mobj = new MessageObj(message, -1);
									
									lock (messagequeue)
									{
										messagequeue.Add(mobj);
									}
								}
								catch (Exception)
								{
								}
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Reassembles UDP chunks from dulieuthoqueue into frames the same way protcpmes does for
		/// TCP, then acknowledges, filters repeats and queues each good frame.
		/// </summary>
		public static void proudpmes()
		{
			lock (_lockerrevicemessageudp)
			{
				
				Dulieutho tempdulieutho = null;
				while (dulieuthoqueue.Count > 0)
				{
					tempdulieutho = dulieuthoqueue[0];
					dulieuthoqueue.RemoveAt(0);
					
					if (tempdulieutho != null)
					{
						vByteMessageUDP = addAll(vByteMessageUDP, tempdulieutho.dulieu);
						Message message;
						bool ducac = true;
						while (ducac)
						{
							message = getMessage(vByteMessageUDP);
							if (message == null)
							{
								break;
							}
							else
							{
								
								
								if (vByteMessageUDP.Length > 10 + message.dodaidata)
								{
									byte[] temparray2 = new byte[vByteMessageUDP.Length - 10 - message.dodaidata];
									Buffer.BlockCopy(vByteMessageUDP, 10 + message.dodaidata, temparray2, 0, vByteMessageUDP.Length - 10 - message.dodaidata);
									vByteMessageUDP = temparray2;
								}
								else
								{
									ducac = false;
									vByteMessageUDP = null;
								}
								if (message.loi)
								{
									continue;
								}
								// Any exception in this block, such as from a null session, drops
								// that frame and moves on; the buffer has already been cut past
								// it.
								try
								{
									// Every frame with an id of 0 or more is acknowledged before
									// the repeat check, so a repeated frame is acknowledged again
									// too.
									int idd = message.ID;
									if (idd >= 0) {
										session.itsMessenger.sendACKtoServer(session, idd);
									}
									// A frame goes on only if it has no id or its id is not yet in
									// lbytone; a repeated id is dropped after its acknowledgement.
									if(idd < 0 || !session.lbytone.ContainsKey(idd))
									{
										message.isudp = true;
										gui105 = nhan105;
										// Command 127 frames pass the acknowledgement but are
										// neither queued nor recorded in lbytone, so each repeat
										// of one is acknowledged and skipped the same way.
										if (message.getCmd() != 127)
										{
											if (idd >= 0)
											{
												// Recording the id is what makes later copies with
												// the same id be dropped; ContainsKey was checked
												// above, so Add never meets an existing key.
												session.lbytone.Add(idd, idd);
												MessageObj mobj = new MessageObj(message, idd);
												
												lock (messagequeue)
												{
													messagequeue.Add(mobj);
												}
											}
											else
											{
												// Frames with a negative id are queued every time,
												// with no repeat check.
												MessageObj mobj = new MessageObj(message, idd);
												
												lock (messagequeue)
												{
													messagequeue.Add(mobj);
												}
											}
										}
									}
								}
								catch (Exception)
								{
								}
							}
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Hands each queued message to session.itsMessenger.processMessage in arrival order. The
		/// lock on messagequeue is held for the whole drain, so the receive methods wait to add
		/// until every queued message has been processed.
		/// </summary>
		public static void treatmessage()
		{
			lock (messagequeue)
			{
				while (messagequeue.Count > 0)
				{
					MessageObj mobj = messagequeue[0];
					messagequeue.RemoveAt(0);
					session.itsMessenger.processMessage(mobj.message);
				}
			}
		}
		
		/// <summary>
		/// Frame: cmd (1 byte), compression flag (1 byte, 1 = QuickLZ), message id (4), payload
		/// size (4), then the payload. It returns null when the array holds less than a whole
		/// frame, or when anything else fails. A bad frame (a size out of range, or a payload that
		/// does not decompress) comes back with loi set, for callers to cut and drop.
		/// </summary>
		public static Message getMessage(byte[] array)
		{
			try {
				int pos = 0;
				
				// Each field is length-checked before it is read; a shortfall returns null, which
				// callers take as not yet complete.
				if (array.Length < pos + 1)
				{
					return null;
				}
				
				byte cmdID = array[pos];
				pos += 1;
				
				if (array.Length < pos + 1)
				{
					return null;
				}
				
				byte compressByte = array[pos];
				pos += 1;
				
				if (array.Length < pos + 4)
				{
					return null;
				}
				
				byte[] msgid = new byte[4];
				for (int j = 0; j < 4; j++) 
				{
					msgid[j] = array[pos];
					pos = pos + 1;
				}
				int msgidd = myIO.bytes2Int(msgid);
				
				if (array.Length < pos + 4)
				{
					return null;
				}
				
				byte[] sizes = new byte[4];
				for (int j = 0; j < 4; j++) 
				{
					sizes[j] = array[pos];
					pos = pos + 1;
				}
				int msgSize = myIO.bytes2Int(sizes);
				
				// A size that is negative or over 66000 is rejected as a bad frame: only its
				// header is dropped, as its end cannot be known.
				if (msgSize < 0 || msgSize > 66000)
				{
					return new Message(cmdID, new byte[0], msgidd, 0) { loi = true };
				}
				// The whole payload must be present: a 10-byte header with size 6 needs 16 bytes,
				// so a 14-byte array returns null.
				if (array.Length < pos + msgSize)
				{
					return null;
				}
				
				byte[] temp = new byte[msgSize];
				
				Buffer.BlockCopy(array, pos, temp, 0, msgSize);
				byte[] payload;
				// Only a flag value of exactly 1 means QuickLZ; any other value passes the payload
				// through unchanged.
				if (compressByte == 1)
				{
					try
					{
						payload = QuickLZ.decompress(temp);
					}
					catch (Exception)
					{
						// A decompression failure becomes null here, and a bad frame below,
						// instead of escaping as an exception.
						payload = null;
					}
				}
				else
				{
					payload = temp;
				}
				if (payload == null)
				{
					// A bad payload still carries temp.Length, so callers cut its header and
					// payload and resume at the next frame.
					return new Message(cmdID, new byte[0], msgidd, temp.Length) { loi = true };
				}
				// The fourth argument is the on-wire size, not the decompressed length, because
				// callers read it back as dodaidata to cut the frame from the buffer.
				return new Message(cmdID, payload, msgidd, temp.Length);
			} catch (Exception) {
				return null;
			}
		}
		
	}
}
