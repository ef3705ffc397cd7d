// Stand-in for the game server and its web services (the real ones are not here). It serves TCP
// and UDP on one port of 127.0.0.1 with the client's frames (cmd | quicklz | id | len | payload),
// built on the project's Message and myIO, and answers as Messenger.cs's table lays out. It keeps
// its accounts in memory and holds no game logic beyond what the requests need. The web part
// answers the URLs the scripts name (their hosts pointed here by the host's WWW setting).
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityPluginForWindowsPhone;

public partial class GameServer
{
	/// <summary>
	/// One account as the server keeps it; ilogin is the login kind (0 Facebook, 1 account, 2 guest).
	/// </summary>
	public partial class TaiKhoan
	{
		public int userid;
		public string nick, name, pass, deviceid = string.Empty;
		public int ilogin, idstick = 1;
		public long xp, vip, moneys = 10000, jewel;
		public string shopstick = "1&1", thanhtich = string.Empty;
		public KetNoi ketnoi;
	}

	/// <summary>
	/// Where a request came from: a TCP connection, or a UDP endpoint (tcp null).
	/// </summary>
	public class KetNoi
	{
		public Socket tcp;
		public IPEndPoint udp;
		public TaiKhoan taikhoan;
		public byte[] dem;
	}

	public readonly int port, webport;
	public readonly List<TaiKhoan> taikhoan = new List<TaiKhoan>();
	public string giacuoc = "1:5:10:20:50:250:1000|2:5:10:20:25|12:80:160:320:400|1:2:3:4";
	/// <summary>Settings: the oldest client version let in, and minutes of maintenance (0 none).</summary>
	public int phienbantoithieu = Env("GAMESERVER_MIN_VERSION");
	public int baotri = Env("GAMESERVER_MAINTENANCE");
	/// <summary>Unfinished matches by nick (a setting "nick:kind,..." or a test's call): kind 1 and
	/// 2 a match to resume (17 of that kind), 3 one against a virtual user.</summary>
	public readonly Dictionary<string, int> tranchuaxong = new Dictionary<string, int>();

	readonly object khoa = new object();
	readonly Dictionary<int, Action<KetNoi, Message>> xuly = new Dictionary<int, Action<KetNoi, Message>>();
	readonly Dictionary<string, Func<HttpListenerRequest, object>> web = new Dictionary<string, Func<HttpListenerRequest, object>>();
	readonly Dictionary<int, IPEndPoint> udptheouser = new Dictionary<int, IPEndPoint>();
	readonly List<Socket> ketnoitcp = new List<Socket>();
	TcpListener tcp;
	UdpClient udp;
	HttpListener http;
	volatile bool dung;

	public static int Main(string[] args)
	{
		GameServer s = new GameServer(args.Length > 0 ? int.Parse(args[0]) : 19190, args.Length > 1 ? int.Parse(args[1]) : 8090);
		s.Start();
		Console.WriteLine("[server] game port " + s.port + ", web port " + s.webport);
		// lines on standard input: notice TEXT|LINK, spins NICK N, away NICK, back NICK; only from a
		// pipe or file, as reading a terminal stops a server started with & in it
		string l;
		while (Console.IsInputRedirected && (l = Console.ReadLine()) != null)
		{
			s.Lenh(l.Trim());
		}
		Thread.Sleep(Timeout.Infinite);
		return 0;
	}

	/// <summary>
	/// One line typed on the server: what otherwise only a test's call sends.
	/// </summary>
	void Lenh(string l)
	{
		string[] w = l.Split(' ');
		int so = 0;
		lock (khoa)
		{
			TaiKhoan t = w.Length > 1 ? taikhoan.Find(a => a.nick == w[1]) : null;
			if (w[0] == "notice")
			{
				// kept for each later login, and sent now to the accounts logged in
				string[] tb = l.Substring(6).Trim().Split(new[] { '|' }, 2);
				thongbao = tb[0];
				linkthongbao = tb.Length > 1 ? tb[1] : string.Empty;
				foreach (TaiKhoan a in taikhoan) Gui(a, Tin(74, thongbao, linkthongbao));
			}
			else if (w[0] == "spins" && t != null && w.Length > 2 && int.TryParse(w[2], out so))
			{
				TangLuotQuay(t, so);
			}
			else if ((w[0] == "away" || w[0] == "back") && t != null)
			{
				DoiThu(t.nick, w[0] == "back");
			}
			else
			{
				Console.WriteLine("[server] ? " + l);
				return;
			}
		}
		Console.WriteLine("[server] " + l);
	}

	public GameServer(int port, int webport)
	{
		this.port = port;
		this.webport = webport;
		xuly[105] = (k, m) => Gui(k, new Message(105));
		xuly[100] = (k, m) => { };
		xuly[1] = DangNhap;
		xuly[3] = DangKy;
		xuly[79] = (k, m) => { myIO.readInt(m); if (k.taikhoan != null) k.taikhoan.moneys = myIO.readLong(m); };
		foreach (string s in (Environment.GetEnvironmentVariable("GAMESERVER_RESUME") ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
		{
			tranchuaxong[s.Split(':')[0]] = int.Parse(s.Split(':')[1]);
		}
		// A small picture for the avatar URLs.
		web["picture"] = r => Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8BQDwAEhQGAhKmMIQAAAABJRU5ErkJggg==");
		web["readContent2"] = r => "127.0.0.1:" + port + "|" + giacuoc;
		web["readFile.jsp"] = r => "127.0.0.1:" + port;
		DangKyMenu();
		DangKyShop();
		DangKyTran();
	}

	partial void DangKyMenu();
	partial void DangKyShop();
	partial void DangKyTran();

	static int Env(string ten)
	{
		int v;
		return int.TryParse(Environment.GetEnvironmentVariable(ten), out v) ? v : 0;
	}

	public void Start()
	{
		tcp = new TcpListener(IPAddress.Loopback, port);
		tcp.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
		tcp.Start();
		udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, port));
		http = new HttpListener();
		http.Prefixes.Add("http://127.0.0.1:" + webport + "/");
		http.Start();
		new Thread(NhanTCP) { IsBackground = true }.Start();
		new Thread(NhanUDP) { IsBackground = true }.Start();
		new Thread(NhanWeb) { IsBackground = true }.Start();
	}

	public void Stop()
	{
		dung = true;
		tcp.Stop();
		udp.Close();
		http.Close();
		lock (khoa)
		{
			foreach (Socket s in ketnoitcp) s.Close();
		}
	}

	void NhanTCP()
	{
		while (!dung)
		{
			Socket s;
			try { s = tcp.AcceptSocket(); } catch (Exception) { return; }
			KetNoi k = new KetNoi { tcp = s };
			lock (khoa) ketnoitcp.Add(s);
			new Thread(() =>
			{
				byte[] b = new byte[8192];
				try
				{
					int n;
					while ((n = s.Receive(b)) > 0)
					{
						byte[] chunk = new byte[n];
						Buffer.BlockCopy(b, 0, chunk, 0, n);
						k.dem = ShareNetWork.addAll(k.dem, chunk);
						Message m;
						while (k.dem != null && (m = ShareNetWork.getMessage(k.dem)) != null)
						{
							int dai = 10 + m.dodaidata;
							byte[] con = new byte[k.dem.Length - dai];
							Buffer.BlockCopy(k.dem, dai, con, 0, con.Length);
							k.dem = con.Length > 0 ? con : null;
							if (!m.loi) XuLy(k, m);
						}
					}
				}
				catch (Exception) { }
				lock (khoa) { MatKetNoi(k); }
			}) { IsBackground = true }.Start();
		}
	}

	void NhanUDP()
	{
		while (!dung)
		{
			IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
			byte[] b;
			try { b = udp.Receive(ref from); } catch (Exception) { if (dung) return; continue; }
			Message m = ShareNetWork.getMessage(b);
			if (m == null || m.loi) continue;
			if (m.ID >= 0)
			{
				Message ack = new Message(100);
				myIO.writeInt(m.ID, ack);
				GuiUDP(from, ack);
			}
			XuLy(new KetNoi { udp = from }, m);
		}
	}

	void XuLy(KetNoi k, Message m)
	{
		Action<KetNoi, Message> f;
		lock (khoa)
		{
			if (k.udp != null && m.getCmd() != 100)
			{
				// The client's UDP messages start with its userid, as 105 and 79 do.
				int userid = myIO.readInt(m);
				udptheouser[userid] = k.udp;
				k.taikhoan = taikhoan.Find(t => t.userid == userid);
				m = new Message(m.getCmd(), m.getBuffer().getData(), m.ID, m.dodaidata);
			}
			Console.WriteLine("[server] cmd " + m.getCmd() + (k.udp != null ? " udp" : " tcp") + (k.taikhoan != null ? " from " + k.taikhoan.nick : string.Empty));
			if (xuly.TryGetValue(m.getCmd(), out f))
			{
				try { f(k, m); } catch (Exception e) { Console.WriteLine("[server] cmd " + m.getCmd() + ": " + e.Message); }
			}
		}
	}

	void MatKetNoi(KetNoi k)
	{
		if (k.taikhoan != null && k.taikhoan.ketnoi == k)
		{
			k.taikhoan.ketnoi = null;
		}
	}

	/// <summary>
	/// Sends a message back the way the request came: over TCP, or over UDP without an ack id.
	/// </summary>
	public void Gui(KetNoi k, Message m)
	{
		if (k.tcp == null)
		{
			GuiUDP(k.udp, m);
			return;
		}
		try { k.tcp.Send(Frame(m, -2)); } catch (Exception) { }
	}

	/// <summary>
	/// Sends to an account's TCP connection, if it is logged in.
	/// </summary>
	public void Gui(TaiKhoan t, Message m)
	{
		if (t.ketnoi != null) Gui(t.ketnoi, m);
	}

	void GuiUDP(IPEndPoint ep, Message m)
	{
		byte[] f = Frame(m, -1);
		try { udp.Send(f, f.Length, ep); } catch (Exception) { }
	}

	static byte[] Frame(Message m, int id)
	{
		byte[] data = m.getBuffer().getData();
		byte[] nen = QuickLZ.compress(data, 3);
		byte quicklz = 1;
		if (nen.Length > data.Length)
		{
			nen = data;
			quicklz = 0;
		}
		byte[] f = new byte[10 + nen.Length];
		f[0] = m.getCmd();
		f[1] = quicklz;
		Buffer.BlockCopy(myIO.int2Bytes(id), 0, f, 2, 4);
		Buffer.BlockCopy(myIO.int2Bytes(nen.Length), 0, f, 6, 4);
		Buffer.BlockCopy(nen, 0, f, 10, nen.Length);
		return f;
	}

	/// <summary>
	/// A message whose payload is the values in order, as Messenger.ghi writes them.
	/// </summary>
	public static Message Tin(int cmd, params object[] values)
	{
		Message m = new Message(cmd);
		foreach (object v in values) Messenger.ghi(v, m);
		return m;
	}

	void NhanWeb()
	{
		while (!dung)
		{
			HttpListenerContext c;
			try { c = http.GetContext(); } catch (Exception) { return; }
			string path = c.Request.Url.AbsolutePath;
			string ten = path.Substring(path.LastIndexOf('/') + 1);
			Func<HttpListenerRequest, object> f;
			object tl = null;
			lock (khoa)
			{
				if (!web.TryGetValue(ten, out f) && path.EndsWith("/picture")) web.TryGetValue("picture", out f);
				try { tl = f == null ? null : f(c.Request); } catch (Exception e) { Console.WriteLine("[server] web " + ten + ": " + e.Message); }
			}
			Console.WriteLine("[server] web " + path);
			byte[] b = tl as byte[] ?? Encoding.UTF8.GetBytes(tl as string ?? string.Empty);
			c.Response.StatusCode = tl == null ? 404 : 200;
			try { c.Response.OutputStream.Write(b, 0, b.Length); c.Response.Close(); } catch (Exception) { }
		}
	}

	/// <summary>
	/// The POSTed form fields, or the query's.
	/// </summary>
	public static Dictionary<string, string> Form(HttpListenerRequest r)
	{
		string s = r.Url.Query.TrimStart('?');
		if (r.HasEntityBody)
		{
			s = new System.IO.StreamReader(r.InputStream).ReadToEnd();
		}
		Dictionary<string, string> d = new Dictionary<string, string>();
		foreach (string kv in s.Split('&'))
		{
			int i = kv.IndexOf('=');
			if (i > 0) d[Uri.UnescapeDataString(kv.Substring(0, i))] = Uri.UnescapeDataString(kv.Substring(i + 1).Replace('+', ' '));
		}
		return d;
	}

	void DangKy(KetNoi k, Message m)
	{
		myIO.readByte(m);
		string phienban = myIO.readString(m);
		for (int i = 0; i < 4; i++) myIO.readString(m);
		string uid = myIO.readString(m), pass = myIO.readString(m), repass = myIO.readString(m);
		if (int.Parse(phienban.Split(':', '#')[1]) < phienbantoithieu)
		{
			Gui(k, Tin(4, "http://game-site.example/update"));
		}
		else if (taikhoan.Exists(t => t.nick == uid))
		{
			Gui(k, Tin(3, "The account " + uid + " is already taken."));
		}
		else if (uid.Length == 0 || pass.Length == 0 || pass != repass)
		{
			Gui(k, Tin(3, "The passwords do not match."));
		}
		else
		{
			VaoGame(k, TaoTaiKhoan(uid, uid, pass, 1), "Registered and logged in as " + uid + ".");
		}
	}

	public TaiKhoan TaoTaiKhoan(string nick, string name, string pass, int ilogin)
	{
		TaiKhoan t = new TaiKhoan { userid = taikhoan.Count + 1, nick = nick, name = name, pass = pass, ilogin = ilogin };
		taikhoan.Add(t);
		return t;
	}

	void DangNhap(KetNoi k, Message m)
	{
		byte kieu = myIO.readByte(m);
		string phienban = myIO.readString(m);
		myIO.readString(m);
		myIO.readString(m);
		myIO.readByte(m);
		string device = myIO.readString(m);
		myIO.readString(m);
		if (baotri > 0)
		{
			Gui(k, Tin(7, baotri));
			return;
		}
		if (int.Parse(phienban.Split(':', '#')[1]) < phienbantoithieu)
		{
			Gui(k, Tin(4, "http://game-site.example/update"));
			return;
		}
		TaiKhoan t;
		if (kieu == 1)
		{
			string uid = myIO.readString(m), pass = myIO.readString(m);
			t = taikhoan.Find(a => a.ilogin == 1 && a.nick == uid);
			if (t == null || t.pass != pass)
			{
				Gui(k, Tin(1, (byte) 0, "Wrong account or password."));
				return;
			}
		}
		else if (kieu == 0)
		{
			string fbid = myIO.readString(m), fbname = myIO.readString(m);
			t = taikhoan.Find(a => a.ilogin == 0 && a.nick == fbid) ?? TaoTaiKhoan(fbid, fbname, string.Empty, 0);
		}
		else
		{
			t = taikhoan.Find(a => a.ilogin == 2 && a.deviceid == device) ?? TaoTaiKhoan("guest" + (taikhoan.Count + 1), "Guest " + (taikhoan.Count + 1), string.Empty, 2);
		}
		if (t.ketnoi != null && t.ketnoi != k)
		{
			Gui(k, Tin(6, "The account " + t.nick + " is already playing on another device."));
			return;
		}
		t.deviceid = device;
		VaoGame(k, t, "Welcome, " + t.name + ".");
	}

	/// <summary>
	/// The login reply and then what LoginControl waits for after it: cmd 55 saying whether a
	/// match is to be resumed.
	/// </summary>
	void VaoGame(KetNoi k, TaiKhoan t, string mess)
	{
		k.taikhoan = t;
		t.ketnoi = k;
		Gui(k, Tin(1, (byte) 1, t.userid, t.nick, t.name, t.xp, t.ilogin, t.idstick, t.vip, t.moneys, t.jewel, t.moneys, 0L, t.shopstick, t.thanhtich, 0, mess));
		SauDangNhap(k, t);
		int tran;
		if (!tranchuaxong.TryGetValue(t.nick, out tran))
		{
			Gui(k, Tin(55, (byte) 0));
		}
		else if (tran == 3)
		{
			Gui(k, Tin(55, TranDo(t, typeof(disvaolaiListner), "playwithuservirtual", (byte) 2)));
		}
		else
		{
			Gui(k, Tin(55, (byte) 1));
			string ten = tran == 1 ? "donereconnectstartgame" : "donereconnectstartgamecase2";
			Gui(k, Tin(17, TranDo(t, tran == 1 ? typeof(reconnectstartgameListener) : typeof(reconnectstartgamecase2Listener), ten, (byte) tran)));
		}
	}

	/// <summary>
	/// The state of an unfinished match, as the listener method's parameters name it: the account
	/// against a virtual opponent, at the start of its turn; everything else zero or empty.
	/// </summary>
	object[] TranDo(TaiKhoan t, Type listener, string ten, byte kieu)
	{
		List<object> v = new List<object> { kieu };
		foreach (System.Reflection.ParameterInfo p in listener.GetMethod(ten).GetParameters())
		{
			Type pt = p.ParameterType;
			object o = pt.IsArray ? Array.CreateInstance(pt.GetElementType(), 0) : pt == typeof(string) ? string.Empty : Activator.CreateInstance(pt);
			switch (p.Name)
			{
				case "ssl": case "sml": case "nick1": o = t.nick; break;
				case "name1": o = t.name; break;
				case "userid1": o = t.userid; break;
				case "xp1": o = t.xp; break;
				case "login1": o = t.ilogin; break;
				case "idstick1": case "idstick2": o = t.idstick; break;
				case "nick2": case "sl": o = "virtual"; break;
				case "name2": o = "Virtual Player"; break;
				case "userid2": o = 0; break;
				case "money": o = 1000L; break;
				case "simple": case "sishootable": case "sisnewshot": o = true; break;
				case "sxtimeline": o = 30f; break;
			}
			v.Add(o);
		}
		return v.ToArray();
	}

	/// <summary>
	/// What the other parts of the stand-in send right after a login reply.
	/// </summary>
	partial void SauDangNhap(KetNoi k, TaiKhoan t);
}
