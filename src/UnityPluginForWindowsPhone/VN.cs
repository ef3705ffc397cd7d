/*
 * Holds the English texts shown to the player as public static string fields, grouped as rank
 * titles, VIP tier names and messages. The fields are neither const nor readonly, so any code can
 * replace a text at run time, and every reader then sees the last value assigned.
 */
namespace UnityPluginForWindowsPhone
{
	/// <summary>
	/// Texts that the scripts show in messages and labels (English), as LanguageScene holds the
	/// screens' own.
	/// </summary>
	public class VN
	{
		/// <summary>
		/// Fifteen rank titles, kept as separate fields rather than an array, so nothing here maps
		/// a level or index onto a title.
		/// </summary>
		public static string achiNewbie = "Newbie";
		public static string achiTraining = "Trainee";
		public static string achiBeginner = "Beginner";
		public static string achiStaff = "Staff";
		public static string achiProfessional = "Professional";
		public static string achiExpert = "Expert";
		public static string achiWarrior = "Warrior";
		public static string achiMaster = "Master";
		public static string achiSuperMaster = "Super Master";
		public static string achiGrandMaster = "Grand Master";
		public static string achiChampion = "Champion";
		public static string achiHero = "Hero";
		public static string achiKing = "King";
		public static string achiTitan = "Titan";
		public static string achiPoolGod = "Pool God";

		/// <summary>
		/// Six VIP tier names; the first names the plain, non-VIP tier.
		/// </summary>
		public static string vipbinhthuong = "Normal";
		public static string vipdong = "Bronze VIP";
		public static string vipbac = "Silver VIP";
		public static string vipvang = "Gold VIP";
		public static string vipkimcuong = "Diamond VIP";
		public static string vipbachkim = "Platinum VIP";

		public static string bancandangnhapdetieptucchoi = "You need to log in to keep playing.";
		public static string bankhongducapdothamgia = "Your level is too low to join.";
		public static string bankhongdutienthamgia = "You don't have enough money to join.";
		public static string doithukhongducapdothamgia = "Your opponent's level is too low to join.";
		/// <summary>
		/// Ends in a space, so a number appended to it stays apart: "Level " + 5 gives "Level 5".
		/// </summary>
		public static string capdo = "Level ";
		public static string chuaketnoimangvuilongketnoidesudung = "No network connection. Please connect to use the game.";
		public static string ketnoithatbai = "Connection failed.";
		public static string duongcohuyenao = "Magic cue";
		public static string gamebiadinhcao = "The top billiards game";
		public static string guimacachnhau1phut = "Please wait one minute between codes.";
		public static string invitesuccessandwaitforyourfriendaccept = "Invitation sent. Wait for your friend to accept.";
		public static string khach = "Guest";
		public static string masokhongderong = "The code must not be empty.";
		public static string nhanthuong = "Get reward";
		public static string nhanthuongthanhcong = "Reward received.";
		/// <summary>
		/// Starts with a space, so a count put before it reads "5 more minutes".
		/// </summary>
		public static string phutnua = " more minutes";
		/// <summary>
		/// Ends in a space, so whatever follows stays separated from the word.
		/// </summary>
		public static string thuong1daucach = "Reward ";
		/// <summary>
		/// Starts with a space and has no subject, so a name must be put in front of it.
		/// </summary>
		public static string vualencapnhan1kimcuong = " has just levelled up and received 1 diamond.";
		public static string vuilongthuchienlaithaotacsau10s = "Please try again in 10 seconds.";
		public static string xindoidongbo = "Please wait, synchronising.";
	}
}
