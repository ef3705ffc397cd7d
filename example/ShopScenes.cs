// The shop scene and the level-up dialog of the match scene.
using UnityEngine;
using static SceneBuilder;

public static class ShopScenes
{
	/// <summary>
	/// "Shop": RootShop wakes uigame, whose FrameShop (ShopControl, the hub) opens the gold, jewel
	/// and cue panels; ShopPublic (their tabs, the reconnect panel) switches between them.
	/// </summary>
	public static void Shop()
	{
		Scenes.Common();
		Obj("ackcontrol").AddComponent<ackcontrol>();
		GameObject root = Obj("RootShop");
		root.AddComponent<WinphoneBilling>();
		GameObject shop = Obj("RootShop/uigame/FrameShop");
		GameObject gold = Obj("RootShop/uigame/FrameMuaGold");
		GameObject jewel = Obj("RootShop/uigame/FrameJewel");
		GameObject stick = Obj("RootShop/uigame/FrameBuyStick");
		GameObject recon = Obj("RootShop/uigame/PanelRecon");

		ShopControl sc = shop.AddComponent<ShopControl>();
		sc.FrameMuaGold = gold;
		sc.FrameJewel = jewel;
		sc.FrameBuyStick = stick;
		sc.FrameShop = shop;
		Fill(sc, shop);

		MuaGoldControl mg = gold.AddComponent<MuaGoldControl>();
		mg.FrameShop = shop;
		mg.FrameMuaGold = gold;
		Fill(mg, gold);

		MuaKimCuong kc = jewel.AddComponent<MuaKimCuong>();
		kc.FrameShop = shop;
		kc.FrameKimCuong = jewel;
		// its own name, so that "type" finds it apart from the gold panel's
		kc.sMaSoGiftCode = Widget("sMaSoKimCuong", jewel);
		Fill(kc, jewel);

		// its own root, after RootShop's: its Start clears sceneshop before RootShop wakes the panels
		ShopPublic sp = Obj("ShopPublic").AddComponent<ShopPublic>();
		sp.PanelShop = shop;
		sp.PanelMuaGold = gold;
		sp.PanelMuaJewel = jewel;
		sp.FrameBuyStick = stick;
		sp.PanelRecon = recon;

		Script<RootShop>(root);
		string[] an = { "Frameloading", "FrameDialogInfoVip", "FrameGiftCodeDialog", "sSaleimage" };
		Hide(gold, an);
		Hide(gold, "sframedialogfreegold");
		Hide(jewel, an);
		Hide(root, "uigame");
		Hide(root.transform.Find("uigame").gameObject, "FrameMuaGold", "FrameJewel", "FrameBuyStick", "PanelRecon");
	}

	/// <summary>
	/// The level-up dialog for "GamePlayScene": hidden until the match's game over shows it.
	/// </summary>
	public static void LevelUp()
	{
		GameObject go = Obj("LevelUp");
		Script<LevelUp>(go);
		Hide(go, "sDialogLevelup", "FrameGameover", "FrameGameoverTatTay");
	}
}
