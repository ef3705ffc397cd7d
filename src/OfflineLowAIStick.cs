/*
 * Turns mouse presses on an on-screen cue-stick slider into shot data for a single-player
 * eight-ball game against an AI, and slides that slider in and out of view. Start scales the touch
 * area and the power limits by ShareNetWork.resizecameramain, places the slider through two
 * cameras and records its rest positions for resetstick. Each Update first runs the slide
 * animations, then hands any stored shot to OfflineLowAIClientMoveBall once
 * OfflineLowAIClientClickManager reports ismovebeforehit == 2. Only after that, and when the
 * game-state guards allow, does it read the press, drag and release. A release with enough pull
 * goes through Shoot to mastershootball, which stores the shot in static fields and sets isrecv
 * for later frames. Almost all state is static, so every instance and the other classes share it.
 */
using UnityEngine;
using System;

public class OfflineLowAIStick : MonoBehaviour
{

		/// <summary>
		/// Power caps for stick levels 0 to 8 in loadMaxPower; Start replaces them with scaled
		/// values before any shot.
		/// </summary>
		static float MAX_POWER_1 = 0.8f;
		static float MAX_POWER_2 = 0.85f;
		static float MAX_POWER_3 = 0.9f;
		static float MAX_POWER_4 = 0.95f;
		static float MAX_POWER_5 = 1f;
		static float MAX_POWER_6 = 1.05f;
		static float MAX_POWER_7 = 1.10f;
		static float MAX_POWER_8 = 1.15f;
		static float MAX_POWER_9 = 1.20f;
		/// <summary>
		/// The touch area in world units from get3Dposfrom2D: the two _Y limits bound pos.y and the
		/// two _X limits bound pos.x.
		/// </summary>
		static float MAX_LEFT_Y = -10.0f;
		static float MAX_RIGHT_Y = -1f;
		static float MAX_UP_X = 		5.3f;
		static float MAX_DOWN_X = 	8.3f;
		public static GameObject bgcamera;
		public static GameObject stickcamera;
		public static GameObject StickMove;
		public static GameObject StickBg;
		public static GameObject StickBgShadow;
		public static float initstickx;
		public static float initsticky;
		public static float initstickz;
		/// <summary>
		/// The pointer y at the last accepted drag frame; firstychange is the y where the press
		/// began.
		/// </summary>
		public static float ychange;		
		public static float firstychange;
		public static float newsticky;
		public static float initstickbgx;
		public static float initstickbgy;
		public static float initstickbgz;
		public static float initstickshadowbgx;
		public static float initstickshadowbgy;
		public static float initstickshadowbgz;
		public static bool flag;
		public static bool stickshot;
		public int biendemtouch = 0;
		public static bool isrestart = false;
		public static float shootx;
		public static float shooty;
		public static float shootz;
		public static float shoothitx;
		public static float shoothity;
		public static float shootpower;
		public static float cuex;
		public static float cuey;
		public static float alphareceived;
		public static bool isrecv = false;
		public static bool sticksend = false;
		public static bool ismovedown = false;
		public static bool ismoveup = false;
		public static bool isindown = false;
		public static bool isinup = false;
		public static float movestickx;
		public static float movestickbgx;
		public static float movestickbgshadowx;
		/// <summary>
		/// The longest pull below firstychange that still moves the stick, and the divisor that
		/// turns pull into a fraction.
		/// </summary>
		private static float FIX_SIZE = 6.0f;
		public static float timedowntouch;
		Vector3 fixpos;
		Vector3 fixstickpos;
	
		public static float power = 0.7f;
		private bool stickactive = false;

		// Use this for initialization
	void Start()
		{
		// Each limit is scaled by resizecameramain/8 from its base value, so a new load of the
		// scene gives the same limits. With resizecameramain = 10, MAX_POWER_1 goes from 0.8 to
		// 1.0 and FIX_SIZE from 6 to 7.5.
		MAX_LEFT_Y = UnityPluginForWindowsPhone.ShareNetWork.resizecameramain * -10.0f/8;
		MAX_RIGHT_Y = UnityPluginForWindowsPhone.ShareNetWork.resizecameramain * -1f/8;
		MAX_UP_X = UnityPluginForWindowsPhone.ShareNetWork.resizecameramain * 5.3f/8;
		MAX_DOWN_X = UnityPluginForWindowsPhone.ShareNetWork.resizecameramain * 8.3f/8;
		MAX_POWER_1 = UnityPluginForWindowsPhone.ShareNetWork.resizecameramain * 0.8f/8;
		MAX_POWER_2 = UnityPluginForWindowsPhone.ShareNetWork.resizecameramain * 0.85f/8;
		MAX_POWER_3 = UnityPluginForWindowsPhone.ShareNetWork.resizecameramain * 0.9f/8;
		MAX_POWER_4 = UnityPluginForWindowsPhone.ShareNetWork.resizecameramain * 0.95f/8;
		MAX_POWER_5 = UnityPluginForWindowsPhone.ShareNetWork.resizecameramain * 1f/8;
		MAX_POWER_6 = UnityPluginForWindowsPhone.ShareNetWork.resizecameramain * 1.05f/8;
		MAX_POWER_7 = UnityPluginForWindowsPhone.ShareNetWork.resizecameramain * 1.10f/8;
		MAX_POWER_8 = UnityPluginForWindowsPhone.ShareNetWork.resizecameramain * 1.15f/8;
		MAX_POWER_9 = UnityPluginForWindowsPhone.ShareNetWork.resizecameramain * 1.20f/8;
		FIX_SIZE = UnityPluginForWindowsPhone.ShareNetWork.resizecameramain * 6.0f/8;
		power = UnityPluginForWindowsPhone.ShareNetWork.resizecameramain * 0.7f/8;
		// The paths are absolute, so each lookup finds nothing if the scene hierarchy is renamed.
		bgcamera = GameObject.Find("/Total/ForStick/BgCamera");
		stickcamera = GameObject.Find("/Total/OnlyStick/StickCamera");
			
			StickMove = GameObject.Find("/Total/OnlyStick/StickMove");
			StickBg = GameObject.Find("/Total/ForStick/StickBg");
			StickBgShadow=GameObject.Find("/Total/ForStick/StickBgShadow");
			fixpos = new Vector3(7.5f,-8.425f,-21f);
			fixstickpos = new Vector3(7.485f,-9.750f,-2.234619f);
			// The stick camera's viewport starts at the screen x of fixpos, so the stick only
			// renders right of that point.
			fixpos = bgcamera.GetComponent<Camera>().WorldToScreenPoint(fixpos);
			stickcamera.GetComponent<Camera>().rect = new Rect(fixpos.x/Screen.width,0,1,1);
			// fixstickpos is turned into a screen point by the background camera and back into a
			// world point by the stick camera, so the stick sits where that point appears on
			// screen.
			Vector3 pos = bgcamera.GetComponent<Camera>().WorldToScreenPoint(fixstickpos);
			Vector3 wpos = stickcamera.GetComponent<Camera>().ScreenToWorldPoint(pos);
			StickMove.transform.position = wpos;

			// These rest positions are read by resetstick and by both slide animations, so they
			// must be set before reStart runs.
			initstickx = StickMove.transform.position.x;
			initsticky = StickMove.transform.position.y;
			initstickz = StickMove.transform.position.z;

			initstickbgx = StickBg.transform.position.x;
			initstickbgy = StickBg.transform.position.y;
			initstickbgz = StickBg.transform.position.z;	

			 initstickshadowbgx = StickBgShadow.transform.position.x;
			 initstickshadowbgy = StickBgShadow.transform.position.y;
		 	initstickshadowbgz = StickBgShadow.transform.position.z;
			reStart ();
		}

 	/// <summary>
 	/// Only sets a flag; the reset itself happens at the start of the next Update.
 	/// </summary>
 	public static void setrestart()
		{
			isrestart = true;
		}

 	void reStart ()
		{
			resetstick ();
		}

		
 	/// <summary>
 	/// Returns the slider to rest with the shadow at alpha 0.6 and clears every drag and shot flag,
 	/// leaving the slider marked as up. The cue stick is placed DICHGAY from fixpointforcuestick
 	/// along alphaforcuestick + PI; since sin(a+PI) = -sin a, that is x = fx + DICHGAY sin a, y =
 	/// fy - DICHGAY cos a.
 	/// </summary>
 	public static void resetstick ()
		{
			StickMove.transform.position = new Vector3 (initstickx, initsticky, initstickz);
			StickBg.transform.position = new Vector3 (initstickbgx, initstickbgy, initstickbgz);
			StickBgShadow.transform.position = new Vector3(initstickshadowbgx, initstickshadowbgy, initstickshadowbgz);
			StickBgShadow.GetComponent<SpriteRenderer>().color=new Color(0.0f,0.0f,0.0f,0.6f);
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
			if(OfflineLowAIClientClickManager.cuestick != null)
				{
					Vector3 cuepos = new Vector3 (OfflineLowAIClientClickManager.fixpointforcuestick.x - OfflineLowAIClientClickManager.DICHGAY * (float)(Math.Sin(OfflineLowAIClientClickManager.alphaforcuestick + OfflineLowAIAssemblyCSharp.vmath.M_PI)),
					                            OfflineLowAIClientClickManager.fixpointforcuestick.y + OfflineLowAIClientClickManager.DICHGAY * (float)(Math.Cos(OfflineLowAIClientClickManager.alphaforcuestick + OfflineLowAIAssemblyCSharp.vmath.M_PI)), -1f);
					OfflineLowAIClientClickManager.cuestick.transform.position = cuepos;
				}
		}
		// Update is called once per frame
	void Update ()
		{
			if (isrestart == true) {
				reStart ();
			}

			// Slide out: 0.5 units right per frame until movestickx passes 9.0. The objects are
			// hidden only if an earlier slide in set stickactive.
			if (ismovedown == true) {
				movestickx = movestickx + 0.5f;
				movestickbgx = movestickbgx + 0.5f;
				movestickbgshadowx = movestickbgshadowx + 0.5f;
				if (movestickx > 9.0f) {
						ismovedown = false;
						isindown = true;
						isinup = false;
					if(stickactive==true) {
						stickactive=false;
						StickBgShadow.SetActive(false);
						StickBg.SetActive(false);
						StickMove.SetActive(false);
						}
				}
				StickMove.transform.position = new Vector3 (movestickx, initsticky, initstickz);
				StickBg.transform.position = new Vector3 (movestickbgx, initstickbgy, initstickbgz);
				StickBgShadow.transform.position = new Vector3(movestickbgshadowx, initstickshadowbgy, initstickshadowbgz);
			}
		
		// Slide in: 0.5 units left per frame, snapping to the rest position once it reaches
		// initstickx. That frame returns early, so no shot or input is handled on it.
		if (ismoveup == true) {
				movestickx = movestickx - 0.5f;
				movestickbgx = movestickbgx - 0.5f;
				movestickbgshadowx = movestickbgshadowx - 0.5f;
				if (movestickx <= initstickx) {
						StickMove.transform.position = new Vector3 (initstickx, initsticky, initstickz);
						StickBg.transform.position = new Vector3 (initstickbgx, initstickbgy, initstickbgz);
						StickBgShadow.transform.position = new Vector3(initstickshadowbgx,initstickshadowbgy, initstickshadowbgz);
						ismoveup = false;
						isindown = false;
						isinup = true;
					return;
				}
				StickMove.transform.position = new Vector3 (movestickx, initsticky, initstickz);
				StickBg.transform.position = new Vector3 (movestickbgx, initstickbgy, initstickbgz);
				StickBgShadow.transform.position = new Vector3(movestickbgshadowx,initstickshadowbgy,initstickshadowbgz);
			if(stickactive==false)		
			{
				stickactive=true;
				StickBgShadow.SetActive(true);
				StickBg.SetActive(true);
				StickMove.SetActive(true);
			}
			}
			// Nothing below runs while the ball is in motion.
			if (OfflineLowAIClientMoveBall.shoted == true) {
				return;
			}
			// A stored shot waits in two steps: MoveBeforeHit is asked to run while
			// ismovebeforehit is 0, and the shot values go to OfflineLowAIClientMoveBall only when
			// it reads 2.
			if (isrecv == true && OfflineLowAIClientClickManager.ismovebeforehit == 0) {
				OfflineLowAIClientClickManager.MoveBeforeHit (alphareceived);
			}
			if (isrecv == true && OfflineLowAIClientClickManager.ismovebeforehit == 2) {
				OfflineLowAIClientClickManager.ismovebeforehit = 0;
				power = shootpower;
				OfflineLowAIClientMoveBall.dx = shootx;
				OfflineLowAIClientMoveBall.dy = shooty;
				OfflineLowAIClientMoveBall.dz = shootz;
				OfflineLowAIClientMoveBall.pw = power;
				OfflineLowAIClientMoveBall.hitx = shoothitx;
				OfflineLowAIClientMoveBall.hity = shoothity;
				OfflineLowAIClientMoveBall.cuex = cuex;
				OfflineLowAIClientMoveBall.cuey = cuey;
				stickshot = true;
				
				sticksend = false;
				isrecv = false;
			}
			// Input is read only when these game-state guards pass and the slider is not out of
			// view.
			if (OfflineLowAIEightBallClientGamePlay.batmes == false) {
				return;
			}
			if (OfflineLowAIEightBallClientGamePlay.player2 == true) {
				return;
			}
			if(OfflineLowAIEightBallClientGamePlay.isnewshot == false)
			{
				return;
			}
			
			if (isindown == true) {
				return;
			}
			// A press starts a drag only if it lands inside the touch area and firstmove is none
			// of 2, 3, 6 or 7. With resizecameramain = 8 the area is y from -10 to -1 and x from
			// 5.3 to 8.3.
			if (OfflineLowAIEightBallClientGamePlay.player1 == true && Input.GetMouseButtonDown(0) && flag==false && 
				(OfflineLowAIEightBallMoveCueBall.firstmove !=2)&& (OfflineLowAIEightBallMoveCueBall.firstmove!=3) && (OfflineLowAIEightBallMoveCueBall.firstmove!=6)&&
				(OfflineLowAIEightBallMoveCueBall.firstmove!=7)) {
				Vector3 pos = OfflineLowAIAssemblyCSharp.vmath.get3Dposfrom2D (Input.mousePosition);
				OfflineLowAIClientClickManager.downtouchstick = OfflineLowAIAssemblyCSharp.vmath.get3Dposfrom2D (Input.mousePosition);
					timedowntouch = Time.time;
					biendemtouch = 0;
					ychange = pos.y;
					float xchang=pos.x;
					if (ychange >= MAX_LEFT_Y && ychange <= MAX_RIGHT_Y && xchang <= MAX_DOWN_X && xchang >= MAX_UP_X) {
						firstychange = ychange;
						flag = true;
					}
			}
			if (OfflineLowAIEightBallClientGamePlay.player1 && Input.GetMouseButton(0) && flag == true) {
				Vector3 pos = OfflineLowAIAssemblyCSharp.vmath.get3Dposfrom2D (Input.mousePosition);
				// Leaving the x band cancels the drag, since resetstick clears flag.
				if(pos.x < MAX_UP_X || pos.x > MAX_DOWN_X)
				{
					resetstick ();
					return;
				}
				// Only pulls downward, at most FIX_SIZE below the start, move the stick. Frames
				// outside that leave ychange unchanged, so the next accepted frame adds the whole
				// movement since the last accepted one.
				if (firstychange - pos.y <= FIX_SIZE && pos.y <= firstychange) {
						newsticky = newsticky + pos.y - ychange;
						StickMove.transform.position = new Vector3 (initstickx, newsticky, pos.z);
						
						ychange = pos.y;
						biendemtouch++;

					// tilekeo is the pulled fraction of FIX_SIZE. The shadow alpha is 0.6 -
					// tilekeo and stops changing once the fraction passes 0.6. A pull of 1.8
					// with FIX_SIZE 6 gives alpha 0.3.
					float tilekeo=Math.Abs((newsticky-initsticky)/FIX_SIZE);
					if(0.6f-tilekeo>=0.0f)
					{
						StickBgShadow.GetComponent<SpriteRenderer>().color=new Color(0.0f,0.0f,0.0f,0.6f-tilekeo);
					}
					// The cue stick is drawn back by up to 3 extra units at a full pull.
					float dichgay=tilekeo*3.0f+OfflineLowAIClientClickManager.DICHGAY;
					Vector3 cuepos = new Vector3 (OfflineLowAIClientClickManager.fixpointforcuestick.x - dichgay * (float)(Math.Sin(OfflineLowAIClientClickManager.alphaforcuestick + OfflineLowAIAssemblyCSharp.vmath.M_PI)),
                            OfflineLowAIClientClickManager.fixpointforcuestick.y + dichgay * (float)(Math.Cos(OfflineLowAIClientClickManager.alphaforcuestick + OfflineLowAIAssemblyCSharp.vmath.M_PI)), -1f);
					OfflineLowAIClientClickManager.cuestick.transform.position = cuepos;
				}
				}
			
			if (OfflineLowAIEightBallClientGamePlay.player1 && Input.GetMouseButtonUp(0) && flag==true) {
				// A quick tap (fewer than 15 accepted drag frames and under 0.2 s) is not a shot;
				// it sets veguideline and records the release point for
				// OfflineLowAIClientClickManager.
				if (biendemtouch <15 && Time.time-timedowntouch<0.2f)
				{
					biendemtouch=0;
					OfflineLowAIClientClickManager.veguideline = true;
					OfflineLowAIClientClickManager.uptouchstick = OfflineLowAIAssemblyCSharp.vmath.get3Dposfrom2D (Input.mousePosition);
					resetstick();
					flag=false;
					return;
				}
				
					StickMove.transform.position = new Vector3 (initstickx, initsticky, initstickz);
					StickBgShadow.GetComponent<SpriteRenderer>().color=new Color(0.0f,0.0f,0.0f,0.6f);
					newsticky = initsticky;
				
				// Pulls of 0.7 units or less are a dead zone and fire nothing.
				if (firstychange-ychange <=0.7f) 
				{
					resetstick();
					return;
				}
					
				// The cap comes from the player's stick id, or id 1 when there is no player.
				float maxpowertmp = MAX_POWER_1;
				if (OfflineLowAIEightBallClientGamePlay.player1) {
						if (UnityPluginForWindowsPhone.ShareNetWork.player!=null)
						{
							maxpowertmp = loadMaxPower(UnityPluginForWindowsPhone.ShareNetWork.player.idstick);
							}
						else
						{
							maxpowertmp = loadMaxPower(1);
							}
					} else {
						maxpowertmp = loadMaxPower(1);
					}

					// Power rises linearly from 0 just past the dead zone to the cap at FIX_SIZE.
					// With FIX_SIZE 6, a pull of 3.35 and a cap of 0.8: (3.35 - 0.7) / 5.3 = 0.5,
					// times 0.8 gives 0.4.
					power = (Math.Abs (ychange - firstychange)-0.7f)/(FIX_SIZE-0.7f)*maxpowertmp;
					if (power <= 0.01f) {
						resetstick ();
						return;
					}
					if (power >maxpowertmp) {
						power = maxpowertmp;
					}
					// The shot direction goes to Shoot with x and y negated and z unchanged.
					Vector3 dirshot = OfflineLowAIAssemblyCSharp.vmath.dirShot ();
					Shoot (-dirshot.x, -dirshot.y, dirshot.z, OfflineLowAIHitPoint.hitpoint_x, OfflineLowAIHitPoint.hitpoint_y, power, OfflineLowAIEightBallClientGamePlay.cueballpos.x, OfflineLowAIEightBallClientGamePlay.cueballpos.y, OfflineLowAIClientClickManager.alpha);
				
					// Cleared only after Shoot, because Shoot refuses the shot when flag is false.
					flag = false;
			}
		}

		public static void movedownstick ()
		{
			ismovedown = true;	
		}
		public static void moveupstick ()
		{
			ismoveup = true;	
		}

		/// <summary>
		/// Fires only while a new shot is allowed, more than 1 s remains on the timer, a drag is
		/// active and the game is not finished; otherwise the slider is reset. A slider that is up
		/// or sliding in is sent sliding out before the shot is stored.
		/// </summary>
		void Shoot (float dirx, float diry, float dirz, float hitx, float hity, float shotpower, float cueballx, float cuebally, float shotalpha)
		{
			if (OfflineLowAIEightBallClientGamePlay.isnewshot == false || OfflineLowAIEightBallTimeLine.timeRemaining<=1.0f || flag == false || OfflineLowAIEightBallClientGamePlay.isfinished == true) {
				resetstick ();
				return;
			}
			sticksend = true;
			OfflineLowAIEightBallClientGamePlay.setparabeforeshot();
			
			if (isinup == true || ismoveup == true) {
				ismoveup = false;
				movedownstick ();
			}
			mastershootball (dirx, diry, dirz, hitx, hity, shotpower, cueballx, cuebally, shotalpha);
			
		}

		/// <summary>
		/// Stores the shot and sets isrecv, so the ball moves in later Update calls, not here. Each
		/// call also increments turnnum.
		/// </summary>
		public static void mastershootball (float dirx, float diry, float dirz, float hitx, float hity, float shotpower, float cueballx, float cuebally, float shotalpha)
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
			OfflineLowAIEightBallClientGamePlay.turnnum++;
			isrecv = true;
		}

		/// <summary>
		/// Searches arrStick for the first stick with a matching id and maps sucmanh 0 to 7 onto
		/// MAX_POWER_1 to MAX_POWER_8; any other value, negative or above 7, gives MAX_POWER_9. No
		/// player or no match gives MAX_POWER_1. With resizecameramain = 8 the range is 0.8 to 1.2.
		/// </summary>
		float loadMaxPower (int idstick)
		{
			if (UnityPluginForWindowsPhone.ShareNetWork.player == null) {
				return MAX_POWER_1;
			}
			for (int i = 0; i < UnityPluginForWindowsPhone.ShareNetWork.arrStick.Count; i++) {
				UnityPluginForWindowsPhone.OStick stick = UnityPluginForWindowsPhone.ShareNetWork.arrStick[i];
				if (stick.id != idstick) {
					continue;
				}
				switch (stick.sucmanh) {
					case 0: return MAX_POWER_1;
					case 1: return MAX_POWER_2;
					case 2: return MAX_POWER_3;
					case 3: return MAX_POWER_4;
					case 4: return MAX_POWER_5;
					case 5: return MAX_POWER_6;
					case 6: return MAX_POWER_7;
					case 7: return MAX_POWER_8;
					default: return MAX_POWER_9;
				}
			}
			return MAX_POWER_1;
		}

}
