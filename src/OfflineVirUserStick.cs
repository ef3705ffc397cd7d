/*
 * Drives the on-screen power stick: a press inside a fixed region, then a downward drag, pulls the
 * stick sprite and the cue back, and releasing turns the drag length into shot power capped by the
 * equipped stick's tier. Nearly all state is static and shared with the gameplay, click-manager,
 * move-ball and timer classes. A touch shot goes through Shoot to mastershootball, which stores
 * the parameters and sets isrecv; later frames copy them into OfflineVirUserClientMoveBall once
 * ismovebeforehit reaches 2. A separate path, taken when isshooting is 1, waits 50 frames and
 * reads the shot from PlayerPrefs instead. The stick and its backgrounds slide sideways out of
 * view while a shot is pending and back to rest on request.
 */
using UnityEngine;
using UnityPluginForWindowsPhone;
using System;

public class OfflineVirUserStick : MonoBehaviour
{
	/// <summary>
	/// Counts frames in which a drag moved the stick; on release, together with the elapsed time,
	/// it separates a tap from a pull.
	/// </summary>
	public int biendemtouch;
	public static GameObject bgcamera;
	public static GameObject stickcamera;
	public static GameObject StickMove;
	public static GameObject StickBg;
	public static GameObject StickBgShadow;
	public static float initstickx;
	public static float initsticky;
	public static float initstickz;
	private Vector3 fixpos;
	private Vector3 fixstickpos;
	public static float ychange;
	public static float firstychange;
	public static float newsticky;
	public static float initstickbgx;
	public static float initstickbgy;
	public static float initstickbgz;
	public static float initstickshadowbgx;
	public static float initstickshadowbgy;
	public static float initstickshadowbgz;
	
	public static bool stickshot = false;
	public static bool flag = false;
	
	/// <summary>
	/// Power caps for stick tiers, read by loadMaxPower; OnEnable replaces these initial values
	/// with screen-scaled ones.
	/// </summary>
	private static float MAX_POWER_1 = 0.8f;
	private static float MAX_POWER_2 = 0.85f;
	private static float MAX_POWER_3 = 0.9f;
	private static float MAX_POWER_4 = 0.95f;
	private static float MAX_POWER_5 = 1.0f;
	private static float MAX_POWER_6 = 1.05f;
	private static float MAX_POWER_7 = 1.1f;
	private static float MAX_POWER_8 = 1.15f;
	private static float MAX_POWER_9 = 1.2f;
	/// <summary>
	/// Press region in the coordinates returned by vmath.get3Dposfrom2D: y from MAX_LEFT_Y to
	/// MAX_RIGHT_Y, x from MAX_UP_X to MAX_DOWN_X.
	/// </summary>
	private static float MAX_LEFT_Y = -10f;
	private static float MAX_RIGHT_Y = -1f;
	private static float MAX_UP_X = 5.3f;
	private static float MAX_DOWN_X = 8.3f;
	/// <summary>
	/// Longest downward drag that still moves the stick; a drag of exactly FIX_SIZE yields the full
	/// maxpower.
	/// </summary>
	private static float FIX_SIZE = 6f;
	/// <summary>
	/// Overwritten by each release's computed power or by the stored shootpower when a pending shot
	/// is handed over.
	/// </summary>
	public static double power = 0.7f;
	
	public static bool isrestart;
	
	public static double shootx;
	public static double shooty;
	public static double shootz;
	public static double shoothitx ;
	public static double shoothity;
	public static double shootpower;
	public static double cuex;
	public static double cuey;
	
	public static double alphareceived;
	
	/// <summary>
	/// Set by mastershootball when shot parameters are waiting; cleared once they are copied to
	/// OfflineVirUserClientMoveBall, or by resetstick.
	/// </summary>
	public static bool isrecv;
	public static bool sticksend;
	
	/// <summary>
	/// Frame counter for the isshooting path; it restarts at 1, so that path acts on the 50th
	/// increment (cnt 51).
	/// </summary>
	public static int cnt;
	
	/// <summary>
	/// Slide state: isinup at rest, ismovedown or ismoveup while sliding, isindown once slid away;
	/// new presses are ignored while isindown.
	/// </summary>
	public static bool ismovedown;
	public static bool ismoveup;
	public static bool isindown;
	public static bool isinup;
	public static bool isinit;
	
	public static float movestickx;
	public static float movestickbgx;
	public static float movestickbgshadowx;
	
	public static float timedowntouch;
	
	/// <summary>
	/// Tracks whether the three stick objects are active, so SetActive runs only when that state
	/// changes.
	/// </summary>
	private bool stickactive;
	
	public GameObject maincamera;
	public GameObject cuestickcamera;
	
	void OnEnable ()
	{
		// These limits are static and set to their base value times resizecameramain / 8 on every
		// enable, so re-enabling gives the same values; with resizecameramain 8 they are the base.
		MAX_LEFT_Y = UnityPluginForWindowsPhone.ShareNetWork.resizecameramain*-10f/8;
		MAX_RIGHT_Y = UnityPluginForWindowsPhone.ShareNetWork.resizecameramain*-1f/8;
		MAX_UP_X = UnityPluginForWindowsPhone.ShareNetWork.resizecameramain*5.3f/8;
		MAX_DOWN_X = UnityPluginForWindowsPhone.ShareNetWork.resizecameramain*8.3f/8;
		MAX_POWER_1 = UnityPluginForWindowsPhone.ShareNetWork.resizecameramain*0.8f/8;
		MAX_POWER_2 = UnityPluginForWindowsPhone.ShareNetWork.resizecameramain*0.85f/8;
		MAX_POWER_3 = UnityPluginForWindowsPhone.ShareNetWork.resizecameramain*0.9f/8;
		MAX_POWER_4 = UnityPluginForWindowsPhone.ShareNetWork.resizecameramain*0.95f/8;
		MAX_POWER_5 = UnityPluginForWindowsPhone.ShareNetWork.resizecameramain*1.0f/8;
		MAX_POWER_6 = UnityPluginForWindowsPhone.ShareNetWork.resizecameramain*1.05f/8;
		MAX_POWER_7 = UnityPluginForWindowsPhone.ShareNetWork.resizecameramain*1.1f/8;
		MAX_POWER_8 = UnityPluginForWindowsPhone.ShareNetWork.resizecameramain*1.15f/8;
		MAX_POWER_9 = UnityPluginForWindowsPhone.ShareNetWork.resizecameramain*1.2f/8;
		FIX_SIZE = UnityPluginForWindowsPhone.ShareNetWork.resizecameramain*6f/8;
		power = UnityPluginForWindowsPhone.ShareNetWork.resizecameramain*0.7f/8;
		stickactive = true;
		
		// Found by absolute hierarchy path; the code below uses the results without null checks,
		// so these objects have to exist when this is enabled.
		bgcamera = GameObject.Find("/Total/ForStick/BgCamera");
		stickcamera = GameObject.Find("/Total/OnlyStick/StickCamera");
		StickMove = GameObject.Find("/Total/OnlyStick/StickMove");
		StickBg = GameObject.Find("/Total/ForStick/StickBg");
		StickBgShadow = GameObject.Find("/Total/ForStick/StickBgShadow");
		
		// fixpos is a background-camera world point; its screen x becomes the left edge of the
		// stick camera's viewport.
		fixpos = new Vector3(7.5f,-8.425f,-21);
		fixstickpos = new Vector3(7.485f,-9.75f,-2.234619f);
		fixpos = bgcamera.GetComponent<Camera>().WorldToScreenPoint(fixpos);
		stickcamera.GetComponent<Camera>().rect = new Rect(fixpos.x/Screen.width,0,1,1);
		
		// Maps fixstickpos from the background camera's world, through screen space, into the
		// stick camera's world; the result becomes the rest position resetstick returns to.
		Vector3 pos =  bgcamera.GetComponent<Camera>().WorldToScreenPoint(fixstickpos);
		Vector3 wpos = stickcamera.GetComponent<Camera>().ScreenToWorldPoint(pos);
		StickMove.transform.position = wpos;
		initstickx = StickMove.transform.position.x;
		initsticky = StickMove.transform.position.y;
		initstickz = StickMove.transform.position.z;
		
		initstickbgx = StickBg.transform.position.x;
		initstickbgy = StickBg.transform.position.y;
		initstickbgz = StickBg.transform.position.z;
		
		initstickshadowbgx = StickBgShadow.transform.position.x;
		initstickshadowbgy = StickBgShadow.transform.position.y;
		initstickshadowbgz = StickBgShadow.transform.position.z;
		
		// Runs after the rest positions are recorded, because resetstick moves the objects back to
		// them.
		reStart();
		isinit = true;
	}
	public static void setrestart()
	{
		isrestart = true;
	}
	void reStart()
	{
		resetstick();
	}
	/// <summary>
	/// Puts the three objects at their rest positions, restores shadow alpha 0.6 and clears every
	/// shot and slide flag, leaving isinup true and cnt at 1; it does not reactivate objects hidden
	/// by a slide.
	/// </summary>
	public static void resetstick()
	{
		StickMove.transform.position = new Vector3(initstickx,initsticky,initstickz);
		StickBg.transform.position = new Vector3(initstickbgx,initstickbgy,initstickbgz);
		StickBgShadow.transform.position = new Vector3(initstickshadowbgx,initstickshadowbgy,initstickshadowbgz);
		StickBgShadow.GetComponent<SpriteRenderer>().color = new Color(0f,0f,0f,0.6f);
		
		newsticky = initsticky;
		movestickx = initstickx;
		movestickbgx = initstickbgx;
		movestickbgshadowx = initstickshadowbgx;
		cnt = 1;
		isrecv = false;
		sticksend = stickshot = false;
		isrestart = false;
		ismovedown = false;
		ismoveup = false;
		isinup = true;
		isindown = false;
		flag = false;
	}
	/// <summary>
	/// Each frame runs in order: the stored-shot path, the slide animation, forwarding a pending
	/// shot, then touch handling; each of the later stages can return early.
	/// </summary>
	void Update ()
	{
		if(!isinit)
		{
			if(!OfflineVirUserEightBallClientGamePlay.initflag)
				return;
			reStart();
			isinit = true;
		}
		// Clears isnewshot on every counted frame; after 50 frames the shot is dropped if
		// timeRemaining is at most 1, a press is active or the game is finished.
		if(OfflineVirUserEightBallClientGamePlay.initflag && isinit && OfflineVirUserEightBallClientGamePlay.isshooting == 1)
		{
			OfflineVirUserEightBallClientGamePlay.isnewshot = false;
			cnt ++;
			if(cnt <= 50)
				return;

			OfflineVirUserEightBallClientGamePlay.isshooting = 0;
			cnt = 1;
			if(OfflineVirUserEightBallTimeLine.timeRemaining <= 1 || flag || OfflineVirUserEightBallClientGamePlay.isfinished)
			{
				resetstick();
				return;
			}
			sticksend = true;
			
			OfflineVirUserEightBallClientGamePlay.setparabeforeshot();
			if(isinup || ismoveup)
			{
				ismoveup = false;
				movedownstick();
			}
			OfflineVirUserTotalTimer.canceltime = true;
			OfflineVirUserClientClickManager.ismovebeforehit = 0;
			// Missing keys fall back to the defaults shown; with all keys absent the direction is
			// zero and pw is 0.5.
			String dxx = PlayerPrefs.GetString ("dxx","0.0");
			String dyy = PlayerPrefs.GetString ("dyy","0.0");
			String dzz = PlayerPrefs.GetString ("dzz","0.0");
			String pww = PlayerPrefs.GetString ("pww","0.5");
			String hitxx = PlayerPrefs.GetString ("hitxx","0.0");
			String hityy = PlayerPrefs.GetString ("hityy","0.0");
			String cuexx = PlayerPrefs.GetString ("cuexx","0.0");
			String cueyy = PlayerPrefs.GetString ("cueyy","0.0");
			OfflineVirUserClientMoveBall.dx = float.Parse(dxx);
			OfflineVirUserClientMoveBall.dy = float.Parse(dyy);
			OfflineVirUserClientMoveBall.dz = float.Parse(dzz);
			OfflineVirUserClientMoveBall.pw = float.Parse(pww);
			OfflineVirUserClientMoveBall.hitx = float.Parse(hitxx);
			OfflineVirUserClientMoveBall.hity = float.Parse(hityy);
			OfflineVirUserClientMoveBall.cuex = float.Parse(cuexx);
			OfflineVirUserClientMoveBall.cuey = float.Parse(cueyy);
			// This path sets stickshot directly and skips mastershootball and the ismovebeforehit
			// handshake.
			stickshot = true;
			sticksend = false;
			isrecv = false;

		}

		// Slides right 0.5 units per frame; once x passes 9 the objects are hidden and isindown is
		// set. Example: from a rest x of 6 it takes 7 frames, ending at 9.5.
		if(ismovedown)
		{
			movestickx += 0.5f;
			movestickbgx += 0.5f;
			movestickbgshadowx += 0.5f;
			if(movestickx > 9f)
			{
				ismovedown = false;
				isindown = true;
				if(stickactive)
				{
					stickactive = false;
					StickBgShadow.SetActive(false);
					StickBg.SetActive(false);
					StickMove.SetActive(false);
				}
				isinup = false;

			}
			StickMove.transform.position = new Vector3(movestickx,initsticky,initstickz);
			StickBg.transform.position = new Vector3(movestickbgx,initstickbgy,initstickbgz);
			StickBgShadow.transform.position = new Vector3(movestickbgshadowx,initstickshadowbgy,initstickshadowbgz);
		}
		if(ismoveup)
		{
			movestickx -= 0.5f;
			movestickbgx -= 0.5f;
			movestickbgshadowx -= 0.5f;
			// On reaching the rest x it snaps to the exact rest positions and leaves Update,
			// skipping touch handling for that frame.
			if(movestickx <= initstickx)
			{
				StickMove.transform.position = new Vector3(initstickx,initsticky,initstickz);
				StickBg.transform.position = new Vector3(initstickbgx,initstickbgy,initstickbgz);
				StickBgShadow.transform.position = new Vector3(initstickshadowbgx,initstickshadowbgy,initstickshadowbgz);
				ismoveup = false;
				isindown = false;
				isinup = true;
				return;
			}

			StickMove.transform.position = new Vector3(movestickx,initsticky,initstickz);
			StickBg.transform.position = new Vector3(movestickbgx,initstickbgy,initstickbgz);
			StickBgShadow.transform.position = new Vector3(movestickbgshadowx,initstickshadowbgy,initstickshadowbgz);
			if(!stickactive)
			{
				stickactive = true;
				StickBgShadow.SetActive(true);
				StickBg.SetActive(true);
				StickMove.SetActive(true);
			}
		}


		// While a shot is in progress on the move-ball side, no pending shot is forwarded and
		// touches are ignored.
		if(OfflineVirUserClientMoveBall.shoted)
			return;

		// ismovebeforehit is driven by the click manager: while it reads 0 the cue move is started
		// with the stored angle; at 2 the stored shot is handed over.
		if(isrecv && OfflineVirUserClientClickManager.ismovebeforehit == 0)
		{
			OfflineVirUserTotalTimer.canceltime = true;
			OfflineVirUserClientClickManager.MoveBeforeHit(alphareceived);
		}
		if(isrecv && OfflineVirUserClientClickManager.ismovebeforehit == 2)
		{
			OfflineVirUserClientClickManager.ismovebeforehit = 0;
			// The pending shot's stored power replaces the shared power before being copied into
			// pw.
			power = shootpower;
			OfflineVirUserClientMoveBall.dx = shootx;
			OfflineVirUserClientMoveBall.dy = shooty;
			OfflineVirUserClientMoveBall.dz = shootz;
			OfflineVirUserClientMoveBall.pw = power;
			OfflineVirUserClientMoveBall.hitx = shoothitx;
			OfflineVirUserClientMoveBall.hity = shoothity;
			OfflineVirUserClientMoveBall.cuex = cuex;
			OfflineVirUserClientMoveBall.cuey = cuey;
			stickshot = true;
			sticksend = false;
			isrecv = false;
		}
		// Touch input is accepted only for a new shot while player2 is off, no hole is being
		// selected and the stick is not slid away.
		if(!OfflineVirUserEightBallClientGamePlay.batmes)
			return;
		
		if(!OfflineVirUserEightBallClientGamePlay.isnewshot)
			return;
		if(OfflineVirUserEightBallClientGamePlay.player2)
			return;
		if(OfflineVirUserEightBallClientGamePlay.isselecthole)
			return;
		if(isindown)
			return;
		// A press is refused while firstmove is 2, 3, 6 or 7; only a press inside the region
		// starts a pull and records its y as the drag origin.
		if(Input.GetMouseButtonDown(0) && !flag && OfflineVirUserEightBallMoveCueBall.firstmove != 2 && OfflineVirUserEightBallMoveCueBall.firstmove != 3 && OfflineVirUserEightBallMoveCueBall.firstmove != 6 && OfflineVirUserEightBallMoveCueBall.firstmove != 7)   // for one single tap
		{
			Vector3 pos =  OfflineVirUserAssemblyCSharp.vmath.get3Dposfrom2D(Input.mousePosition);
			OfflineVirUserClientClickManager.downtouchstick = OfflineVirUserAssemblyCSharp.vmath.get3Dposfrom2D(Input.mousePosition);
			timedowntouch = Time.time;
			biendemtouch = 0;
			ychange = pos.y;
			float  xchange = pos.x;
			if(ychange >= MAX_LEFT_Y && ychange <= MAX_RIGHT_Y && xchange <= MAX_DOWN_X && xchange >= MAX_UP_X)
			{
				firstychange = ychange;
				flag = true;
			}

		}
		if(Input.GetMouseButton(0) && flag)
		{
			Vector3 pos = OfflineVirUserAssemblyCSharp.vmath.get3Dposfrom2D(Input.mousePosition);
			// Moving outside the region's x band while holding cancels the pull.
			if(pos.x < MAX_UP_X || pos.x > MAX_DOWN_X)
			{
				resetstick();
				return;
			}
			
			// Only drags below the origin and within FIX_SIZE of it move the stick; newsticky adds
			// each frame's y change so the stick follows the finger.
			if((firstychange - pos.y <= FIX_SIZE) && pos.y <= firstychange)
			{
				newsticky = newsticky + pos.y - ychange;
				StickMove.transform.position = new Vector3(initstickx,newsticky,pos.z);
				ychange = pos.y;
				
				biendemtouch++;
				// tilekeo is the drag as a fraction of FIX_SIZE; shadow alpha is 0.6 minus that,
				// and the cue is pulled back 3 units per full drag.
				float tilekeo = Math.Abs((newsticky-initsticky)/FIX_SIZE);
				if(0.6f - tilekeo >= 0f)
				{
					StickBgShadow.GetComponent<SpriteRenderer>().color = new Color(0f,0f,0f,0.6f - tilekeo);
				}
				
				float dichgay = tilekeo*3f + OfflineVirUserLoadingControl.dichgay;
				// Offsets the cue by dichgay from fixpointforcuestick along the aim angle plus pi,
				// then maps it through screen space into the cue stick camera. Example: tilekeo
				// 0.5 with a loading dichgay of 0 gives dichgay 1.5.
				double gocgay = OfflineVirUserClientClickManager.alphaforcuestick + OfflineVirUserAssemblyCSharp.vmath.M_PI;
				Vector3 cuepos = new Vector3(OfflineVirUserClientClickManager.fixpointforcuestick.x - dichgay*(float)Math.Sin(gocgay),OfflineVirUserClientClickManager.fixpointforcuestick.y + dichgay*(float)Math.Cos(gocgay),-1);
				Vector3 screenpos =  maincamera.GetComponent<Camera>().WorldToScreenPoint(cuepos);
				Vector3 stickpos = cuestickcamera.GetComponent<Camera>().ScreenToWorldPoint(screenpos);
				OfflineVirUserClientClickManager.cuestick.transform.position = stickpos;
			}
		}
		if(Input.GetMouseButtonUp(0) && flag)
		{
			// A release within 0.2 s with fewer than 15 drag frames counts as a tap: it requests a
			// guide line at the release point and cancels the pull.
			if(biendemtouch < 15 && Time.time - timedowntouch < 0.2f)
			{
				biendemtouch = 0;
				OfflineVirUserClientClickManager.veguideline = true;
				OfflineVirUserClientClickManager.uptouchstick = OfflineVirUserAssemblyCSharp.vmath.get3Dposfrom2D(Input.mousePosition);
				resetstick();
				flag = false;
				return;
			}
			StickMove.transform.position = new Vector3(initstickx,initsticky,initstickz);
			StickBgShadow.GetComponent<SpriteRenderer>().color = new Color(0f,0f,0f,0.6f);
			newsticky = initsticky;
			
			// Drags of 0.7 or less shoot nothing; beyond that power rises linearly. Example:
			// FIX_SIZE 6, maxpower 1 and a 3.35 drag give (3.35 - 0.7) / 5.3 = 0.5.
			if(firstychange - ychange <= 0.7f)
			{
				resetstick();
				return;
			}
			float maxpower = MAX_POWER_1;
			// The cap comes from table.you's stick when player1 is set, otherwise from
			// table.sale's stick.
			if(OfflineVirUserEightBallClientGamePlay.player1)
			{
				maxpower = loadMaxPower(ShareNetWork.player.table.you.idstick);
			}
			else
			{
				maxpower = loadMaxPower(ShareNetWork.player.table.sale.idstick);
			}
			power = (Math.Abs(ychange - firstychange) - 0.7f)/(FIX_SIZE - 0.7f)*maxpower;
			
			if(power <= 0.01f)
			{
				resetstick();
				return;
			}
			if(power > maxpower)
				power =maxpower;
			// x and y of the aim direction are negated; the cue ball's current simulated position
			// and the aim angle are passed along.
			Vector3 dirshot = OfflineVirUserAssemblyCSharp.vmath.dirShot(OfflineVirUserClientClickManager.alpha);
			Shoot(-dirshot.x,-dirshot.y,dirshot.z,OfflineVirUserHitPoint.hitpoint_x,OfflineVirUserHitPoint.hitpoint_y,power,OfflineVirUserAssemblyCSharp.myProgram.balls.ball[0].r.x,OfflineVirUserAssemblyCSharp.myProgram.balls.ball[0].r.y,OfflineVirUserClientClickManager.alpha);
			
			flag = false;

		}
	}
	public static void movedownstick()
	{
		ismovedown = true;
	}
	public static void moveupstick()
	{
		ismoveup = true;
	}
	
	
	/// <summary>
	/// Rechecks that a new shot is allowed, time remains, a pull is active and the game is not
	/// finished, resetting otherwise; it then starts the slide away and hands over to
	/// mastershootball.
	/// </summary>
	void Shoot(double dirx,double diry,double dirz,double hitx,double hity,double shotpower,double cueballx,double cuebally,double shotalpha)
	{
		if(!OfflineVirUserEightBallClientGamePlay.isnewshot || OfflineVirUserEightBallTimeLine.timeRemaining <= 1 || !flag || OfflineVirUserEightBallClientGamePlay.isfinished)
		{
			resetstick();
			return;
		}
		sticksend = true;

		OfflineVirUserEightBallClientGamePlay.setparabeforeshot();
		if(isinup || ismoveup)
		{
			ismoveup = false;
			movedownstick();
		}
		OfflineVirUserControl.danhlandau = false;
		mastershootball(dirx,diry,dirz,hitx,hity,shotpower,cueballx,cuebally,shotalpha);
	}
	/// <summary>
	/// Stores the shot for the ismovebeforehit handshake in Update, increments turnnum and raises
	/// isrecv.
	/// </summary>
	public static void mastershootball(double dirx,double diry,double dirz,double hitx,double hity,double shotpower,double cueballx,double cuebally,double shotalpha)
	{
		shootx = dirx;
		shooty = diry;
		shootz = dirz;
		shoothitx = hitx;
		shoothity = hity;
		shootpower = shotpower;
		cuex = cueballx;
		cuey = cuebally;
		alphareceived = shotalpha;
		OfflineVirUserEightBallClientGamePlay.turnnum++;
		isrecv = true;
		dichuyengiataogay();
	}
	/// <summary>
	/// While ismovebeforehit stays at 100, neither branch in Update fires, so the stored shot waits
	/// until the click manager moves it to 0 or 2.
	/// </summary>
	public static void dichuyengiataogay()
	{
		OfflineVirUserClientClickManager.ismovebeforehit = 100;
		OfflineVirUserClientClickManager.posforcuestickmovebeforehit = 9;
	}
	/// <summary>
	/// Takes the first arrStick entry with this id: sucmanh 0–7 picks MAX_POWER_1–8, and any other
	/// value picks MAX_POWER_9. A null list or no match gives MAX_POWER_1. Example: sucmanh 3 with
	/// resizecameramain 8 gives 0.95.
	/// </summary>
	float loadMaxPower(int idstick)
	{
		if(ShareNetWork.arrStick != null)
		{
			for(int i=0;i<ShareNetWork.arrStick.Count;i++)
			{
				if(ShareNetWork.arrStick[i].id == idstick)
				{
					UnityPluginForWindowsPhone.OStick stick_ = ShareNetWork.arrStick[i];
					if(stick_.sucmanh == 0)
					{
						return MAX_POWER_1;
					}else if(stick_.sucmanh == 1)
					{
						return MAX_POWER_2;
					}else if(stick_.sucmanh == 2)
					{
						return MAX_POWER_3;
					}else if(stick_.sucmanh == 3)
					{
						return MAX_POWER_4;
					}else if(stick_.sucmanh == 4)
					{
						return MAX_POWER_5;
					}else if(stick_.sucmanh == 5)
					{
						return MAX_POWER_6;
					}else if(stick_.sucmanh == 6)
					{
						return MAX_POWER_7;
					}else if(stick_.sucmanh == 7)
					{
						return MAX_POWER_8;
					}else 
					{
						return MAX_POWER_9;
					}
				}
			}
			
		}
		return MAX_POWER_1;
	}
}
