using System;
using System.Collections.Generic;

namespace UnityPluginForWindowsPhone
{
	/// <summary>
	/// A player as the server describes it: the logged-in one in ShareNetWork.player, or a table's
	/// players. ilogin is the login kind (0 Facebook, 1 account, 2 guest).
	/// </summary>
	public class Player
	{
		public int userid;
		public string nick;
		public string name;
		public int ilogin;
		public int idstick;
		public long vip;
		public long moneys;
		public long jewel;
		public long moneymax;
		public long moneyearn;
		public string shopstick = "1&1";
		public string thanhtich = string.Empty;
		public int numspin;
		public Record record;
		public long MaxXp;
		public long MaxOldXp;

		public Table table;
		public int tourId = -1;
		public int simpleplayId = -1;
		public bool simplepref;
		public int touridpref = -1;
		public int tableidpref = -1;
		public int idtournamentpref = -1;
		public bool iswaitvaolai;
		public int numvaolai;

		public int[] numwin = new int[5];
		public int[] sohuyhieutour = new int[5];
		public int[] sotrancanthangdedatdanhhieu = new int[5];
		public int[] sotrandanthangdatdanhhieu = new int[5];

		// friends and promotions stay null until the menu fetches them (it fetches only then)
		public List<friends> vFriends;
		public List<ThongTin> vThongtin = new List<ThongTin>();
		public List<KhuyenMai> vKhuyenMai;
		public List<Thuong> vThuong = new List<Thuong>();

		public Player(int userid, string nick, string name, long xp, int login, int idstick, long vip)
		{
			this.userid = userid;
			this.nick = nick;
			this.name = name;
			this.ilogin = login;
			this.idstick = idstick;
			this.vip = vip;
			record = new Record();
			record.xp = xp;
		}

		/// <summary>
		/// The level from the record's xp; MaxOldXp and MaxXp become the xp bounds of that level.
		/// </summary>
		public int getLevel()
		{
			int level = ShareNetWork.getLevel(record.getXp());
			MaxOldXp = level == 1 ? 0 : (level == 2 ? 1000 : nguongxp(level - 1));
			MaxXp = level == 1 ? 1000 : nguongxp(level);
			return level;
		}

		/// <summary>
		/// The level of another player, from the xp it was built with.
		/// </summary>
		public int getLevelOther()
		{
			return ShareNetWork.getLevel(record.getXp());
		}

		private static long nguongxp(int level)
		{
			return ((level * 5) + (level * (level + 1) / 2 - 1)) * 200;
		}
	}

	/// <summary>
	/// A player's record as the profile shows it.
	/// </summary>
	public class Record
	{
		public long xp, bestmoney, totalball, achievement;
		public int win, total, wintour, totaltour, winconsec;

		public long getXp() { return xp; }
		public long getBestmoney() { return bestmoney; }
		public int getWin() { return win; }
		public int getTotal() { return total; }
		public int getWintour() { return wintour; }
		public int getTotaltour() { return totaltour; }
		public int getWinconsec() { return winconsec; }
		public long getTotalball() { return totalball; }
		public long getAchievement() { return achievement; }
	}

	/// <summary>
	/// A table and the players at it: you is the local player, sale the opponent.
	/// </summary>
	public class Table
	{
		public List<Player> Listplayer = new List<Player>();
		public long money;
		public bool simple;
		public int tableId = -1;
		public int tourid;
		public int iwin;
		public Player you;
		public Player sale;
	}
}
