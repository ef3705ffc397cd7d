/*
 * Drives the pull-back power stick for shooting the cue ball, with all state static and shared.
 * xulycamera looks up the stick objects and records their rest positions, which resetstick and
 * Update then rely on. Each frame Update slides the stick panel when asked, hands any queued shot
 * to OfflineHelpClientMoveBall, and turns a downward drag inside the grab area into shot power. On
 * release, Shoot and mastershootball only store the shot and set isrecv. The hand-over happens in
 * a later Update.
 */
using UnityEngine;

public class OfflineHelpStick : MonoBehaviour {

	public static GameObject bgcamera;
	public static GameObject stickcamera;
	
	public static GameObject StickMove;
	public static GameObject StickBg;
	public static GameObject StickBgShadow;
	public static float initstickx;
	public static float initsticky;
	public static float initstickz;
	public static float ychange;
	/// <summary>
	/// Shot strength passed on as OfflineHelpClientMoveBall.pw. xulycamera rescales the default,
	/// and each release or received shot overwrites it.
	/// </summary>
	public static float power = 0.7f;
	public static float firstychange;
	public static float newsticky;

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
	/// Grab area in the world coordinates returned by vmath.get3Dposfrom2D. A press counts only if
	/// its y lies between MAX_LEFT_Y and MAX_RIGHT_Y and its x between MAX_UP_X and MAX_DOWN_X.
	/// </summary>
	private static float MAX_LEFT_Y = -10.0f;
	private static float MAX_RIGHT_Y = -1.0f;
	private static float MAX_UP_X = 6.3f;
	private static float MAX_DOWN_X = 8.3f;
	/// <summary>
	/// Longest pull that is followed, in the same units. A pull of FIX_SIZE gives full power.
	/// </summary>
	private static float FIX_SIZE = 6.0f;
	
	public static float initstickbgx;
	public static float initstickbgy;
	public static float initstickbgz;
	
	public static float initstickshadowbgx;
	public static float initstickshadowbgy;
	public static float initstickshadowbgz;
	
	/// <summary>
	/// True from a press inside the grab area until release or reset. Shoot refuses the shot when
	/// it is false.
	/// </summary>
	public static bool flag = false;
	
	public static bool stickshot = false;
	public static bool isrestart = false;
	/// <summary>
	/// Queued shot, filled by mastershootball and copied to OfflineHelpClientMoveBall when Update
	/// hands it over.
	/// </summary>
	public static float shootx, shooty, shootz, shoothitx, shoothity, shootpower, cuex, cuey, alphareceived;
	public static bool isrecv = false;
	
	public static bool sticksend = false;
	
	/// <summary>
	/// ismovedown and ismoveup ask Update to slide the panel, and isindown and isinup record where
	/// it rests.
	/// </summary>
	public static bool ismovedown = false;
	public static bool ismoveup = false;
	public static bool isindown = false;
	public static bool isinup = false;
	
	public static float movestickx, movestickbgx, movestickbgshadowx;
	public static Vector3 fixpos, fixstickpos;
	// Use this for initialization
	void Start () {
	}
	
	public static void xulycamera()
	{
		bgcamera = GameObject.Find("/ForStick/BgCamera");
		stickcamera = GameObject.Find("/OnlyStick/StickCamera");
		StickMove = GameObject.Find("/OnlyStick/StickMove");
		StickBg = GameObject.Find("/ForStick/StickBg");
		StickBgShadow = GameObject.Find("/ForStick/StickBgShadow");
		
		// These world points are seen through bgcamera and converted to screen pixels, so the
		// stick camera and sprite line up with that view whatever the screen size.
		fixpos = new Vector3(7.5f,-8.425f,-21.0f);
		fixstickpos = new Vector3(7.485f,-9.75f,-2.234619f);
		
		fixpos = bgcamera.GetComponent<Camera>().WorldToScreenPoint(fixpos);
		// The stick viewport starts at fixpos's screen x as a fraction of the width, e.g. 600 px
		// on a 1200 px screen gives 0.5.
		stickcamera.GetComponent<Camera>().rect = new Rect(fixpos.x/Screen.width, 0.0f, 1, 1);
		
		Vector3 pos = bgcamera.GetComponent<Camera>().WorldToScreenPoint(fixstickpos);
		// The screen point is mapped back through stickcamera, so StickMove appears where bgcamera
		// shows fixstickpos.
		Vector3 wpos = stickcamera.GetComponent<Camera>().ScreenToWorldPoint(pos);
		StickMove.transform.position = wpos;
		
		// Rest positions are read after placement. resetstick and the upward slide return the
		// sprites to them.
		initstickx = StickMove.transform.position.x;
		initsticky = StickMove.transform.position.y;
		initstickz = StickMove.transform.position.z;
		
		initstickbgx = StickBg.transform.position.x;
		initstickbgy = StickBg.transform.position.y;
		initstickbgz = StickBg.transform.position.z;
		
		initstickshadowbgx = StickBgShadow.transform.position.x;
		initstickshadowbgy = StickBgShadow.transform.position.y;
		initstickshadowbgz = StickBgShadow.transform.position.z;
		resetstick();
		
		// Limits are their base values scaled by resizecameramain/8, so a second load gives the same
		// limits. With a value of 8 they stay unchanged.
		MAX_LEFT_Y = UnityPluginForWindowsPhone.ShareNetWork.resizecameramain*-10.0f/8f;
		MAX_RIGHT_Y = UnityPluginForWindowsPhone.ShareNetWork.resizecameramain*-1.0f/8f;
		MAX_UP_X = UnityPluginForWindowsPhone.ShareNetWork.resizecameramain*6.3f/8f;
		MAX_DOWN_X = UnityPluginForWindowsPhone.ShareNetWork.resizecameramain*8.3f/8f;
		
		MAX_POWER_1 = UnityPluginForWindowsPhone.ShareNetWork.resizecameramain*0.8f/8f;
		MAX_POWER_2 = UnityPluginForWindowsPhone.ShareNetWork.resizecameramain*0.85f/8f;
		MAX_POWER_3 = UnityPluginForWindowsPhone.ShareNetWork.resizecameramain*0.9f/8f;
		MAX_POWER_4 = UnityPluginForWindowsPhone.ShareNetWork.resizecameramain*0.95f/8f;
		MAX_POWER_5 = UnityPluginForWindowsPhone.ShareNetWork.resizecameramain*1.0f/8f;
		MAX_POWER_6 = UnityPluginForWindowsPhone.ShareNetWork.resizecameramain*1.05f/8f;
		MAX_POWER_7 = UnityPluginForWindowsPhone.ShareNetWork.resizecameramain*1.1f/8f;
		MAX_POWER_8 = UnityPluginForWindowsPhone.ShareNetWork.resizecameramain*1.15f/8f;
		MAX_POWER_9 = UnityPluginForWindowsPhone.ShareNetWork.resizecameramain*1.2f/8f;
		FIX_SIZE = UnityPluginForWindowsPhone.ShareNetWork.resizecameramain*6.0f/8f;
		power = UnityPluginForWindowsPhone.ShareNetWork.resizecameramain*0.7f/8f;
	}
	
	/// <summary>
	/// Defers the reset to the next Update instead of resetting at once.
	/// </summary>
	public static void setrestart()
	{
		isrestart = true;
	}
	
	void reStart()
	{
		resetstick();
	}
	
	/// <summary>
	/// Puts the sprites and the shadow alpha back at rest and marks the panel as up. It clears the
	/// drag, slide and pending-shot flags, so a shot queued by mastershootball but not yet handed
	/// over is dropped.
	/// </summary>
	public static void resetstick()
	{
		StickMove.transform.position = new Vector3(initstickx, initsticky, initstickz);
		
		StickBg.transform.position = new Vector3(initstickbgx, initstickbgy, initstickbgz);
		StickBgShadow.transform.position = new Vector3(initstickshadowbgx, initstickshadowbgy, initstickshadowbgz);
		StickBgShadow.GetComponent<SpriteRenderer>().color = new Color(0f, 0f, 0f, 0.6f);
		
		newsticky = initsticky;
		
		movestickx = initstickx;
		movestickbgx = initstickbgx;
		movestickbgshadowx = initstickshadowbgx;
		
		isrecv = false;
		sticksend = false;
		isrestart = false;
		
		ismovedown = false;
		ismoveup = false;
		isinup = true;
		isindown = false;
		
		flag = false;

		// The cue is placed DICHGAY from fixpointforcuestick at angle alphaforcuestick+PI. With
		// sin(a+PI) = -sin a and cos(a+PI) = -cos a, a = 0 puts it DICHGAY below the point.
		if (OfflineHelpClientClickManager.cuestick!=null) {
			Vector3 posi = new Vector3(OfflineHelpClientClickManager.fixpointforcuestick.x-OfflineHelpClientClickManager.DICHGAY*(float)System.Math.Sin(OfflineHelpClientClickManager.alphaforcuestick+OfflineHelpAssemblyCSharp.vmath.M_PI), 
			                OfflineHelpClientClickManager.fixpointforcuestick.y+OfflineHelpClientClickManager.DICHGAY*(float)System.Math.Cos(OfflineHelpClientClickManager.alphaforcuestick+OfflineHelpAssemblyCSharp.vmath.M_PI), -1.0f);
			OfflineHelpClientClickManager.cuestick.transform.position = posi;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(isrestart)
		{
			reStart();
		}
		
		// Nothing below runs while isduocdanhbong8 is false, including the queued-shot hand-over.
		if (!OfflineHelpControl.isduocdanhbong8) return;
		
		// The panel moves 0.5 units per frame, so its speed follows the frame rate. It stops once
		// x passes 11, e.g. from 8.0 it takes seven frames and ends at 11.5.
		if(ismovedown)
		{
			movestickx = movestickx + 0.5f;
			movestickbgx = movestickbgx + 0.5f;
			movestickbgshadowx = movestickbgshadowx + 0.5f;
			if(movestickx > 11.0f)
			{
				ismovedown = false;
				isindown = true;
				isinup =false; 
			}
			
			StickMove.transform.position = new Vector3(movestickx, initsticky, initstickz);
			StickBg.transform.position = new Vector3(movestickbgx, initstickbgy, initstickbgz);
			StickBgShadow.transform.position = new Vector3(movestickbgshadowx, initstickshadowbgy, initstickshadowbgz);
		}
		
		if(ismoveup)
		{
			movestickx = movestickx - 0.5f;
			movestickbgx = movestickbgx - 0.5f;
			movestickbgshadowx = movestickbgshadowx - 0.5f;
			// On reaching rest, the sprites snap there and Update returns, skipping pointer input
			// for that frame.
			if(movestickx <= initstickx)
			{
				StickMove.transform.position = new Vector3(initstickx, initsticky, initstickz);
				StickBg.transform.position = new Vector3(initstickbgx, initstickbgy, initstickbgz);
				StickBgShadow.transform.position = new Vector3(initstickshadowbgx, initstickshadowbgy, initstickshadowbgz);
				ismoveup = false;
				isindown =false;
				isinup = true;
				return;
			}
			StickMove.transform.position = new Vector3(movestickx, initsticky, initstickz);
			StickBg.transform.position = new Vector3(movestickbgx, initstickbgy, initstickbgz);
			StickBgShadow.transform.position = new Vector3(movestickbgshadowx, initstickshadowbgy, initstickshadowbgz);
		}
		
		// A received shot waits here. MoveBeforeHit is called each frame while ismovebeforehit is
		// 0, and the values are copied over only once it reads 2.
		if(isrecv)
		{
			if(OfflineHelpClientClickManager.ismovebeforehit == 0)
			{
				OfflineHelpClientClickManager.MoveBeforeHit(alphareceived);
			}
		}
		
		if(isrecv)
		{
			if(OfflineHelpClientClickManager.ismovebeforehit == 2)
			{
				OfflineHelpClientClickManager.ismovebeforehit = 0;
				power = shootpower;
				OfflineHelpClientMoveBall.dx = shootx;
				OfflineHelpClientMoveBall.dy = shooty;
				OfflineHelpClientMoveBall.dz = shootz;
				OfflineHelpClientMoveBall.pw = power;
				OfflineHelpClientMoveBall.hitx = shoothitx;
				OfflineHelpClientMoveBall.hity = shoothity;
				OfflineHelpClientMoveBall.cuex = cuex;
				OfflineHelpClientMoveBall.cuey = cuey;
				stickshot = true;
				sticksend = false;
				isrecv = false;
			}
		}
		
		if(!OfflineHelpEightBallClientGamePlay.isnewshot) return;
		
		// With resizecameramain at 8, the grab area is x from 6.3 to 8.3 and y from -10 to -1.
		if(Input.GetMouseButtonDown(0) && flag == false)
		{
			Vector3 vec = OfflineHelpAssemblyCSharp.vmath.get3Dposfrom2D(Input.mousePosition);
			ychange = vec.y;
			float tx = vec.x;
			if(ychange >= MAX_LEFT_Y && ychange <= MAX_RIGHT_Y && tx <= MAX_DOWN_X && tx >= MAX_UP_X)
			{
				firstychange = ychange;
				flag = true;
			}
		}
		if(Input.GetMouseButton(0) && flag == true)
		{
			Vector3 vec = OfflineHelpAssemblyCSharp.vmath.get3Dposfrom2D(Input.mousePosition);
			float tx = vec.x;
			// Moving sideways out of the band cancels the drag.
			if(tx < MAX_UP_X || tx > MAX_DOWN_X) 
			{
				resetstick();
				return;
			}
			// Only downward moves within FIX_SIZE of the start are followed. Beyond that, ychange
			// keeps its last accepted value, which caps the pull used at release.
			if(firstychange - vec.y <= FIX_SIZE && vec.y <= firstychange)
			{
				newsticky = newsticky + vec.y - ychange;
				StickMove.transform.position = new Vector3(initstickx, newsticky, vec.z);
				ychange = vec.y;
				// tilekeo is the pull as a fraction of FIX_SIZE. The shadow fades from 0.6 alpha, and
				// the cue moves back from 7.2 by up to 3 units, e.g. half a pull gives 8.7.
				float tilekeo = System.Math.Abs((newsticky - initsticky) / FIX_SIZE);
				float alpha = 0.6f-tilekeo;
				// Past a pull of 0.6 of FIX_SIZE, the shadow keeps its last alpha.
				if(alpha >= 0)
				{
					StickBgShadow.GetComponent<SpriteRenderer>().color = new Color(0f, 0f, 0f, 0.6f-tilekeo);
				}
				float dichgay = tilekeo*3.0f+OfflineHelpClientClickManager.DICHGAY;
				Vector3 posi = new Vector3(OfflineHelpClientClickManager.fixpointforcuestick.x-dichgay*(float)System.Math.Sin(OfflineHelpClientClickManager.alphaforcuestick+OfflineHelpAssemblyCSharp.vmath.M_PI), 
				                OfflineHelpClientClickManager.fixpointforcuestick.y+dichgay*(float)System.Math.Cos(OfflineHelpClientClickManager.alphaforcuestick+OfflineHelpAssemblyCSharp.vmath.M_PI), -1.0f);
				OfflineHelpClientClickManager.cuestick.transform.position = posi;
			}
		}
		
		if(Input.GetMouseButtonUp(0) && flag == true)
		{
			StickMove.transform.position = new Vector3(initstickx, initsticky, initstickz);
			StickBgShadow.GetComponent<SpriteRenderer>().color = new Color(0f, 0f, 0f, 0.6f);
			
			newsticky = initsticky;
			// A pull of 0.7 or less counts as a tap and fires nothing.
			if((firstychange - ychange) <= 0.7f)
			{
				resetstick();
				return;
			}
			
			float maxpower = MAX_POWER_1;
			
			// Power rises linearly from the 0.7 dead zone to FIX_SIZE. Unscaled, a pull of 3.35
			// gives 2.65/5.3 = 0.5, times 0.8 is 0.4, and a full pull of 6 gives 0.8.
			power = (System.Math.Abs(ychange - firstychange)-0.7f) / (FIX_SIZE-0.7f);
			power = power * maxpower;
			if(power <= 0.01f) 
			{
				resetstick();
				return;
			}
			if(power > maxpower) power = maxpower;

			// The direction's x and y are negated, zero hit offsets are passed, and the cue ball
			// position and aim angle go along.
			Vector3 dirshot = OfflineHelpAssemblyCSharp.vmath.dirShot();
			Shoot(-dirshot.x, -dirshot.y, dirshot.z, 0.0f, 0.0f, power,
			      OfflineHelpEightBallClientGamePlay.cueballpos.x,
			      OfflineHelpEightBallClientGamePlay.cueballpos.y,
			      OfflineHelpClientClickManager.alpha);
			// flag is cleared only after Shoot, because Shoot refuses the shot if flag is already
			// false.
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
	/// Refuses and resets if no new shot is allowed, no drag is active or the game is finished.
	/// Otherwise it marks the shot as sent, prepares the game, slides the panel down if it is up or
	/// rising, and queues the shot.
	/// </summary>
	void Shoot(float dirx, float diry, float dirz, float hitx, float hity, float shotpower, float cueballx, float cuebally, float shotalpha)
	{
		if (!OfflineHelpEightBallClientGamePlay.isnewshot || !flag || OfflineHelpEightBallClientGamePlay.isfinished)
		{
			resetstick();
			return;
		}
		sticksend = true;
		
		OfflineHelpEightBallClientGamePlay.setparabeforeshot();
		if(isinup || ismoveup)
		{
			ismoveup = false;
			movedownstick();
		}

		mastershootball(dirx, diry, dirz, hitx, hity, shotpower, cueballx, cuebally, shotalpha);
	}
	
	/// <summary>
	/// Only stores the values and raises isrecv. Update later waits for the stick move and then
	/// passes them to OfflineHelpClientMoveBall.
	/// </summary>
	public static void mastershootball(float dirx, float diry, float dirz, float hitx, float hity, float shotpower, float cueballx, float cuebally, float shotalpha)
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
		
		isrecv = true;
	}
}
