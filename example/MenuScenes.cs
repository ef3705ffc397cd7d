// The menu scenes the host builds: "Game" (MenuControl), "BanBe" (FriendsControl, FriendsPublic),
// "Inbox" (Inbox, PublicInbox) and "Info" (InfoPlayer, PublicInfo), with the row prefabs their
// lists copy and the click scripts on the rows. Each has an ackcontrol that hands the server's
// messages to the Messenger every frame.
using System;
using UnityEngine;
using static SceneBuilder;

public static class MenuScenes
{
	/// <summary>
	/// A button the scene file wires to an action (as NGUI's button messages do): a click runs
	/// bam with the button.
	/// </summary>
	public class Nut : MonoBehaviour
	{
		public Action<GameObject> bam;

		void OnClick()
		{
			bam(gameObject);
		}
	}

	static void Chung()
	{
		Scenes.Common();
		Obj("ackcontrol").AddComponent<ackcontrol>();
	}

	/// <summary>
	/// A row prefab, kept out of the scene, with the children the screen finds in each copy.
	/// </summary>
	static GameObject Mau(string ten, params string[] con)
	{
		GameObject p = UnityHost.CreatePrefab(ten);
		p.AddComponent<BoxCollider>();
		p.AddComponent<UILabel>();
		p.AddComponent<UISprite>();
		foreach (string c in con) Widget(c, p);
		return p;
	}

	static GameObject Con(GameObject go, string ten)
	{
		return go.transform.Find(ten).gameObject;
	}

	// an avatar: the sprite whose rect the downloaded picture takes
	static void AnhDaiDien(GameObject go)
	{
		go.AddComponent<UI2DSprite>().sprite2D = Sprite.Create(new Texture2D(145, 145), new Rect(0f, 0f, 145f, 145f), new Vector2(0.5f, 0.5f));
	}

	// texts drawn as 3D text
	static void Chu(params GameObject[] ds)
	{
		foreach (GameObject go in ds) go.AddComponent<TextMesh>();
	}

	public static void Menu()
	{
		Chung();
		GameObject root = Obj("MenuControl");
		MenuControl mc = root.AddComponent<MenuControl>();
		// the panels the camera steps through, left to right
		string[] panel = { "Simple", "Tour", "Luckybox", "Challenge", "Social" };
		for (int i = 0; i < panel.Length; i++)
		{
			Obj("MenuControl/" + panel[i]).transform.localPosition = new Vector3(10f * i, 0f, 0f);
		}
		Fill(mc, root);
		AnhDaiDien(mc.sAvatar);
		mc.ssProfile.AddComponent<Nut>().bam = g => AutoFade.LoadLevel("Info", 0.5f, 0.2f, Color.clear);
		Hide(root, "FrameTour", "ScrollTour", "FrameSimple", "ScrollSimple", "FrameLoading", "FrameLuckyBox",
			"FrameDialogOffline", "sFrameDialogQuangCao", "sNews", "sFrameDialogNotification");
	}

	public static void BanBe()
	{
		Chung();
		GameObject root = Obj("FriendsControl");
		FriendsControl fc = root.AddComponent<FriendsControl>();
		fc.GridBanbe = Obj("FriendsControl/FrameFriends/GridBanbe");
		fc.itembanbe = Mau("itembanbe", "sinviteplay", "tvnumber", "sstar", "tvname", "tvlevel", "tvachievement", "savatar");
		fc.itembanbe.AddComponent<clicviewthongtinfriend>();
		Con(fc.itembanbe, "sinviteplay").AddComponent<clickinvitefriend>();
		AnhDaiDien(Con(fc.itembanbe, "savatar"));
		Fill(fc, root);
		fc.ScrollBarBanbe.AddComponent<UIScrollBar>();
		AnhDaiDien(fc.scoketquaseach);
		AnhDaiDien(fc.sProAvatar);
		Chu(fc.moneymax, fc.moneyearn, fc.moneywin);
		Hide(root, "sdialogaddnewfriend", "sloadingaddnewfriend", "scoketquaseach", "stringemptyseach", "camInfoFriend",
			"FrameInfo", "DialogInvite", "sinvitejakatar", "sinvitemoscow", "sinvitelasvegas", "sinvitetokyo",
			"sinvitelondon", "sinvitemonaco");
		Script<FriendsPublic>(Obj("FriendsPublic"));
	}

	public static void HopThu()
	{
		Chung();
		GameObject root = Obj("Inbox");
		Inbox ib = root.AddComponent<Inbox>();
		ib.GridThongtin = Obj("Inbox/Thongtin/GridThongtin");
		ib.GridThuong = Obj("Inbox/Thuong/GridThuong");
		ib.GridKhuyenMai = Obj("Inbox/KhuyenMai/GridKhuyenMai");
		ib.GridThanhTich = Obj("Inbox/ThanhTich/GridThanhTich");
		ib.itemthongtin = Mau("itemthongtin", "shot", "sclose", "sread");
		ib.itemthuong = Mau("itemthuong", "sicon", "btnnhan", "tvname", "tvthuong", "smoney");
		// the claim button: its name ends with the reward's index
		Con(ib.itemthuong, "btnnhan").AddComponent<Nut>().bam = g => Inbox.inhantthuong = int.Parse(g.name.Substring(7));
		ib.itemkhuyenmai = Mau("itemkhuyenmai", "sicon", "sview", "tvsale", "shot");
		Con(ib.itemkhuyenmai, "sview").AddComponent<clickkhuyenmai>();
		ib.itemthanhtich = Mau("itemthanhtich", "sicon", "sbgtoi", "snum", "tvname", "tvmoney", "schip", "sstar",
			"pivot500", "pivot5000", "pivot50000", "pivot500000", "pivotall");
		Fill(ib, root);
		ib.ScrollBarThongTin.AddComponent<UIScrollBar>();
		Hide(root, "DetailThongTin", "lbnothuong", "lbnokhuyenmai");
		Script<PublicInbox>(Obj("PublicInbox"));
	}

	public static void HoSo()
	{
		Chung();
		GameObject root = Obj("InfoPlayer");
		InfoPlayer ip = root.AddComponent<InfoPlayer>();
		ip.arrObjectFriend = new GameObject[5];
		ip.arrObjectAchi = new GameObject[5];
		ip.arrtvNumAchi = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			ip.arrObjectFriend[i] = Obj("InfoPlayer/sfriend" + i);
			AnhDaiDien(ip.arrObjectFriend[i]);
			ip.arrObjectFriend[i].SetActive(false);
			ip.arrObjectAchi[i] = Obj("InfoPlayer/sachi" + i);
			ip.arrtvNumAchi[i] = Obj("InfoPlayer/tvnumachi" + i);
		}
		Fill(ip, root);
		AnhDaiDien(ip.sAvatar);
		Chu(ip.tvMoney, ip.sXp, ip.tienthanglonnhat, ip.tongtienlonnhat, ip.sotienkiemdc);
		PublicInfo pi = Script<PublicInfo>(Obj("PublicInfo"));
		pi.camInfo.AddComponent<Camera>();
	}
}
