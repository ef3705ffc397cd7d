/*
 * Logs an account from the fixture's server into the menu and drives the friends, inbox, profile
 * and shop screens, reading labels, sprites and flags from the scene and comparing them with the
 * server's accounts. VaoMenu is the common entry: it logs in from the login screen and waits until
 * Game has finished fading and the friends, two promotions and four news items have arrived. Canh
 * clicks a button and waits for the named scene with its fade done. G, Lbl, Spr, Mesh, Anh and On
 * read objects and their components by name. Account names come from a static counter, so every
 * test gets accounts no earlier test has made.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityPluginForWindowsPhone;
using Xunit;
using static TestHost;

// The menu, friends, inbox and profile screens through their scripts against the game server
// stand-in, and the rules they rest on.
[Collection("server")]
public class MenuTests
{
	readonly GameServer server;
	/// <summary>
	/// Static because xUnit makes a new instance of the class for each test; a field on the
	/// instance would start at 0 every time and repeat names.
	/// </summary>
	static int so;

	public MenuTests(ServerFixture f)
	{
		server = f.server;
		Fresh();
		// isloadfriend is cleared because VaoMenu waits for it to turn true; isshowlandauquangcao
		// is turned on only by the test that needs the promotion pop-up.
		ShareNetWork.isloadfriend = false;
		ShareNetWork.isshowlandauquangcao = false;
	}

	GameServer.TaiKhoan TaiKhoan(string ten = "Player")
	{
		// Prefix increment: the first account is menu1. Every account made here has password pw
		// and kind 1.
		return server.TaoTaiKhoan("menu" + ++so, ten, "pw", 1);
	}

	static void BanBe(GameServer.TaiKhoan a, GameServer.TaiKhoan b)
	{
		// Friendship is written on both accounts' banbe lists, as the unfriend test expects both
		// to be emptied.
		a.banbe.Add(b.userid);
		b.banbe.Add(a.userid);
	}

	/// <summary>
	/// Logs the account in from the login screen; the menu is up with the web services' data.
	/// </summary>
	static MenuControl VaoMenu(GameServer.TaiKhoan t)
	{
		PlayerPrefs.SetInt("chaygamelandau", 1);
		StartLogin();
		Do("click CallDialogLoginUser", "type sUserName " + t.nick, "type sPass pw", "click CallLogin");
		// Counts of 2 promotions and 4 news items are what the web services return for a new
		// account here; the wait also needs the fade to have ended.
		Assert.True(Until(() => Program.scene == "Game" && !AutoFade.Fading && ShareNetWork.isloadfriend && ShareNetWork.player.vKhuyenMai.Count == 2 && ShareNetWork.player.vThongtin.Count == 4));
		return Program.Find("MenuControl").GetComponent<MenuControl>();
	}

	// a click that loads a scene, till its fade ends
	static void Canh(string lenh, string canh)
	{
		Do("click " + lenh);
		Assert.True(Until(() => Program.scene == canh && !AutoFade.Fading));
	}

	static GameObject G(string ten) { return Program.Find(ten); }
	static GameObject G(GameObject go, string ten) { return go.transform.Find(ten).gameObject; }
	static string Lbl(GameObject go) { return go.GetComponent<UILabel>().text; }
	static string Spr(GameObject go) { return go.GetComponent<UISprite>().spriteName; }
	static string Mesh(GameObject go) { return go.GetComponent<TextMesh>().text; }
	static Sprite Anh(GameObject go) { return go.GetComponent<UI2DSprite>().sprite2D; }
	/// <summary>
	/// False when no object has that name or it is inactive in the hierarchy.
	/// </summary>
	static bool On(string ten) { return G(ten) != null && G(ten).activeInHierarchy; }

	[Fact]
	public void MenuHeaderShowsTheAccount()
	{
		GameServer.TaiKhoan t = TaiKhoan("Long Tran");
		t.moneys = 12345;
		t.jewel = 7;
		t.xp = 1700;
		t.vip = 250000;
		MenuControl mc = VaoMenu(t);
		Assert.Equal("12345", Lbl(mc.tvMoney));
		Assert.Equal("7", Lbl(mc.tvJewel));
		// Only the first word of "Long Tran" is shown.
		Assert.Equal("Long", Lbl(mc.tvName));
		Assert.Equal("2", Lbl(mc.tvLevel));
		// level 2 runs from 1000 to 2400 xp: 1700 is half of it
		Assert.Equal(0.5f, mc.sBlue.transform.localScale.x, 3);
		Assert.Equal("star_1bronze", Spr(mc.sStar));
		// With no picture fetched, the avatar keeps the script's spritedefault.
		Assert.Same(mc.spritedefault, Anh(mc.sAvatar));
	}

	[Fact]
	public void WebDataAndTheBadgeCountingWhatIsUnread()
	{
		// news 1 seen, news 2 deleted, promotion 2 seen: news 3 and 100, promotion 1 and the two
		// rewards are unread
		PlayerPrefs.SetString("oldthongtin", "0:1");
		PlayerPrefs.SetString("deletethongtinsss", "0:2");
		PlayerPrefs.SetString("oldkhuyenmai", "0:2");
		GameServer.TaiKhoan t = TaiKhoan("Minh"), f = TaiKhoan("Lan");
		t.thanhtich = "110";
		BanBe(t, f);
		MenuControl mc = VaoMenu(t);
		// All four news ids stay in vThongtin; the seen and deleted marks change only what is
		// counted. Worked count: news 3 and 100 (2), promotion 1 (1) and two rewards (2) make the
		// "5" on tvNews.
		Assert.Equal(new List<int> { 1, 2, 3, 100 }, ShareNetWork.player.vThongtin.ConvertAll(a => a.id));
		Assert.Equal("Welcome, Minh", ShareNetWork.player.vThongtin[3].title);
		Assert.Equal("Lan", Assert.Single(ShareNetWork.player.vFriends).name);
		Assert.Equal("110", ShareNetWork.player.thanhtich);
		Assert.True(Until(() => Lbl(mc.tvNews) == "5"));
		Assert.True(mc.sNews.activeSelf);
		Assert.Equal("button_mail", Spr(mc.sMailBox));
		// promotions are counted last: the inbox opens on them
		Assert.Equal(2, MenuControl.numinbox);
	}

	[Theory]
	[InlineData("CallPlaySimple", true)]
	[InlineData("CallTournament", false)]
	public void PlaySimpleOpensTheTableListTournamentTheTournamentOne(string nut, bool simple)
	{
		// Each InlineData row clicks one button; its scroll must open once loading ends, and only
		// the matching frame is active.
		MenuControl mc = VaoMenu(TaiKhoan());
		Do("click " + nut);
		Assert.True(Until(() => (simple ? mc.ScrollSimple : mc.ScrollTour).activeSelf && !mc.FrameLoading.activeSelf));
		Assert.NotEqual(simple, mc.FrameTour.activeSelf);
		Assert.Equal(simple, mc.FrameSimple.activeSelf);
	}

	[Fact]
	public void TheSessionStaysAfterTheTableListOpens()
	{
		MenuControl mc = VaoMenu(TaiKhoan());
		Do("click CallPlaySimple");
		Assert.True(Until(() => mc.ScrollSimple.activeSelf));
		// the request's 20 s timeout must not drop the session once the reply has come
		Assert.False(Until(() => ShareNetWork.disconnect, 22));
	}

	[Fact]
	public void OfflinePlayPaysItsFeeOrOpensTheShop()
	{
		GameServer.TaiKhoan t = TaiKhoan();
		t.moneys = 1000;
		VaoMenu(t);
		// Only the client's money is cut to 49, under the 50 the second half takes from the server
		// account (1000 to 950); the click then sets iCallShop to 2 and opens Shop.
		ShareNetWork.player.moneys = 49;
		Do("click CallPlayOffline", "click CallPlayWithCom");
		Assert.Equal(2, ShareNetWork.iCallShop);
		Assert.True(Until(() => Program.scene == "Shop" && !AutoFade.Fading));

		ShareNetWork.player.moneys = 1000;
		// Back in Game with 1000 on the client, the same click starts the computer game and the
		// server account drops to 950.
		Load("Game");
		Do("click CallPlayOffline", "click CallPlayWithCom");
		Assert.True(Until(() => Program.scene == "GamePlayLowAIComputerScene" && t.moneys == 950));
	}

	[Fact]
	public void EscapeInTheMenuLogsOut()
	{
		GameServer.TaiKhoan t = TaiKhoan();
		VaoMenu(t);
		// A logged-in account holds a KetNoi; logging out must set it back to null.
		Assert.NotNull(t.ketnoi);
		// a press on a frame taken by a refresh is not seen, as on the device
		Assert.True(Until(() =>
		{
			// Escape is pressed again on each poll until the public dialog shows; the scene must
			// then become Login.
			if (ShareNetWork.isshowdialogpublic) return true;
			Do("key Escape");
			return false;
		}));
		Assert.True(Until(() => Program.scene == "Login"));
		Assert.Null(t.ketnoi);
	}

	[Fact]
	public void BonusSpinsOpenTheLuckyBox()
	{
		GameServer.TaiKhoan t = TaiKhoan();
		MenuControl mc = VaoMenu(t);
		// The server gives 3 spins while the menu is open; the menu must open the lucky box itself
		// and set goiluckyboxomenucontrol.
		server.TangLuotQuay(t, 3);
		Assert.True(Until(() => mc.FrameLuckyBox.activeSelf));
		Assert.Equal(3, ShareNetWork.player.numspin);
		Assert.True(MenuControl.goiluckyboxomenucontrol);
	}

	[Fact]
	public void NoticeThenPromotionPopUpOpensTheShop()
	{
		server.thongbao = "Double gold tonight";
		server.linkthongbao = "http://example.com/event";
		ShareNetWork.isshowlandauquangcao = true;
		MenuControl mc;
		try
		{
			mc = VaoMenu(TaiKhoan());
		}
		finally
		{
			// Cleared in finally so even a failed login leaves the shared server with no notice.
			server.thongbao = string.Empty;
		}
		Assert.True(Until(() => mc.sFrameDialogNotification.activeSelf));
		Assert.Equal("Double gold tonight", Lbl(mc.tvcontentnotification));
		Do("click CallYesNotification");
		// a gold and a cue promotion: one of their two pictures, each with its shop page
		Assert.True(Until(() => mc.sFrameDialogQuangCao.activeSelf));
		// Worked choice: picture quangcao_05 means shop page 1, any other page 3; the buy click
		// must set iCallShop to that page and open Shop.
		int trang = Spr(mc.simagequangcao) == "quangcao_05" ? 1 : 3;
		Do("click CallBuyDialogSale");
		Assert.Equal(trang, ShareNetWork.iCallShop);
		Assert.True(Until(() => Program.scene == "Shop"));
	}

	[Fact]
	public void MenuNextPrevAndTheSettingButton()
	{
		MenuControl mc = VaoMenu(TaiKhoan());
		// CallNext must move the view camera to x 10 (checked as above 9.99) and CallPrev back to
		// 0; then the setting button loads Setting.
		Do("click CallNext");
		Assert.True(Until(() => mc.ViewCamera.transform.position.x > 9.99f));
		Do("click CallPrev");
		Assert.True(Until(() => mc.ViewCamera.transform.position.x < 0.01f));
		Canh("CallSetting", "Setting");
	}

	[Fact]
	public void ARowPerFriendAndTheAccountFriendsPictures()
	{
		// g is a guest account (kind 2, no name, empty password); Anna's xp 2000 shows as level 2.
		GameServer.TaiKhoan t = TaiKhoan(), a = TaiKhoan("Anna"), g = server.TaoTaiKhoan("guest" + ++so, null, string.Empty, 2);
		a.xp = 2000;
		BanBe(t, a);
		BanBe(t, g);
		VaoMenu(t);
		Canh("CallFriend", "BanBe");
		// Rows are named itembanbe plus their index: row 0 is Anna numbered 1, row 1 the guest,
		// named VN.khach followed directly by its user id.
		Assert.True(Until(() => G("itembanbe1") != null));
		GameObject r0 = G("itembanbe0"), r1 = G("itembanbe1");
		Assert.Equal("1", Lbl(G(r0, "tvnumber")));
		Assert.Equal("Anna", Lbl(G(r0, "tvname")));
		Assert.Equal("2", Lbl(G(r0, "tvlevel")));
		Assert.Equal(VN.khach + g.userid, Lbl(G(r1, "tvname")));
		Assert.False(On("tvemptyfriend"));
		// only account players (ilogin 1) have their picture fetched
		Assert.True(Until(() => Anh(G(r0, "savatar")) != Anh(G(r1, "savatar"))));
	}

	[Fact]
	public void FindByUserIdAndAddAsFriend()
	{
		// p has no display name, so the search shows VN.khach, a space and its user id, at level
		// 1, with the add button.
		GameServer.TaiKhoan t = TaiKhoan(), p = server.TaoTaiKhoan("nameless" + ++so, null, "pw", 1);
		VaoMenu(t);
		Canh("CallFriend", "BanBe");
		FriendsControl fc = G("FriendsControl").GetComponent<FriendsControl>();
		// The picture before the search; the later wait needs the fetched one to replace it.
		Sprite truoc = Anh(fc.scoketquaseach);
		Do("click calladdnewfriend", "type inputseach " + p.userid, "click callactionseach");
		Assert.True(Until(() => fc.scoketquaseach.activeSelf));
		Assert.Equal(VN.khach + " " + p.userid, fc.tvnameseach.text);
		Assert.Equal("1", fc.tvlevelseach.text);
		Assert.True(fc.saddfriendseach.activeSelf);
		Assert.True(Until(() => Anh(fc.scoketquaseach) != truoc));
		// Adding must bring the server's message and put each account into the other's banbe.
		Do("click calladdactionnewfriend");
		Assert.True(Message(p.nick + " is now your friend."));
		Assert.Contains(p.userid, t.banbe);
		Assert.Contains(t.userid, p.banbe);
	}

	[Fact]
	public void AFriendsProfileWithMedalsThenUnfriend()
	{
		GameServer.TaiKhoan t = TaiKhoan(), f = TaiKhoan("Bao");
		// Bao wins 7 of 10 games (70%) and 2 of 5 tournaments.
		f.win = 7;
		f.total = 10;
		f.wintour = 2;
		f.totaltour = 5;
		f.numwin = new[] { 10, 4, 3, 0, 0 };
		BanBe(t, f);
		VaoMenu(t);
		Canh("CallFriend", "BanBe");
		FriendsControl fc = G("FriendsControl").GetComponent<FriendsControl>();
		Assert.True(Until(() => G("itembanbe0") != null));
		Do("click itembanbe0");
		Assert.True(Until(() => fc.FrameInfo.activeSelf && Lbl(fc.win) == "7"));
		Assert.Equal("UserID: " + f.userid, Lbl(fc.tvuserid));
		Assert.Equal("Bao", Lbl(fc.tvname));
		Assert.Equal("70%", Lbl(fc.tilethang));
		Assert.Equal("2/5", Lbl(fc.wintour));
		// tour wins to medals: 10 in the first tour make 2 (5 + 5), 4 in the second none, 3 in
		// the third 1 (its steps are 3, 3, 5, 5, 8)
		Assert.Equal("2", Lbl(fc.tvnumhuyhieuvietnam));
		Assert.Equal("thanhtich_vietnam", Spr(fc.shuyhieuvietnam));
		Assert.Equal(string.Empty, Lbl(fc.tvnumhuyhieuchina));
		Assert.Equal("thanhtich_china_no", Spr(fc.shuyhieuchina));
		Assert.Equal("1", Lbl(fc.tvnumhuyhieuindia));
		Assert.Equal("offline-status", Spr(fc.sStatusOnline));
		f.ketnoi = new GameServer.KetNoi();	// logged in elsewhere, with the carbon cue
		f.idstick = 3;
		// Closing and reopening the profile fetches it again: now online, with cue3 from idstick
		// 3.
		Do("click CallCloseDialogViewFriend", "click itembanbe0");
		Assert.True(Until(() => fc.FrameInfo.activeSelf && Spr(fc.sStatusOnline) == "online-status"));
		Assert.Equal("cue3", Spr(fc.sproStick));
		// Unfriend must show the message, close the profile and empty both banbe lists.
		Do("click CallUnFriend");
		Assert.True(Message("Bao is no longer your friend."));
		Assert.False(fc.FrameInfo.activeSelf);
		Assert.Empty(t.banbe);
		Assert.Empty(f.banbe);
	}

	[Fact]
	public void InviteChecksMoneyAndLevelsThenTheServerAnswers()
	{
		// One friend per invite case, rows in this order: Newbie keeps its xp below Hai's, Away
		// has a device id, Broke has no money, Online holds a KetNoi. Hai has 1500 xp, level 2,
		// and ten million gold.
		GameServer.TaiKhoan t = TaiKhoan("Hai"), moi = TaiKhoan("Newbie"), xa = TaiKhoan("Away"), ngheo = TaiKhoan("Broke"), on = TaiKhoan("Online");
		t.xp = xa.xp = ngheo.xp = on.xp = 1500;
		t.moneys = 10000000;
		ngheo.moneys = 0;
		xa.deviceid = "device-away";
		on.ketnoi = new GameServer.KetNoi();	// logged in elsewhere
		foreach (GameServer.TaiKhoan f in new[] { moi, xa, ngheo, on }) BanBe(t, f);
		VaoMenu(t);
		Canh("CallFriend", "BanBe");
		Assert.True(Until(() => G("itembanbe3") != null));
		Do("click sinviteplay0");
		Assert.True(Until(() => On("DialogInvite")));
		// a level 2 player sees the rooms up to Jakarta (level 2), not Moscow (level 4)
		Assert.True(On("sinvitejakatar"));
		Assert.False(On("sinvitemoscow"));
		// One coin under moneysimple[1] brings the money message; Hai's own xp at 0 brings the
		// level message; with xp back at 1500 the refusal is Newbie's level.
		ShareNetWork.player.moneys = ShareNetWork.moneysimple[1] - 1;
		Do("click CallInviteJakatar");
		Assert.True(Message(VN.bankhongdutienthamgia));
		ShareNetWork.player.moneys = ShareNetWork.moneysimple[1];
		ShareNetWork.player.record.xp = 0;
		Do("click CallInviteJakatar");
		Assert.True(Message(VN.bankhongducapdothamgia));
		ShareNetWork.player.record.xp = 1500;
		Do("click CallInviteJakatar");
		Assert.True(Message(VN.doithukhongducapdothamgia));

		// Row 1 passes every check, and the server records Hai, Away's device id and the room name
		// in daday.
		Moi("sinviteplay1");
		Assert.True(Message(VN.invitesuccessandwaitforyourfriendaccept));
		Assert.True(Until(() => server.daday.Contains("Hai|device-away|Jakarta Volcano")));
		Moi("sinviteplay2");
		Assert.True(Message("Broke has not enough money for this room."));
		// Row 3 is accepted too, yet daday still holds one entry from Hai.
		Moi("sinviteplay3");
		Assert.True(Message(VN.invitesuccessandwaitforyourfriendaccept));
		Assert.Single(server.daday.FindAll(d => d.StartsWith("Hai|")));
	}

	static void Moi(string nut)
	{
		// Closes the message and the invite dialog, opens the invite for the given row, waits for
		// it, then invites to Jakarta.
		Do("click CallCloseMessage", "click closeDialog", "click " + nut);
		Assert.True(Until(() => On("DialogInvite")));
		Do("click CallInviteJakatar");
	}

	[Fact]
	public void UnknownFriendIdsThenBackToTheMenu()
	{
		VaoMenu(TaiKhoan());
		Canh("CallFriend", "BanBe");
		// the add-friend dialog opened and closed gives Back its way again
		Do("click calladdnewfriend", "click callcloseaddnewfriend");
		// An unknown numeric id shows the empty-result label; a non-numeric one brings "Incorrect
		// Userid".
		Do("type inputseach 99999", "click callactionseach");
		Assert.True(Until(() => On("stringemptyseach")));
		Do("type inputseach abc", "click callactionseach");
		Assert.True(Message("Incorrect Userid"));
		Canh("CallBack", "Game");
	}

	[Fact]
	public void InboxNewsTabThenBackToTheMenu()
	{
		PlayerPrefs.SetString("oldkhuyenmai", "0:1:2");
		PlayerPrefs.SetString("deletethongtinsss", "0:2");
		PlayerPrefs.SetString("readthongtin", "0:1");
		VaoMenu(TaiKhoan());
		// With every promotion id in oldkhuyenmai, numinbox must settle at 0.
		Assert.True(Until(() => MenuControl.numinbox == 0));
		Canh("CallInbox", "Inbox");
		// Rows follow positions in vThongtin (ids 1, 2, 3, 100): deleted id 2 sits at index 1, so
		// itemthongtin1 is missing while rows 0, 2 and 3 exist; row 0, id 1, is shown as read.
		Assert.True(Until(() => G("itemthongtin3") != null));
		// the deleted news has no row; the read one is marked; the badge follows loai
		Assert.Null(G("itemthongtin1"));
		Assert.Equal("Weekend tournament", Lbl(G("itemthongtin0")));
		Assert.Equal("mail_click", Spr(G(G("itemthongtin0"), "sread")));
		Assert.True(G(G("itemthongtin0"), "shot").activeSelf);
		Assert.False(G(G("itemthongtin2"), "shot").activeSelf);
		Assert.Equal("new", Spr(G(G("itemthongtin3"), "shot")));
		Canh("CallBack", "Game");
	}

	[Fact]
	public void WithNoNewsListTheInboxFetchesTheNews()
	{
		PlayerPrefs.SetString("oldkhuyenmai", "0:1:2");
		VaoMenu(TaiKhoan());
		Assert.True(Until(() => MenuControl.numinbox == 0));
		// With vThongtin cleared on the client, the Inbox scene must fetch the news again before
		// its rows appear.
		ShareNetWork.player.vThongtin = null;
		Canh("CallInbox", "Inbox");
		// the game's news, then the player's own
		Assert.True(Until(() => G("itemthongtin3") != null));
	}

	[Fact]
	public void ARewardIsCreditedOnlyWhileTheAccountHoldsIt()
	{
		PlayerPrefs.SetString("oldkhuyenmai", "0:1:2");
		GameServer.TaiKhoan t = TaiKhoan();
		VaoMenu(t);
		Canh("CallInbox", "Inbox");
		Do("click CallTabThuong");
		// The first reward gives 5000 gold, taking the account from 10000 to 15000 on both sides;
		// the second is a diamond reward.
		Assert.Equal("Welcome gift", Lbl(G(G("itemthuong0"), "tvname")));
		Assert.Equal(VN.thuong1daucach + 5000, Lbl(G(G("itemthuong0"), "tvthuong")));
		Assert.Equal("diamond", Spr(G(G("itemthuong1"), "smoney")));
		Do("click btnnhan0");
		Assert.True(Message(VN.nhanthuongthanhcong));
		Assert.Equal(15000, t.moneys);
		Assert.Equal(15000, ShareNetWork.player.moneys);
		// Emptying the server's thuong list removes the second row; a claim on row 0 is then
		// refused, no jewel is added and vThuong is empty.
		t.thuong.Clear();
		Assert.True(Until(() => G("btnnhan1") == null));
		Do("click CallCloseMessage", "click btnnhan0");
		Assert.True(Message("This reward is not yours to claim."));
		Assert.Equal(0, t.jewel);
		Assert.Empty(ShareNetWork.player.vThuong);
	}

	[Fact]
	public void APromotionOpensTheGoldShopWhosePacksCarryItsBonus()
	{
		VaoMenu(TaiKhoan());
		// With no promotion marked seen, numinbox reaches 2.
		Assert.True(Until(() => MenuControl.numinbox == 2));
		Canh("CallInbox", "Inbox");
		Assert.True(Until(() => G("sview1") != null));
		GameObject km = G("itemkhuyenmai0");
		Assert.Equal("20% more gold in every pack", Lbl(G(km, "tvsale")));
		Assert.Equal("gold_hopthu", Spr(G(km, "sicon")));
		Assert.Equal("bigsale", Spr(G(km, "shot")));
		Assert.Equal("0:1:2", PlayerPrefs.GetString("oldkhuyenmai"));
		// Zeroed so the wait below sees the click set it to 1, the gold page.
		ShareNetWork.iCallShop = 0;
		Do("click sview0");
		Assert.True(Until(() => ShareNetWork.iCallShop == 1));
		Assert.True(Until(() => Program.scene == "Shop"));
		// the gold panel adds the promotion's 20% to each pack: 25000 + 5000, 80000 + 16000
		UnityHost.UnloadScene();
		MuaGoldControl mg = SceneBuilder.Script<MuaGoldControl>(SceneBuilder.Obj("MuaGoldControl"));
		SceneBuilder.Activate();
		Assert.Equal("20%", Lbl(mg.tvsale));
		Assert.Equal("30000", Lbl(mg.tvsale099));
		Assert.Equal("96000", Lbl(mg.tvsale999));
	}

	[Fact]
	public void AchievementsTabMarksTheEarnedOnes()
	{
		GameServer.TaiKhoan t = TaiKhoan();
		// With this thanhtich, rows 0 and 2 are earned: they hide sbgtoi and show a star, rows 1
		// and 3 do not.
		t.thanhtich = "110:2100";
		VaoMenu(t);
		Canh("CallInbox", "Inbox");
		Do("click CallTabThanhtich");
		Transform grid = G("GridThanhTich").transform;
		Assert.Equal(4, grid.childCount);
		for (int i = 0; i < 4; i++)
		{
			GameObject dong = grid.GetChild(i).gameObject;
			bool dat = i == 0 || i == 2;
			Assert.Equal(!dat, G(dong, "sbgtoi").activeSelf);
			Assert.Equal(dat ? "star" : string.Empty, Spr(G(dong, "sstar")));
		}
		Assert.Equal("10", Lbl(G(grid.GetChild(0).gameObject, "snum")));
		Assert.Equal(VN.nhanthuong + 20000, Lbl(G(grid.GetChild(3).gameObject, "tvmoney")));
	}

	[Fact]
	public void ProfileShowsRecordMedalsFriendsAndAchievements()
	{
		GameServer.TaiKhoan t = TaiKhoan("Chi"), f = server.TaoTaiKhoan("nameless" + ++so, null, "pw", 1);
		t.moneys = 4321;
		t.xp = 1700;
		t.bestmoney = 900;
		t.win = 7;
		t.total = 10;
		t.wintour = 2;
		t.totaltour = 5;
		t.winconsec = 4;
		t.totalball = 88;
		t.achievement = 1600;
		t.numwin = new[] { 20, 4, 3, 0, 11 };
		t.thanhtich = "110:2100";
		BanBe(t, f);
		VaoMenu(t);
		// the profile fetches the friends itself when the menu has not
		ShareNetWork.isloadfriend = false;
		Canh("ssProfile", "Info");
		Assert.True(Until(() => ShareNetWork.isloadfriend));
		InfoPlayer ip = G("InfoPlayer").GetComponent<InfoPlayer>();
		// 7 of 10 is 70%; xp 1700 is shown against 2400, where level 2 ends.
		Assert.Equal("7/10", Lbl(ip.chienthang));
		Assert.Equal("70%", Lbl(ip.tile));
		Assert.Equal("2/5", Lbl(ip.wintour));
		Assert.Equal("4", Lbl(ip.thanglientiep));
		Assert.Equal("88", Lbl(ip.bongvaolo));
		Assert.Equal("900", Mesh(ip.tienthanglonnhat));
		Assert.Equal("4321", Mesh(ip.tvMoney));
		Assert.Equal("1700/2400", Mesh(ip.sXp));
		Assert.Equal("UserID: " + t.userid, Lbl(ip.tvuserid));
		// achievement 1600 must show the beginner title.
		Assert.Equal(VN.achiBeginner, Lbl(ip.tvtrinhdo));
		// tour wins to medals: 20 make 3 (5 + 5 + 8), 4 none, and in the shorter steps of the
		// last three tours 3 make 1 and 11 make 3 (3 + 3 + 5)
		Assert.Equal("3", Lbl(ip.tvnumhuyhieuvietnam));
		Assert.Equal("thanhtich_vietnam", Spr(ip.shuyhieuvietnam));
		Assert.Equal(string.Empty, Lbl(ip.tvnumhuyhieuchina));
		Assert.Equal("1", Lbl(ip.tvnumhuyhieuindia));
		Assert.Equal(string.Empty, Lbl(ip.tvnumhuyhieugerman));
		Assert.Equal("3", Lbl(ip.tvnumhuyhieuamerica));
		// The nameless friend is listed as VN.khach, a space and its user id; with one friend only
		// the first slot is active.
		Assert.Equal(VN.khach + " " + f.userid, Assert.Single(ShareNetWork.player.vFriends).name);
		Assert.True(ip.arrObjectFriend[0].activeSelf);
		Assert.False(ip.arrObjectFriend[1].activeSelf);
		// Slot 0 shows achi_win with 10, slot 1 achi_ball, and slot 2 is hidden.
		Assert.Equal("achi_win", Spr(ip.arrObjectAchi[0]));
		Assert.Equal("10", Lbl(ip.arrtvNumAchi[0]));
		Assert.Equal("achi_ball", Spr(ip.arrObjectAchi[1]));
		Assert.False(ip.arrObjectAchi[2].activeSelf);
	}

	[Fact]
	public void ProfileOpensAllAchievementsAndAllFriendsAndComesBack()
	{
		VaoMenu(TaiKhoan());
		Canh("ssProfile", "Info");
		Canh("CallFullAchievement", "Inbox");
		Assert.True(On("ThanhTich"));
		Exception loi = null;
		// Script exceptions are caught into loi instead of printed, so one thrown over the Inbox
		// rows fails the test.
		UnityHost.OnException = e => loi = e;
		// the rows are built in OnEnable, before Start; FixedUpdate then runs over them
		Assert.True(Until(() => G("GridThanhTich").transform.childCount == 4));
		// Gives half a second more; its result is not checked, loi is asserted below.
		Until(() => loi != null, 0.5);
		// OnException is static, so printing is put back for the tests that follow.
		UnityHost.OnException = e => Console.Error.WriteLine(e);
		Assert.Null(loi);
		// Each Back returns to the scene it came from: Inbox and BanBe to Info, Info to Game.
		Canh("CallBack", "Info");
		Canh("CallFullFriends", "BanBe");
		Canh("CallBack", "Info");
		Canh("CallBack", "Game");
	}
}
