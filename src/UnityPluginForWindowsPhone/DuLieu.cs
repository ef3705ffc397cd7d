namespace UnityPluginForWindowsPhone
{
	/// <summary>
	/// A friend as GetListFriendsOldVer and getInforPlayer describe it.
	/// </summary>
	public class friends
	{
		public int userid;
		public string nick, name;
		public long xp, achievement, vip;
		public int ilogin;

		public friends(int userid, string nick, string name, long xp, long achievement, int ilogin, long vip)
		{
			this.userid = userid;
			this.nick = nick;
			this.name = name;
			this.xp = xp;
			this.achievement = achievement;
			this.ilogin = ilogin;
			this.vip = vip;
		}
	}

	/// <summary>
	/// A news item; hot is its badge, taken from the loai it is built with (0 none, 1 hot, 2 new).
	/// </summary>
	public class ThongTin
	{
		public int id, hot;
		public string title, content;

		public ThongTin(int id, int loai, string title, string content)
		{
			this.id = id;
			hot = loai;
			this.title = title;
			this.content = content;
		}
	}

	/// <summary>
	/// A promotion: value is the bonus in percent on the shop's prices.
	/// </summary>
	public class KhuyenMai
	{
		public int id, hot, value;
		public string content, image, details;

		public KhuyenMai(int id, int hot, int value, string content, string image, string details)
		{
			this.id = id;
			this.hot = hot;
			this.value = value;
			this.content = content;
			this.image = image;
			this.details = details;
		}
	}

	/// <summary>
	/// A reward waiting to be claimed.
	/// </summary>
	public class Thuong
	{
		public int id;
		public string title, idimage;
		public long money, jewel;

		public Thuong(int id, string title, string idimage, long money, long jewel)
		{
			this.id = id;
			this.title = title;
			this.idimage = idimage;
			this.money = money;
			this.jewel = jewel;
		}
	}

	/// <summary>
	/// An achievement step: number is the count it asks for, money its reward.
	/// </summary>
	public class ThanhTich
	{
		public int id, number;
		public string name, icon;
		public long money;

		public ThanhTich(int id, string name, string icon, int number, long money)
		{
			this.id = id;
			this.name = name;
			this.icon = icon;
			this.number = number;
			this.money = money;
		}
	}

	/// <summary>
	/// A cue of the data_stick resource.
	/// </summary>
	public class OStick
	{
		public int id, sucmanh, duongdan, doxoay, level;
		public string name, image;
		public long money, jewel;

		public OStick(int id, string name, long money, long jewel, string image, int sucmanh, int duongdan, int doxoay, int level)
		{
			this.id = id;
			this.name = name;
			this.money = money;
			this.jewel = jewel;
			this.image = image;
			this.sucmanh = sucmanh;
			this.duongdan = duongdan;
			this.doxoay = doxoay;
			this.level = level;
		}
	}

	/// <summary>
	/// A row of the daily tournament ranking; nothing in these scripts fills it.
	/// </summary>
	public class rankdailytournament
	{
	}
}
