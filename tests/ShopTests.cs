/*
 * Runs the Shop scene end to end against the test game server. Each test logs in as a guest, and
 * OpenShop reloads the scene with icurrscene and iCallShop set as the menu would set them.
 * Assertions read UI labels and active flags by object name, or the server's account record.
 * Covered: which panel iCallShop opens, VIP and promotion pricing, purchases whose receipts wait
 * in PlayerPrefs until the server credits them, gift codes versus local cheat codes, back
 * navigation through ShareNetWork.iscene, and the level-up dialog's share buttons.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Facebook;
using UnityEngine;
using UnityPluginForWindowsPhone;
using Xunit;
using static TestHost;

// The shop scene through ShopControl, ShopPublic, RootShop, MuaGoldControl and
// MuaKimCuong against the game server stand-in and the store stand-in; the level-up dialog.
[Collection("server")]
public class ShopTests
{
	readonly GameServer server;

	public ShopTests(ServerFixture f)
	{
		server = f.server;
		Fresh();
	}

	static void GuestIn()
	{
		StartLogin();
		Do("click CallLoginQuest");
		// Waits for both the player record and the UDP link before any shop step.
		Assert.True(Until(() => ShareNetWork.player != null && !ShareNetWork.disconnectudp));
		// the menu's promotions, as MenuControl sets them before the shop opens
		ShareNetWork.player.vKhuyenMai = new List<KhuyenMai>();
	}

	// the shop as the menu (scene 5) opens it
	static void OpenShop(int icallshop, int from = 5)
	{
		// the scene left behind sets icurrscene as it goes
		UnityHost.UnloadScene();
		// Empties the back stack so each open starts with no scene history.
		ShareNetWork.iscene.Clear();
		ShareNetWork.icurrscene = from;
		ShareNetWork.iCallShop = icallshop;
		Load("Shop");
		// The scene is ready once uigame is active; one more frame lets its first update run
		// before asserts.
		Assert.True(Until(() => Program.Find("uigame").activeSelf));
		UnityHost.Frame();
	}

	static bool On(string name)
	{
		return Program.Find(name).activeInHierarchy;
	}

	/// <summary>
	/// The server-side record of the logged-in player, used to check what was really credited
	/// rather than the client's copy.
	/// </summary>
	GameServer.TaiKhoan Account()
	{
		return server.taikhoan.Find(t => t.userid == ShareNetWork.player.userid);
	}

	[Fact]
	public void PanelsByICallShop()
	{
		GuestIn();
		OpenShop(0);
		Assert.True(On("FrameShop"));
		Assert.Equal("" + ShareNetWork.player.moneys, Program.Find("tvTotalMoney").GetComponent<UILabel>().text);
		Assert.Equal(LanguageScene.buydiamond, Program.Find("buydiamondjewel").GetComponent<UILabel>().text);

		OpenShop(1);
		Assert.True(On("FrameMuaGold"));
		Assert.False(On("FrameShop"));
		// iCallShop is consumed and reset to 0 once its panel opens; sceneshop records which panel
		// is showing.
		Assert.Equal(0, ShareNetWork.iCallShop);
		Assert.Equal(1, ShopPublic.sceneshop);

		OpenShop(2);
		Assert.True(On("FrameJewel"));
		Assert.False(On("FrameMuaGold"));
		Assert.Equal(2, ShopPublic.sceneshop);

		OpenShop(3);
		Assert.True(On("FrameBuyStick"));
		Assert.False(On("FrameShop"));

		// the hub's buttons, then the panels' tabs
		OpenShop(0);
		Do("click CallMuaKimCuong");
		Assert.True(On("FrameJewel"));
		Do("click CallMuaGold");
		Assert.True(On("FrameMuaGold"));
		Assert.False(On("FrameJewel"));

		// the reconnect panel once the session is lost
		OpenShop(0);
		// One frame with disconnect set is enough for the shop to swap to PanelRecon; the flag is
		// cleared so later frames do not see it.
		ShareNetWork.disconnect = true;
		UnityHost.Frame();
		ShareNetWork.disconnect = false;
		Assert.True(On("PanelRecon") && !On("FrameShop"));
	}

	[Fact]
	public void VipTierAndPricesWithPromotion()
	{
		GuestIn();
		// 250000 is VIP tier 1 by getVip and is shown as 25 points, i.e. divided by 10000.
		ShareNetWork.player.vip = 250000;
		ShareNetWork.player.vKhuyenMai.Add(new KhuyenMai(1, 1, 20, "20% more", "gold", "1;x"));
		OpenShop(1);
		MuaGoldControl mg = Program.Find("FrameMuaGold").GetComponent<MuaGoldControl>();
		Assert.Equal("x 1.5", mg.tvvaluevip.GetComponent<UILabel>().text);
		Assert.Equal(VN.vipdong, mg.tvyournamvip.GetComponent<UILabel>().text);
		Assert.Equal("Your VIP Points: 25", mg.tvyourvaluevip.GetComponent<UILabel>().text);
		Assert.Equal("20%", mg.tvsale.GetComponent<UILabel>().text);
		Assert.True(mg.sSaleimage.activeSelf && mg.tvsaleprice099.activeSelf && !mg.tvprice099.activeSelf);
		Assert.Equal("45000", mg.tvsale099.GetComponent<UILabel>().text);
		Assert.Equal("540000", mg.tvsale4999.GetComponent<UILabel>().text);

		Do("click CallMuaKimCuong");
		MuaKimCuong kc = Program.Find("FrameJewel").GetComponent<MuaKimCuong>();
		Assert.Equal("x 1.2", kc.tvvaluevip.GetComponent<UILabel>().text);
		Assert.Equal("28", kc.tvsale099.GetComponent<UILabel>().text);
		Assert.Equal("360", kc.tvsale4999.GetComponent<UILabel>().text);

		// no VIP and no promotion: plain prices
		ShareNetWork.player.vip = 0;
		ShareNetWork.player.vKhuyenMai = new List<KhuyenMai>();
		OpenShop(1);
		mg = Program.Find("FrameMuaGold").GetComponent<MuaGoldControl>();
		// With vip 0 the VIP block is hidden, and the plain price labels replace the sale ones.
		Assert.False(mg.sVip.activeSelf);
		Assert.True(mg.tvprice099.activeSelf && !mg.tvsaleprice099.activeSelf);
	}

	[Fact]
	public void PurchaseCreditedOnlyWhenPaidAndOnce()
	{
		GuestIn();
		long money = Account().moneys;
		// Clears purchases left by earlier tests so only this test's ones count.
		WinphoneBilling.vdamua.Clear();
		OpenShop(1);
		Assert.True(WinphoneBilling.isreadybuy);

		// the store answers unpaid: no receipt, nothing credited
		Do("click CallBilling099");
		// An unpaid purchase leaves no entry and no stored receipt. Waiting 3.5 s gives any stray
		// send time to reach the server before the balance is checked.
		Assert.Empty(WinphoneBilling.vdamua);
		Assert.Equal("", PlayerPrefs.GetString("skugoldvali", ""));
		UnityHost.Run(3.5f);
		Assert.Equal(money, Account().moneys);

		// paid by the test's own call: credited once
		long shown = ShareNetWork.player.moneys;
		// Makes the next purchase pay.
		Unibiller.payNextPurchaseForTest();
		Do("click CallBilling299");
		string receipt = PlayerPrefs.GetString("skugoldvali", "");
		// The receipt is stored under skugoldvali with its SKU prefix. Once the server credits it,
		// the key is emptied and vdamua cleared, so a receipt is kept only until confirmed.
		Assert.StartsWith("gold299:", receipt);
		Assert.True(Message("You received 80000 gold."));
		Assert.Equal(money + 80000, Account().moneys);
		Assert.Equal(shown + 80000, ShareNetWork.player.moneys);
		Assert.Equal("" + ShareNetWork.player.moneys, Program.Find("tvMoneyTotal").GetComponent<UILabel>().text);
		Assert.Equal(Account().vip, ShareNetWork.player.vip);
		Assert.Equal("", PlayerPrefs.GetString("skugoldvali", ""));
		Assert.Empty(WinphoneBilling.vdamua);

		// the same receipt again (a lost reply): not credited twice
		PlayerPrefs.SetString("skugoldvali", receipt);
		// Opening the gold panel resends any stored receipt; the server refuses the duplicate, and
		// the client still clears the key.
		OpenShop(1);
		Assert.True(Message("This purchase has already been credited."));
		Assert.Equal(money + 80000, Account().moneys);
		Assert.Equal("", PlayerPrefs.GetString("skugoldvali", ""));

		// a receipt the store never issued is refused and kept
		PlayerPrefs.SetString("skujewelvali", "jewel999:forged");
		// An unknown receipt is refused and left in place.
		OpenShop(2);
		Assert.True(Message("The purchase could not be verified."));
		Assert.Equal("jewel999:forged", PlayerPrefs.GetString("skujewelvali", ""));
		PlayerPrefs.SetString("skujewelvali", "");

		// paid, then the game stops before sending it: resent at the next start
		long jewel = Account().jewel;
		OpenShop(2);
		Unibiller.payNextPurchaseForTest();
		Do("click CallBilling099");
		Assert.StartsWith("jewel099:", PlayerPrefs.GetString("skujewelvali", ""));
		// Keeps the prefs file across Fresh so the unsent receipt survives the simulated restart.
		string prefs = PlayerPrefs.FilePath;
		Fresh();
		WinphoneBilling.vdamua.Clear();
		PlayerPrefs.FilePath = prefs;
		Load("Login");
		Assert.True(Until(() => ShareNetWork.player != null && !ShareNetWork.disconnectudp));
		ShareNetWork.player.vKhuyenMai = new List<KhuyenMai>();
		// Logging in alone does not credit the jewels; the pending receipt goes out when the jewel
		// panel opens.
		Assert.Equal(jewel, ShareNetWork.player.jewel);
		OpenShop(2);
		// 299 VIP points from the gold: tier 2, x1.4
		Assert.True(Message("You received 28 diamonds."));
		Assert.Equal(jewel + 28, Account().jewel);
		Assert.Equal(jewel + 28, ShareNetWork.player.jewel);
		Assert.Equal("", PlayerPrefs.GetString("skujewelvali", ""));
	}

	[Fact]
	public void GiftCodeRefusedAndDialogs()
	{
		GuestIn();
		OpenShop(1);
		Do("click CallInfoVip");
		Assert.True(On("FrameDialogInfoVip") && !On("FrameMainGold"));
		Do("click CallCloseInfoVip");
		Assert.True(On("FrameMainGold"));
		Do("click callopenfreegoldsdialog");
		Assert.True(On("sframedialogfreegold"));

		// An empty code is answered without the server.
		Do("click CallGiftCode", "click CallSendGiftCode");
		Assert.True(Message(VN.masokhongderong));
		Do("type sMaSoGiftCode GOLD2014", "click CallSendGiftCode");
		Assert.True(Message("The gift code GOLD2014 is not valid."));
		// A third send right after is refused with VN.guimacachnhau1phut and, as the final asserts
		// show, never reaches the server.
		Do("type sMaSoGiftCode AGAIN", "click CallSendGiftCode");
		Assert.True(Message(VN.guimacachnhau1phut));
		// Back while the gift-code dialog is open stays in the Shop scene.
		Do("click CallBack");
		Assert.Equal("Shop", Program.scene);
		Do("click CallCloseDialogGiftCode");
		Assert.False(On("FrameGiftCodeDialog"));

		// The jewel panel has its own code field, sMaSoKimCuong.
		Do("click CallMuaKimCuong", "click CallGiftCode", "type sMaSoKimCuong JEWEL7", "click CallSendGiftCode");
		Assert.True(Message("The gift code JEWEL7 is not valid."));
		Assert.Contains("GOLD2014", server.magiftcode);
		Assert.Contains("JEWEL7", server.magiftcode);
		Assert.DoesNotContain("AGAIN", server.magiftcode);
	}

	[Fact]
	public void CheatCodesStayLocal()
	{
		GuestIn();
		CheatGame.ischeatcode = false;
		OpenShop(1);
		// These @@@ codes set CheatGame's flag and message locally, are never sent to the server,
		// and raise no dialog.
		Do("click CallGiftCode", "type sMaSoGiftCode @@@1", "click CallSendGiftCode");
		Assert.True(CheatGame.ischeatcode);
		Assert.Equal("@@@1", CheatGame.smesscheatcode);
		OpenShop(2);
		Do("click CallGiftCode", "type sMaSoKimCuong @@@0", "click CallSendGiftCode");
		Assert.Equal("@@@0", CheatGame.smesscheatcode);
		UnityHost.Run(1);
		Assert.DoesNotContain("@@@1", server.magiftcode);
		Assert.DoesNotContain("@@@0", server.magiftcode);
		Assert.False(On("DialogMessage"));
	}

	[Fact]
	public void BackByTheSceneStack()
	{
		GuestIn();
		// from the hub: the panel's back returns to the hub, the hub's to the menu
		OpenShop(0);
		// Opening a panel from the hub pushes 6 onto iscene; switching to the other panel does not
		// push again.
		Do("click CallMuaGold");
		Assert.True(Until(() => ShareNetWork.iscene.Count == 1));
		Assert.Equal(6, ShareNetWork.iscene[0]);
		Do("click CallMuaKimCuong");
		UnityHost.Frame();
		Assert.Single(ShareNetWork.iscene);
		Do("click CallBack");
		Assert.True(On("FrameShop") && !On("FrameJewel"));
		// Escape in the hub leaves for the Game scene and sets iGameOver to 2.
		Do("key Escape");
		Assert.True(Until(() => Program.scene == "Game"));
		Assert.Equal(2, ShareNetWork.iGameOver);

		// opened straight from the inbox (11): back goes there
		OpenShop(1, 11);
		Assert.Equal(11, ShareNetWork.iscene[0]);
		Do("click CallBack");
		Assert.True(Until(() => Program.scene == "Inbox"));
		Assert.Equal(2, MenuControl.numinbox);
		Assert.Empty(ShareNetWork.iscene);
	}

	[Fact]
	public void LevelUpShares()
	{
		// The player is built locally with no server. face is null and FB.UserId is set, so the
		// share buttons log their calls to the console, which is captured here.
		ShareNetWork.player = new Player(7, "ann", "Ann", 5000, 2, 1, 0);
		ShareNetWork.player.table = new Table { iwin = 1 };
		ShareNative.face = null;
		string fb = FB.UserId;
		FB.UserId = "fb7";
		TextWriter cu = Console.Out;
		StringWriter ra = new StringWriter();
		Console.SetOut(ra);
		try
		{
			UnityHost.UnloadScene();
			ShopScenes.LevelUp();
			SceneBuilder.Activate();
			Program.Find("sDialogLevelup").SetActive(true);
			string caption = VN.capdo + ShareNetWork.player.getLevel();
			Do("click CallShareFaceBookLevelUp");
			Assert.Contains("[FB.Feed] fb7: " + caption + " | Ann" + VN.vualencapnhan1kimcuong, ra.ToString());
			Do("click CallShareTwiterLevelUp");
			Assert.Contains("[Application.OpenURL] https://twitter.com/intent/tweet?text=" + Uri.EscapeDataString(caption + " Ann" + VN.vualencapnhan1kimcuong), ra.ToString());
		}
		finally
		{
			Console.SetOut(cu);
			FB.UserId = fb;
			FB.IsLoggedIn = false;
			ShareNative.face = null;
		}
		// With isdangogameovertattay set, closing the level-up dialog shows FrameGameoverTatTay
		// instead of FrameGameover.
		ShareNetWork.isdangogameovertattay = true;
		Do("click CallCloseDialogLevelUp");
		Assert.True(On("FrameGameoverTatTay") && !On("sDialogLevelup") && !On("FrameGameover"));
		ShareNetWork.isdangogameovertattay = false;
	}
}
