/*
 * Holds the English text shown by the game's screens and dialogs as public static string fields of
 * one class, so callers read them as LanguageScene.name without creating an instance. The fields
 * are not readonly, so any code can replace a text at run time. Most are fixed literals; only
 * about is built from other values, once, when the static fields are initialized. Multi-line texts
 * use \n line breaks, and the rule texts follow a pattern of section headings, each followed by
 * lines that start with a dash.
 */
using System;
using System.Net.Sockets;

namespace UnityPluginForWindowsPhone
{
	/// <summary>
	/// Nothing here depends on an instance; the class only groups the static texts.
	/// </summary>
	public class LanguageScene
	{
		/// <summary>
		/// The constructor is empty, so an instance carries no state of its own.
		/// </summary>
		public LanguageScene ()
		{
		}

		public static string about = "Version: "+channelCode.phienbanbuild+"\n\nDate of update: "+channelCode.ngaycapnhat+"\n\nVersion code: "+channelCode.vcode+"\n\nSize: 43Mb"+"\n\n"+"Languge: English\n\nDevelopers: G-Studio\n\n2014 Copyright";



		/// <summary>
		/// These seven texts, down to itemlydokhac, share the item prefix and read as choices
		/// answering the reasons prompt in readsonsfeedback. itemghet has two spaces before
		/// billiard, which shows as written.
		/// </summary>
		public static string itemthich = "I Like billiard pro";
		public static string itemghet = "I hate  billiard pro";  
		public static string itemcantrogiup = "I need help";
		public static string itemkhongvochoidc = "I'm not into playing";
		public static string itemthongbaoloi = "Report a bug.";
		public static string itemgopynangcap = "Comments Upgrade game.";
		public static string itemlydokhac = "Other reasons.";
		/// <summary>
		/// Labels for the sign-in form; login and register are upper-case, while account, password
		/// and remembertlogin are not.
		/// </summary>
		public static string login = "LOGIN"; 
		public static string account = "Account"; 
		public static string password = "Password";
		public static string remembertlogin = "Remember account";
		public static string register = "REGISTER";

		public static string retypepass = "Retype password";
		public static string inputaccounthere = "Input account here";
		public static string inputpasswordhere = "Input password here";
		/// <summary>
		/// entryfee50 has its amount fixed in the text, unlike entryfee further down, which stops
		/// at the colon and so needs a value put after it wherever it is shown.
		/// </summary>
		public static string gamemode = "GAME MODE"; 
		public static string entryfee50 = "Entry fee: 50";

		/// <summary>
		/// Three feedback form texts: two headings ending in a colon, then a prompt for the
		/// content.
		/// </summary>
		public static string readsonsfeedback = "Reasons Feedback:";
		public static string contentfeedback = "Content Feedback:";
		public static string enteryourfeedback = "Enter your content";

		public static string moiban = "Invite";
		public static string nhanngay= "Reward";
		public static string thanhtich= "Achievement";


		//nhan thuong
		public static string nhanthuong= "Get Reward";
		public static string gopy= "Comments";
		public static string lbshop= "Shop";
		public static string lbrank= "Rank";
		public static string lbhienthiloimoi= "Show next invitation";

		/// <summary>
		/// lbtattaygame is upper-case, and the wording of lballgoldtattay matches the all-in rule
		/// in hcm, where the winnings are the whole coin balance of the player with fewer coins.
		/// </summary>
		public static string lbtattaygame= "ALL-IN GAME"; 
		public static string lballgoldtattay= "All Gold";


		/// <summary>
		/// inviteplaydialog starts in lower case and has no subject, so on its own it is a sentence
		/// fragment.
		/// </summary>
		public static string inviteplaydialog = "invited to play";
		/// <summary>
		/// prize, like entryfee below, ends at the colon, with no amount in the text.
		/// </summary>
		public static string prize = "Prize:";
		public static string playersonline = "Players online";

		public static string entryfee = "Entry fee:";
		/// <summary>
		/// Game type labels. callpocket holds exactly the same text as callpocketon8ball, so
		/// changing one does not change what the other shows.
		/// </summary>
		public static string typegame8ball = "Type game: 8 ball";
		public static string callpocketon8ball = "Call Pocket on 8 ball";
		public static string callpocket = "Call Pocket on 8 ball";
		public static string standard = "Standard";
		/// <summary>
		/// The two no-guideline labels differ only in the words on 8 ball.
		/// </summary>
		public static string callpocketon8ballnoguiline = "Call Pocket on 8 ball - No guideline";
		public static string callpocketnoguideline = "Call Pocket - No guideline";


		//luat tourrament
		public static string hcm = "All in:\n-This is an ''All in'' match, the winnings will be the entire coin balance of the player with the least coins.\nWinning:\n-Pot the 8 ball after potting all your balls\n-Win 2/3 games to win the match\nLosing:\n-Potting the 8 ball before your own balls are potted\n-Potting the cue ball and the 8 ball together";
		/// <summary>
		/// Plain rules with no pocket call; unlike hcm, its headings have no colons after them.
		/// </summary>
		public static string hanoi = "Winning\n-Pot the 8 ball after potting all your balls\nLosing\n-Potting the 8 ball before your own balls are cleared.\n-Potting the cue ball and the 8 ball together";
		/// <summary>
		/// moscow lists No guide line under its winning heading and adds a foul section. tokyo
		/// below keeps the same losing and foul lines but also requires clearing your own balls
		/// first.
		/// </summary>
		public static string moscow =	"Winning\n-Pot the 8 ball in the chosen pocket\n-No guide line\nLosing\n-Potting the 8 ball before your own balls are cleared.\n-Potting the cue ball and the 8 ball together\n-Potting the 8 ball into any pocket other than the chosen one\nFoul\n-Any of your ball enter a different pocket than the chosen pocket first";
		public static string tokyo =	"Winning\n-Pot the 8 ball after potting all your balls\n-Pot the 8 ball in the chosen pocket\nLosing\n-Potting the 8 ball before your own balls are cleared.\n-Potting the cue ball and the 8 ball together\n-Potting the 8 ball into any pocket other than the chosen one\nFoul\n-Any of your ball enter a different pocket than the chosen pocket first";
		/// <summary>
		/// vietnamtour and chinatour differ only in the capital L of Game Losing. germantour and
		/// americatour hold identical text, so an edit to one must be repeated in the other if both
		/// should match.
		/// </summary>
		public static string vietnamtour = "Tournament winning:\n- Win all the games of the tournament \nGame winning:\n-Pot the 8 ball after potting all your balls\nGame Losing:\n-Potting the 8 ball before your own balls are cleared.\n-Potting the cue ball and the 8 ball together";
		public static string chinatour = "Tournament winning:\n- Win all the games of the tournament \nGame winning:\n-Pot the 8 ball after potting all your balls\nGame losing:\n-Potting the 8 ball before your own balls are cleared.\n-Potting the cue ball and the 8 ball together";
		public static string germantour = 	"Tournament winning:\n- Win all the games of the tournament \nGame winning\n-Pot the 8 ball after potting all your balls\n-Pot the 8 ball in the chosen pocket\nGame losing\n-Potting the 8 ball before your own balls are cleared.\n-Potting the cue ball and the 8 ball together\n-Potting the 8 ball into any pocket other than the chosen one\nFoul in game\n-Any of your ball enter a different pocket than the chosen pocket first";
		public static string americatour =	"Tournament winning:\n- Win all the games of the tournament \nGame winning\n-Pot the 8 ball after potting all your balls\n-Pot the 8 ball in the chosen pocket\nGame losing\n-Potting the 8 ball before your own balls are cleared.\n-Potting the cue ball and the 8 ball together\n-Potting the 8 ball into any pocket other than the chosen one\nFoul in game\n-Any of your ball enter a different pocket than the chosen pocket first";

		/// <summary>
		/// Short labels for the three shot controls.
		/// </summary>
		public static string force = "Force";
		public static string aim = "Aim";
		public static string spin = "Spin";
		/// <summary>
		/// Texts about VIP points and buying currency; the VIP tier names themselves come from VN,
		/// through ShareNetWork.getNameVip.
		/// </summary>
		public static string earnvippointsbuypurchasingdiamondsorgold = "Earn VIP points by purchasing Diamonds or Gold";
		public static string youare = "You are";
		public static string vippoint = "VIP point";
		public static string buygolds = "Buy Golds";
		public static string buydiamond = "Buy Diamond";
		public static string freegold = "Free Golds";
		public static string nofriend = "No Friends";
		/// <summary>
		/// Upper-case labels from numberhoa to inviteplayhoa; achievementhoa holds RANK, not a word
		/// matching its name.
		/// </summary>
		public static string numberhoa = "NUMBER";
		public static string playernamehoa = "PLAYER NAME";
		public static string levelhoa = "LEVEL";
		public static string achievementhoa = "RANK";
		public static string inviteplayhoa = "INVITE PLAY";
		/// <summary>
		/// noreward keeps its mixed-case ReWard exactly as written.
		/// </summary>
		public static string noreward = "No ReWard!";
		public static string nopromotion = "No Promotion!";
		public static string shareappswithyourfriend = "Share apps with your friends";

		/// <summary>
		/// Settings texts. cahngepasssetting is the upper-case counterpart of changepassword and
		/// sits with the three password field labels after it.
		/// </summary>
		public static string loginfacebook = "Login facebook";
		public static string loginzalravan = "Login Zalravan";
		public static string loginguestaccount = "Login guest account";
		public static string changepassword = "Change Password";
		public static string moregame = "More game";
		public static string help = "Help";
		public static string sound = "Sound";
		public static string showinvitationtoplay = "Show invitation to play";
		public static string cahngepasssetting = "CHANGE PASSWORD";
		public static string oldpasssetting = "Old PassWord";
		public static string newpasssetting = "New PassWord";
		public static string retynewpasssetting = "Retype PassWord";
		/// <summary>
		/// rank ends in a colon, unlike lbrank and level, so it expects a value after it.
		/// </summary>
		public static string rank = "Rank:";

		/// <summary>
		/// Statistic labels, each ending in a colon, except newestfriends, which has none.
		/// </summary>
		public static string totalwinnings = "Total winnings:";
		public static string earnwinnings = "Earn winnings:";
		public static string winthebiggest = "Win the biggest:";
		public static string tournamentwon = "Tournament won:";
		public static string gamewon = "Game won:";
		public static string winpercentage = "Win percentage:";
		public static string winstreak = "Win streak:";
		public static string ballsintothehole = "Balls into the hole:";
		public static string newestfriends = "Newest friends";
		public static string newestachievement = "Newest achievement:";

		public static string playvswinhoa = "PLAY & WIN";
		public static string tournamenthoa = "TOURNAMENT";
		public static string winningshoa = "WINNINGS";

		public static string timeremaininghoa = "TIME REMAINING";
		public static string top3awards = "Top 3 Awards";
		public static string tophoa = "TOP";

		public static string victorieshoa = "VICTORIES";
		public static string sosanvodichgiaidau = "Tournament won to get medal";


		/// <summary>
		/// Tournament detail labels. socothu8 fixes the player count at 8 in its text and
		/// theleloaitructiep fixes the rule as knockout, while kieuchoitieuchuan stops at a colon.
		/// </summary>
		public static string giaithuonghoa = "PRIZE:";
		public static string kieuchoitieuchuan = "Type:";
		public static string theleloaitructiep = "Rule: Knockout";
		public static string socothu8 = "Players: 8";
		public static string phithamgia = "Entry fee";
		public static string mienphi = "Free Entry";
		public static string prizetour = "Prize";
		public static string vongloai = "Round 1";
		public static string vongchungket = "Final Round";

		/// <summary>
		/// noconnection and nonetwork both report lost connectivity; nonetwork is phrased as a
		/// question.
		/// </summary>
		public static string noconnection = "No connection. Please try again!";
		public static string level = "Level";
		public static string youarenotgoldtoplay = "You are not enough gold to play!";

		public static string doyouwantexitthegame = "Do you want to exit the game?";
		/// <summary>
		/// Update notice whose lines are joined with \n, so each listed feature shows on its own
		/// line.
		/// </summary>
		public static string upateversion = "Get the latest version with new feature:\n- Better Performance\n- New and Improved Interface\nPlease update to play better, your data will not be lost . Thank you!";
		public static string contentrategame = "Would you mind to RATE the game and let us know how you like it?";
		public static string baotrihethong = "The system is maintenance please come back later";
		public static string nonetwork = "No network, you want to try again?";
		public static string notgoldtoplaytournament = "You are not enough gold to play tournament!";
		public static string thongbaohoa = "INFO";
		public static string doyouwanttoquit = "Do you want to quit?";

		public static string spinpurchase = "SPIN PURCHASE";
		public static string ihavejustspinnedluckybox = "I've just spinned lucky box";

		public static string finalroundinvitation = "Final Round Invitation";
		public static string tournamentinvitation = "Tournament Invitation";

	}

}
