// The match scenes: practice, against the computer, against a virtual user, and the online
// match's helpers. All cameras are orthographic with size 8 (ShareNetWork.resizecameramain) on
// the 800x480 screen, so a camera sees 26.7 x 16 world units.
//   Table: the main camera at (0, 0); the table's units (x ±4, y ±2) drawn 2 world units each,
//   centred at x -3 (BanBi.TILE and BanBi.GOCX): screen x 70..550, y 120..360.
//   Stick: BgCamera and StickCamera at (0, -5); the stick's area x 6.3..8.3 (5.3..8.3 against the
//   computer or the virtual user), y -10..-1 is the screen's x 589..649 (559..649), y 90..360.
//   A drag that shoots: press at (620, 340), move down to (620, 170), release.
using UnityEngine;
using static SceneBuilder;

public static class MatchScenes
{
	/// <summary>
	/// Practice, "GamePlayHelpScene": the stick's objects at the root, as OfflineHelpStick finds them.
	/// </summary>
	public static void Help()
	{
		Stick(string.Empty);
		Camera cam = Table("/Table");
		GameObject gp = Obj("/GamePlay");
		gp.AddComponent<PhysicCore>();
		gp.AddComponent<OfflineHelpClientMoveBall>().balls = Obj("/Table/balls");
		gp.AddComponent<OfflineHelpClientClickManager>().cue = Obj("/Table/cue");
		gp.AddComponent<OfflineHelpEightBallClientGamePlay>();
		gp.AddComponent<OfflineHelpStick>();
		gp.AddComponent<OfflineHelpControl>();
		gp.AddComponent<AudioSource>();
		Script<OfflineHelpListAudio>(gp);
		Offline(gp, cam, "/Table/table", "/OnlyStick/StickMove");
	}

	/// <summary>
	/// Against the computer, "GamePlayLowAIComputerScene".
	/// </summary>
	public static void LowAI()
	{
		Stick("/Total");
		Camera cam = Table("/Total");
		MessageManager mm = Markers<MessageManager>("/Total/MessageManager");
		GameObject gp = Obj("/Total/GamePlay");
		gp.AddComponent<PhysicCore>();
		gp.AddComponent<OfflineLowAIClientMoveBall>().balls = Obj("/Total/balls");
		OfflineLowAIClientClickManager cm = gp.AddComponent<OfflineLowAIClientClickManager>();
		cm.cue = Obj("/Total/cue");
		cm.guideline = Sprite("/Total/guideline", 0f, 0f);
		gp.AddComponent<OfflineLowAIEightBallClientGamePlay>().messagemanager = mm;
		gp.AddComponent<OfflineLowAIEightBallTimeLine>();
		gp.AddComponent<OfflineLowAIStick>();
		Offline(gp, cam, "/Total/table", "/Total/OnlyStick/StickMove");
	}

	/// <summary>
	/// Against a virtual user, "GamePlayVirUserComputerScene": the loading screen first; when it
	/// ends it wakes playcontrolscript, which holds the game. sRoiBan wakes the leave control.
	/// </summary>
	public static void VirUser()
	{
		Stick("/Total");
		Camera cam = Table("/Total");
		GameObject cuecam = Cam("/Total/CueCamera", 0f, 0f, 1.8f);
		OfflineVirUserMessageManager mm = Markers<OfflineVirUserMessageManager>("/Total/MessageManager");
		GameObject gp = Obj("/Total/playcontrolscript");
		gp.AddComponent<OfflineVirUserPhysicCore>();
		gp.AddComponent<OfflineVirUserClientMoveBall>().balls = Obj("/Total/balls");
		OfflineVirUserClientClickManager cm = gp.AddComponent<OfflineVirUserClientClickManager>();
		cm.cue = Obj("/Total/cue");
		cm.guideline = Sprite("/Total/guideline", 0f, 0f);
		cm.maincamera = cam.gameObject;
		cm.cuestickcamera = cuecam;
		gp.AddComponent<OfflineVirUserEightBallClientGamePlay>().messagemanager = mm;
		gp.AddComponent<OfflineVirUserEightBallTimeLine>();
		OfflineVirUserStick st = gp.AddComponent<OfflineVirUserStick>();
		st.maincamera = cam.gameObject;
		st.cuestickcamera = cuecam;

		GameObject ld = Obj("/Total/loadingscript");
		OfflineVirUserLoadingControl lc = ld.AddComponent<OfflineVirUserLoadingControl>();
		lc.maincamera = cam;
		lc.hitpoincamera = Cam("/Total/HitPointCamera", 0f, 0f, 8f).GetComponent<Camera>();
		lc.stickcuecamera = cuecam.GetComponent<Camera>();
		lc.stable = lc.table = Obj("/Total/table");
		lc.stick_bg = Obj("/Total/ForStick/StickBg");
		lc.playcontrolscript = gp;
		lc.loadingscript = ld;
		Fill(lc, ld);

		GameObject rangoai = Obj("/Total/Rangoai");
		rangoai.AddComponent<OfflineVirUserRangoaiControl>();
		Obj("/Total/sRoiBan").AddComponent<NutKichHoat>().dich = rangoai;
		Hide(Obj("/Total"), "playcontrolscript", "Rangoai");
	}

	/// <summary>
	/// The online match's helpers, "GamePlayScene": the leave and connection notices, the potted-ball
	/// markers and the loading text; ackcontrol hands them the server's messages.
	/// </summary>
	public static void Online()
	{
		Cam("/Total/MainCamera", 0f, 0f, 8f).tag = "MainCamera";
		Sprite("/Total/table", BanBi.GOCX, 0f);
		Script<OfflineDisConnectManager>(Obj("/Total/DisConnect"));
		Markers<MessageManager>("/Total/MessageManager");
		GameObject ld = Obj("/Total/loading");
		ld.AddComponent<LoadingControl>();
		Script<loadingcontrol>(ld);
		Obj("/ackcontrol").AddComponent<ackcontrol>();
		ShopScenes.LevelUp();
	}

	// the power stick, its background and shadow, and the two cameras that see them
	static void Stick(string pre)
	{
		Cam(pre + "/ForStick/BgCamera", 0f, -5f, 8f);
		Sprite(pre + "/ForStick/StickBg", 7.485f, -5.5f);
		Sprite(pre + "/ForStick/StickBgShadow", 7.485f, -5.5f);
		Cam(pre + "/OnlyStick/StickCamera", 0f, -5f, 8f);
		Sprite(pre + "/OnlyStick/StickMove", 7.485f, -9.75f).AddComponent<BoxCollider2D>();
	}

	// the main camera, the table, ball0 .. ball15 and the cue
	static Camera Table(string pre)
	{
		GameObject cam = Cam(pre + "/MainCamera", 0f, 0f, 8f);
		cam.tag = "MainCamera";
		Sprite(pre + "/table", BanBi.GOCX, 0f);
		for (int i = 0; i < 16; i++)
		{
			Sprite(pre + "/balls/ball" + i, 0f, 0f);
		}
		Sprite(pre + "/cue", 0f, 0f);
		return cam.GetComponent<Camera>();
	}

	// the scene set-up of the offline scenes
	static void Offline(GameObject go, Camera cam, string table, string stick)
	{
		OfflineControl oc = go.AddComponent<OfflineControl>();
		oc.maincamera = cam;
		oc.stable = Obj(table);
		oc.stickmovebox = Obj(stick).GetComponent<BoxCollider2D>();
	}

	// six marker slots in a row under the table, and a marker per ball beside them
	static T Markers<T>(string path) where T : Component
	{
		GameObject go = Obj(path);
		go.transform.position = new Vector3(-10f, -6f, 0f);
		T mm = Script<T>(go);
		for (int i = 1; i <= 6; i++)
		{
			Obj(path + "/ballmenumes" + i).transform.localPosition = new Vector3(i, 0f, 0f);
		}
		return mm;
	}

	static GameObject Cam(string path, float x, float y, float size)
	{
		GameObject go = Obj(path);
		go.transform.position = new Vector3(x, y, -10f);
		go.AddComponent<Camera>().orthographicSize = size;
		return go;
	}

	static GameObject Sprite(string path, float x, float y)
	{
		GameObject go = Obj(path);
		go.transform.position = new Vector3(x, y, 0f);
		go.AddComponent<SpriteRenderer>();
		return go;
	}
}

/// <summary>
/// A button of the scene file that wakes an object when clicked (as NGUI's button-activate does).
/// </summary>
public class NutKichHoat : MonoBehaviour
{
	public GameObject dich;

	void OnClick()
	{
		dich.SetActive(true);
	}
}
