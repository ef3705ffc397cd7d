// The menu's part of the game server stand-in: what the menu, friends, inbox and profile screens
// send (57, 68, 78, 88, 90, 94, 99), what a login brings them (71 to 74) and the web services they
// read, answered from the accounts and from tin.json (news, user news, promotions, achievements
// and the gifts of a new account).
using System;
using System.Collections.Generic;
using System.IO;
using LitJson;
using UnityPluginForWindowsPhone;

public partial class GameServer
{
	public partial class TaiKhoan
	{
		public long bestmoney, totalball, achievement, moneyearn;
		public int win, total, wintour, totaltour, winconsec, numspin;
		public int[] numwin = new int[5];
		public List<int> banbe = new List<int>();
		// null until the first login hands out tin.json's gifts
		public List<Thuong> thuong;
	}

	public JsonData tin = JsonMapper.ToObject(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "tin.json")));
	/// <summary>A notice for the menu after each login, when not empty.</summary>
	public string thongbao = string.Empty, linkthongbao = string.Empty;
	/// <summary>The push notifications asked for, as "nguoigui|deviceId|roomname".</summary>
	public readonly List<string> daday = new List<string>();

	// each UDP message starts with the sender's userid, read again here
	partial void DangKyMenu()
	{
		xuly[57] = (k, m) => Gui(k, new Message(57));
		// the offline game's fee, as the menu asks for 50
		xuly[78] = (k, m) => k.taikhoan.moneys = Math.Max(0, k.taikhoan.moneys - 50);
		xuly[99] = (k, m) =>
		{
			Gui(k, new Message(99));
			k.taikhoan.ketnoi = null;
		};
		xuly[68] = NhanThuong;
		xuly[88] = MoiChoi;
		xuly[90] = KetBan;
		xuly[94] = (k, m) =>
		{
			myIO.readInt(m);
			TaiKhoan f = TimId(myIO.readInt(m));
			Gui(k, Tin(94, f.ketnoi != null ? f.idstick : 0, f.userid, f.moneys, f.moneyearn, f.bestmoney, f.totalball, f.achievement, f.win, f.total,
				f.winconsec, f.wintour, f.totaltour, f.vip, f.numwin[0], f.numwin[1], f.numwin[2], f.numwin[3], f.numwin[4]));
		};
		web["GetListFriendsOldVer"] = r =>
		{
			TaiKhoan t = TimNick(r);
			return JsonMapper.ToJson(t == null ? new List<Dictionary<string, string>>() : t.banbe.ConvertAll(id => BanBe(TimId(id))));
		};
		web["getInforPlayer"] = r =>
		{
			TaiKhoan t = TimId(int.Parse(Form(r)["userId"]));
			return t == null ? string.Empty : JsonMapper.ToJson(BanBe(t));
		};
		web["PushNotification"] = r =>
		{
			Dictionary<string, string> f = Form(r);
			daday.Add(f["nguoigui"] + "|" + f["deviceId"] + "|" + f["roomname"]);
			return "ok";
		};
		web["getThongTinGame"] = r => tin["thongtin"].ToJson();
		web["getThongTinUser"] = r =>
		{
			TaiKhoan t = TimNick(r);
			return t == null ? "[]" : tin["nguoidung"].ToJson().Replace("{name}", t.name);
		};
		web["getThanhTichUser"] = r =>
		{
			TaiKhoan t = TimNick(r);
			return t == null ? string.Empty : t.thanhtich;
		};
		web["getKhuyeMai"] = r => tin["khuyenmai"].ToJson();
	}

	/// <summary>
	/// The record, the rewards, the achievements and the notice, after the login reply.
	/// </summary>
	partial void SauDangNhap(KetNoi k, TaiKhoan t)
	{
		if (t.thuong == null)
		{
			t.thuong = new List<Thuong>();
			foreach (JsonData j in Ds(tin["thuong"]))
			{
				t.thuong.Add(new Thuong((int) j["id"], (string) j["title"], (string) j["idimage"], (long) j["money"], (long) j["jewel"]));
			}
		}
		Gui(k, Tin(71, t.bestmoney, t.win, t.total, t.wintour, t.totaltour, t.winconsec, t.totalball, t.achievement, t.numwin));
		Gui(k, TinDs(72, t.thuong.ConvertAll(a => new object[] { a.id, a.title, a.idimage, a.money, a.jewel })));
		Gui(k, TinDs(73, Ds(tin["thanhtich"]).ConvertAll(j => new object[] { (int) j["id"], (string) j["name"], (string) j["icon"], (int) j["number"], (long) j["money"] })));
		if (thongbao.Length > 0)
		{
			Gui(k, Tin(74, thongbao, linkthongbao));
		}
	}

	/// <summary>
	/// Grants bonus spins to a logged-in account: its menu opens the lucky box.
	/// </summary>
	public void TangLuotQuay(TaiKhoan t, int so)
	{
		lock (khoa)
		{
			t.numspin += so;
			Gui(t, Tin(70, t.numspin));
		}
	}

	// 68: the reward is credited only when the account holds it
	void NhanThuong(KetNoi k, Message m)
	{
		TaiKhoan t = k.taikhoan;
		myIO.readInt(m);
		int id = myIO.readInt(m);
		Thuong th = t.thuong == null ? null : t.thuong.Find(a => a.id == id);
		if (th == null)
		{
			Gui(k, Tin(68, (byte) 0, "This reward is not yours to claim."));
			return;
		}
		t.thuong.Remove(th);
		t.moneys += th.money;
		t.jewel += th.jewel;
		Gui(k, Tin(68, (byte) 1, t.moneys, t.jewel));
	}

	// 88: a friend with the room's fee is invited, online at once, offline through its device
	void MoiChoi(KetNoi k, Message m)
	{
		myIO.readInt(m);
		int phong = myIO.readByte(m);
		TaiKhoan f = TimId(myIO.readInt(m));
		string[] gia = giacuoc.Split('|')[0].Split(':');
		long phi = phong < gia.Length ? long.Parse(gia[phong]) * 1000 : 10000;
		if (f == null || !k.taikhoan.banbe.Contains(f.userid))
		{
			Gui(k, Tin(88, (byte) 0, "Only your friends can be invited."));
		}
		else if (f.moneys < phi)
		{
			Gui(k, Tin(88, (byte) 0, f.name + " has not enough money for this room."));
		}
		else if (f.ketnoi != null)
		{
			Gui(k, Tin(88, (byte) 1));
		}
		else
		{
			Gui(k, Tin(88, (byte) 2, f.deviceid, phong));
		}
	}

	// 90: op 1 adds the player of that id, op 0 drops the friend of that nick, on both lists
	void KetBan(KetNoi k, Message m)
	{
		TaiKhoan t = k.taikhoan;
		myIO.readInt(m);
		byte thaotac = myIO.readByte(m);
		string nick = myIO.readString(m);
		TaiKhoan f = thaotac == 1 ? TimId(myIO.readInt(m)) : taikhoan.Find(a => a.nick == nick && t.banbe.Contains(a.userid));
		if (f == null || f == t)
		{
			Gui(k, Tin(90, "No such player."));
		}
		else if (thaotac == 0)
		{
			t.banbe.Remove(f.userid);
			f.banbe.Remove(t.userid);
			Gui(k, Tin(90, (f.name ?? f.nick) + " is no longer your friend."));
		}
		else if (t.banbe.Contains(f.userid))
		{
			Gui(k, Tin(90, (f.name ?? f.nick) + " is already your friend."));
		}
		else
		{
			t.banbe.Add(f.userid);
			f.banbe.Add(t.userid);
			Gui(k, Tin(90, (f.name ?? f.nick) + " is now your friend."));
		}
	}

	TaiKhoan TimId(int userid)
	{
		return taikhoan.Find(a => a.userid == userid);
	}

	TaiKhoan TimNick(System.Net.HttpListenerRequest r)
	{
		string nick;
		Form(r).TryGetValue("nick", out nick);
		return taikhoan.Find(a => a.nick == nick);
	}

	// a player as GetListFriendsOldVer and getInforPlayer write one
	static Dictionary<string, string> BanBe(TaiKhoan t)
	{
		return new Dictionary<string, string>
		{
			{ "userId", "" + t.userid }, { "nick", t.nick }, { "name", t.name }, { "xp", "" + t.xp },
			{ "achievement", "" + t.achievement }, { "iLogin", "" + t.ilogin }, { "vip", "" + t.vip },
		};
	}

	static List<JsonData> Ds(JsonData mang)
	{
		List<JsonData> ds = new List<JsonData>();
		for (int i = 0; i < mang.Count; i++) ds.Add(mang[i]);
		return ds;
	}

	// a count and then each row's values, as the Messenger reads 72 and 73
	static Message TinDs(int cmd, List<object[]> dong)
	{
		Message m = new Message(cmd);
		myIO.writeShort(dong.Count, m);
		foreach (object[] d in dong)
		{
			foreach (object v in d) Messenger.ghi(v, m);
		}
		return m;
	}
}
