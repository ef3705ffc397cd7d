/*
 * Runs the main menu scene. On start it fetches friends, notices, achievements and promotions with
 * HTTP POST into the shared player object, then raises completion flags that Update polls to
 * recount unread inbox items and redraw the mail badge. Button handlers either slide the camera
 * across five panels with iTween, fade to another scene through AutoFade, or send a UDP message
 * and wait for a listener callback. The shared ShareNetWork.isshowdialogpublic flag works as one
 * lock for every popup and scene change: most handlers return when it is set and set it before
 * acting, and the close handlers clear it. Listener callbacks only set private flags, which Update
 * turns into UI changes on later frames.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityPluginForWindowsPhone;
using LitJson;

/// <summary>
/// The three listener interfaces are served by donebonusnumspin, donelogout and donesonguoionline.
/// Each of them only records a flag, and Update does the UI work afterwards.
/// </summary>
public class MenuControl : MonoBehaviour, bonusnumspinListener, logoutListener ,songuoionlineListener {
	/// <summary>
	/// Reset to 1 on every enable. callnuminbox sets it to 0 when it counts an unread notice and to
	/// 2 when it counts an unread promotion. Promotions are checked second, so 2 wins when both
	/// kinds are new. It is static, so the value outlives this component.
	/// </summary>
	public static int numinbox = 1;
	public GameObject sStar;
	// control slide
	public GameObject FrameMenu;
	public GameObject FrameTour; 
	public GameObject ScrollMenu;
	public GameObject ScrollTour;
	public GameObject FrameSimple;
	public GameObject ScrollSimple;
	public GameObject LogoPublic;
	public GameObject FrameLoading;
	
	public GameObject Next;
	public GameObject Prev;
	
	public GameObject pivotselect;
	public GameObject pivotunselect;
	/// <summary>
	/// Moved together with sSelectOffline between pivotselect (shown) and pivotunselect (hidden).
	/// </summary>
	public GameObject sSelectStyle;		//treo
	public GameObject sSelectOffline;

	public GameObject ViewCamera;
	public GameObject Simple;
	public GameObject Tour;
	public GameObject Luckybox;
	public GameObject Challenge;
	public GameObject Social;
	public GameObject BoxColiderScroll;
	public GameObject PublicBottom;
	public GameObject PublicTotalMoney;
	public GameObject FrameLuckyBox;
	public GameObject FrameDialogOffline;
	public GameObject tvFreeGold;
	
	// sFrameDialogQuangCao
	public GameObject sFrameDialogQuangCao;
	public GameObject simagequangcao; 

	//phan thong ti hom thu
	public GameObject sMailBox, sNews;
	public GameObject tvNews;

	//shop
	public GameObject sShop;

	//rank
	public GameObject sRank;

	//login voi invite button
	public GameObject DialogInvite;
	public GameObject DialogInviteTatTay;

	//profile
	public GameObject sProfile;
	public GameObject tvMoney, tvJewel, tvName, tvLevel;
	public GameObject sAvatar;
	public GameObject sBlue;
	
	/// <summary>
	/// Index of the panel the camera is on: 0 Simple, 1 Tour, 2 Luckybox, 3 Challenge, 4 Social.
	/// CallNext and CallPrev recompute it from the camera's x position before each step, so a stale
	/// value never decides the move.
	/// </summary>
	private int currView;

	//rll
	public GameObject scrolltour;
	public GameObject scrollsimple;
	public GameObject pivotscrollsimple,pivotscrolltour;
	public Sprite spritedefault;

	//lai tu doan
	private float last_timebackgame;
	/// <summary>
	/// Start time of the wait for the server reply after CallPlaySimple or CallPlayTour. Update
	/// gives up after 20 seconds.
	/// </summary>
	private float last_timeplaysimple;
	/// <summary>
	/// Time of the last badge sprite swap. Update swaps once per second while countnews is above
	/// zero.
	/// </summary>
	private float last_timenewsbox;
	/// <summary>
	/// Start time of the wait after CallTournament, with the same 20-second limit.
	/// </summary>
	private float last_timeplaytour;

	//number news
	private int countnews;
	/// <summary>
	/// Toggles between 0 and 1 to pick which of the two badge sprites is drawn next.
	/// </summary>
	private int idnewbox;

	//hom thu thong tin
	public GameObject sHopthu; 

	//cai dat
	public GameObject sCaiDat;
	//sAddGold
	public GameObject sAddGold;
	//sAddJewel
	public GameObject sAddJewel;
	//xep hang
	public GameObject sXepHang;
	//cua hang
	public GameObject sCuaHang;

	public GameObject ssProfile; 
	//popup
	public GameObject sFriends;

	/// <summary>
	/// True while no notification or ad popup opened by Update is showing. Update clears it when it
	/// shows one and the close handlers set it again, so at most one of those popups is open at a
	/// time.
	/// </summary>
	private bool ishienthi1dialogthoi;
	/// <summary>
	/// Records which ad image was shown: false for the gold ad, true for the gaydanh ad.
	/// CallBuyDialogSale maps it to shop tab 1 or 3.
	/// </summary>
	private bool iscallsaledialog;
	/// <summary>
	/// True while the offline selector is slid in. CallNext and CallPrev restore the panel buttons
	/// first when it is set.
	/// </summary>
	private bool isShowTour;
	/// <summary>
	/// Set by donelogout or by Back while disconnected. Update then fades to the Login scene.
	/// </summary>
	private bool isLogout;
	private bool isStart;
	private bool isSimple;
	/// <summary>
	/// Set by donesonguoionline when the server answers the message type 57 sent by the play
	/// handlers. Update then shows the simple or tour list.
	/// </summary>
	private bool iscall8ball;
	/// <summary>
	/// Set by donebonusnumspin. Update consumes it by opening the lucky box.
	/// </summary>
	private bool isbonusnumspin;
	/// <summary>
	/// Waiting for the server reply after CallPlaySimple or CallPlayTour. Update times the wait out
	/// after 20 seconds.
	/// </summary>
	private bool isdangvaosimpleplay;
	/// <summary>
	/// Waiting for the server reply after CallTournament, with the same 20-second timeout.
	/// </summary>
	private bool isdangvaotournament;
	/// <summary>
	/// When set from outside, Update recounts the inbox once and clears it.
	/// </summary>
	public static bool isrefreshinbox;
	/// <summary>
	/// Set by the Back handler. Update resets the TCP session once 5 seconds have passed since the
	/// first Back press.
	/// </summary>
	public static bool isreconnectdi;
	/// <summary>
	/// Set to true just before Update opens the lucky box for bonus spins, and reset to false on
	/// every enable.
	/// </summary>
	public static bool goiluckyboxomenucontrol;
	//quangcao
	public GameObject sDialog1;
	//ban be
	public GameObject sDialog2;
	//shop
	public GameObject sDialog3;
	//hom thu
	public GameObject sDialog4;
	//choi don
	public GameObject sDialog5;
	//luckybox
	public GameObject sDialog6;
	//giai dau
	public GameObject sDialog7;
	//facebook
	public GameObject sDialog8;
	//rank
	public GameObject sDialog9;

	public GameObject sFrameDialogNotification;
	public GameObject tvcontentnotification;

	/// <summary>
	/// getVip maps the stored vip value to a tier from 0 to 5, and each tier gets its own star
	/// sprite. A value outside that range leaves the sprite as designed in the scene. Unity runs
	/// this once per component, after the first OnEnable.
	/// </summary>
	void Start () {
		if(UnityPluginForWindowsPhone.ShareNetWork.getVip(UnityPluginForWindowsPhone.ShareNetWork.player.vip)==0){
			sStar.GetComponent<UISprite>().spriteName = "star";
		}else if(UnityPluginForWindowsPhone.ShareNetWork.getVip(UnityPluginForWindowsPhone.ShareNetWork.player.vip)==1){
			sStar.GetComponent<UISprite>().spriteName = "star_1bronze";
		}else if(UnityPluginForWindowsPhone.ShareNetWork.getVip(UnityPluginForWindowsPhone.ShareNetWork.player.vip)==2){
			sStar.GetComponent<UISprite>().spriteName = "star_2silver";
		}else if(UnityPluginForWindowsPhone.ShareNetWork.getVip(UnityPluginForWindowsPhone.ShareNetWork.player.vip)==3){
			sStar.GetComponent<UISprite>().spriteName = "star_3Gold";
		}else if(UnityPluginForWindowsPhone.ShareNetWork.getVip(UnityPluginForWindowsPhone.ShareNetWork.player.vip)==4){
			sStar.GetComponent<UISprite>().spriteName = "star_4Diamond";
		}else if(UnityPluginForWindowsPhone.ShareNetWork.getVip(UnityPluginForWindowsPhone.ShareNetWork.player.vip)==5){
			sStar.GetComponent<UISprite>().spriteName = "star_5Platinum";
		}

		// Fetched when the list is missing or the last load never finished. The coroutine replaces
		// the list at once, so other code sees an empty list while the request is pending.
		if(UnityPluginForWindowsPhone.ShareNetWork.player.vFriends == null || !UnityPluginForWindowsPhone.ShareNetWork.isloadfriend ){
			StartCoroutine(readfrienddatahtml(
				"http://203.0.113.10:8080/WSMobile/webresources/generic/GetListFriendsOldVer" ));
		}

		// The empty list is created before the request so callnuminbox and Update can read it
		// safely while it loads. The user notices request is chained only after the game notices
		// succeed, and both append to this same list.
		if(UnityPluginForWindowsPhone.ShareNetWork.player.vThongtin==null || UnityPluginForWindowsPhone.ShareNetWork.player.vThongtin.Count==0){
			UnityPluginForWindowsPhone.ShareNetWork.player.vThongtin = new System.Collections.Generic.List<UnityPluginForWindowsPhone.ThongTin>();
			StartCoroutine(readthongtingame( 
			"http://203.0.113.10:8082/WSMobile/webresources/ranking/getThongTinGame" ));
		}
		
		// Achievements are requested on every Start, whatever is already stored.
		StartCoroutine(readthanhtichuser( 
				"http://203.0.113.10:8082/WSMobile/webresources/ranking/getThanhTichUser" ));
		
		// Only a null list triggers a fetch. An existing list, even an empty one, is kept as it
		// is.
		if(UnityPluginForWindowsPhone.ShareNetWork.player.vKhuyenMai==null){
			UnityPluginForWindowsPhone.ShareNetWork.player.vKhuyenMai = new System.Collections.Generic.List<UnityPluginForWindowsPhone.KhuyenMai>();
			StartCoroutine(readkhuyenmai( 
			               "http://203.0.113.10:8082/WSMobile/webresources/ranking/getKhuyeMai" ));
		}
		
		currView = 0;
		// Tat di popup khi chay ban moi
		FrameDialogOffline.SetActive(false);

		LogoPublic.SetActive (true);
		Next.SetActive (true);
		Prev.SetActive (true);
	}

	/// <summary>
	/// Posts lang=ENG and expects a JSON array whose elements have numeric-string id and loai plus
	/// tieude and noidung. On an HTTP error nothing is added and no flag is raised. A non-numeric
	/// id throws in int.Parse, which ends the coroutine before send110 and before the chained user
	/// request.
	/// </summary>
	private IEnumerator readthongtingame( string url)
	{
		WWWForm postData = new WWWForm();
		postData.AddField("lang", "ENG");
		
		WWW req = new WWW(url, postData);
		yield return req;
		if(req.error == null) {
				
			JsonData jsonMaps = JsonMapper.ToObject(req.text.Trim());
			Debug.Log("call thong tin game "+req.text);
			for (int i=0; i<jsonMaps.Count; ++i) 
			{
				UnityPluginForWindowsPhone.ShareNetWork.player.vThongtin.Add(new UnityPluginForWindowsPhone.ThongTin(
					int.Parse(jsonMaps[i]["id"].ToString()),int.Parse(jsonMaps[i]["loai"].ToString()),
					jsonMaps[i]["tieude"].ToString(),jsonMaps[i]["noidung"].ToString()));
			}
			// Update polls this flag, clears it and recounts the inbox badge.
			UnityPluginForWindowsPhone.ShareNetWork.send110=true;
			StartCoroutine(readthongtinuser( 
				"http://203.0.113.10:8082/WSMobile/webresources/ranking/getThongTinUser" ));
		}
	}
	/// <summary>
	/// Stores the trimmed response body as a plain string without parsing it, then raises send113
	/// so Update recounts.
	/// </summary>
	private IEnumerator readthanhtichuser( string url)
	{
		WWWForm postData = new WWWForm();
		postData.AddField("nick", UnityPluginForWindowsPhone.ShareNetWork.player.nick);
		
		WWW req = new WWW(url, postData);
		yield return req;
		if(req.error == null) {
			
			UnityPluginForWindowsPhone.ShareNetWork.player.thanhtich = req.text.Trim();
			UnityPluginForWindowsPhone.ShareNetWork.send113=true;
		}
	}
	/// <summary>
	/// Each promotion needs numeric-string id, hot and value, plus contentENG, image and details.
	/// Update later checks the image field for "gold" and "gaydanh" to pick the ad popup.
	/// </summary>
	private IEnumerator readkhuyenmai( string url)
	{
		
		WWWForm postData = new WWWForm();
		postData.AddField("lang", "ENG");
		
		WWW req = new WWW(url, postData);
		yield return req;
		if(req.error == null) {
			
			JsonData jsonMaps = JsonMapper.ToObject(req.text.Trim());
			for (int i=0; i<jsonMaps.Count; ++i) 
			{
				UnityPluginForWindowsPhone.ShareNetWork.player.vKhuyenMai.Add(new UnityPluginForWindowsPhone.KhuyenMai(
					int.Parse(jsonMaps[i]["id"].ToString()),int.Parse(jsonMaps[i]["hot"].ToString()),
					int.Parse(jsonMaps[i]["value"].ToString()),jsonMaps[i]["contentENG"].ToString(),
					jsonMaps[i]["image"].ToString(),jsonMaps[i]["details"].ToString()));
			}
			UnityPluginForWindowsPhone.ShareNetWork.send112=true;
		}
	}
	/// <summary>
	/// Runs only after readthongtingame succeeds. It appends the player's own notices, keyed by
	/// nick, after the game-wide ones in the same list, then raises send115.
	/// </summary>
	private IEnumerator readthongtinuser( string url)
	{
		
		WWWForm postData = new WWWForm();
		postData.AddField("lang", "ENG");
		postData.AddField("nick", UnityPluginForWindowsPhone.ShareNetWork.player.nick);
		
		WWW req = new WWW(url, postData);
		yield return req;
		if(req.error == null) {
			
			JsonData jsonMaps = JsonMapper.ToObject(req.text.Trim());
			for (int i=0; i<jsonMaps.Count; ++i) 
			{
				UnityPluginForWindowsPhone.ShareNetWork.player.vThongtin.Add(new UnityPluginForWindowsPhone.ThongTin(
					int.Parse(jsonMaps[i]["id"].ToString()),int.Parse(jsonMaps[i]["loai"].ToString()),
					jsonMaps[i]["tieude"].ToString(),jsonMaps[i]["noidung"].ToString()));
			}
			UnityPluginForWindowsPhone.ShareNetWork.send115=true;
		}
	}
	
	/// <summary>
	/// The list is replaced before the request is sent, so a failed request leaves it empty.
	/// isloadfriend then stays false, and the next Start tries again.
	/// </summary>
	private IEnumerator readfrienddatahtml(string url)
	{
		UnityPluginForWindowsPhone.ShareNetWork.player.vFriends = new System.Collections.Generic.List<UnityPluginForWindowsPhone.friends>();
		WWWForm postData = new WWWForm();
		postData.AddField("nick", UnityPluginForWindowsPhone.ShareNetWork.player.nick);
		WWW req = new WWW(url, postData);
		yield return req;
		
		if(req.error == null){
			JsonData jsonMaps = JsonMapper.ToObject(req.text);
			
			for (int i =0 ;i < jsonMaps.Count; i++) 
			{
				/* 
                {
                  "userId":"5",
                  "nick":"5",
                  "name":null,
                  "xp":"0",
                  "achievement":"0",
                  "iLogin":"0",
                  "vip":"0"
                }
				 */
				int userid = Convert.ToInt32 (jsonMaps[i]["userId"].ToString());
				// A null name falls back to VN.khach followed by the user id; for example, userId
				// 5 gives VN.khach + "5". The remaining numeric fields are parsed from strings, as
				// in the sample above.
				UnityPluginForWindowsPhone.ShareNetWork.player.vFriends.Add(new UnityPluginForWindowsPhone.friends(
					userid,
					jsonMaps[i]["nick"].ToString(), 
					jsonMaps[i]["name"]!=null?jsonMaps[i]["name"].ToString():UnityPluginForWindowsPhone.VN.khach+userid, 
					Convert.ToInt64(jsonMaps[i]["xp"].ToString()), 
					Convert.ToInt64(jsonMaps[i]["achievement"].ToString()), 
					Convert.ToInt32(jsonMaps[i]["iLogin"].ToString()),
                    Convert.ToInt64(jsonMaps[i]["vip"].ToString())
					));
			}
			UnityPluginForWindowsPhone.ShareNetWork.isloadfriend=true;
		}
	}

	/// <summary>
	/// Builds a sprite from the cached ShareNative.textFb2, reusing the rect of the sprite already
	/// on the avatar and a centre pivot. Any exception, such as a missing texture or sprite, falls
	/// back to downloading the avatar.
	/// </summary>
	private void GetTexture(){
		UI2DSprite spriteava = sAvatar.GetComponent<UI2DSprite>();
		try{
			spriteava.sprite2D = Sprite.Create (ShareNative.textFb2
			                                    ,spriteava.sprite2D.rect,new Vector2(0.5f, 0.5f));
		}catch(System.Exception){
			StartCoroutine(LoadAvatar(UnityPluginForWindowsPhone.ShareNetWork.player.nick));
		}
		
	}
	/// <summary>
	/// Requests a 145×145 profile picture for the given id (the player's nick). It first allocates
	/// a 128×128 RGB24 texture with mipmaps, points the avatar at it through GetTexture, and then
	/// loads the downloaded pixels into that same texture object. Unity's LoadImageIntoTexture
	/// resizes the texture to the image.
	/// </summary>
	private IEnumerator LoadAvatar(string uid)
	{
		
		WWW req = new WWW("https://graph.facebook.com/"+uid+"/picture?height=145&type=normal&width=145");
		yield return req;
		UnityPluginForWindowsPhone.ShareNative.textFb2 = new Texture2D (128, 128, TextureFormat.RGB24, true);
		GetTexture();
		req.LoadImageIntoTexture (UnityPluginForWindowsPhone.ShareNative.textFb2);
	}
	
	/// <summary>
	/// Marks the current scene as 5, closes any notification popup and closes the offline selector
	/// if it is open, so their flags do not stay set for the next scene.
	/// </summary>
	void OnDisable(){
		UnityPluginForWindowsPhone.ShareNetWork.icurrscene=5;
		CallNoNotification();
		if(ShareNative.isshowdialogoffline){
			ShareNative.isshowdialogoffline=false;
			CallCloseDialogOffline();
		}
	}
	/// <summary>
	/// Runs every time the menu becomes active, including returns from other scenes. It resets
	/// session, tournament and matchmaking state, hides the nine dialog objects, clears the saved
	/// table preferences, resets Messenger, chooses the starting panel, fills the profile header
	/// and redraws the inbox badge. Clearing isshowdialogpublic here releases the lock taken by
	/// handlers that left for another scene.
	/// </summary>
	void OnEnable () {
		ShareNative.isshowdialogoffline=false;
		goiluckyboxomenucontrol = false;
		
		UnityPluginForWindowsPhone.ShareNetWork.iscalldrawiconpublicinvite=true;
		UnityPluginForWindowsPhone.ShareNetWork.isclickfindtour=false;
		UnityPluginForWindowsPhone.ShareNetWork.iskhongdongbomoichoibanbenua=false;
		
        sDialog1.SetActive(false);
        sDialog2.SetActive(false);
        sDialog3.SetActive(false);
        sDialog4.SetActive(false);
        sDialog5.SetActive(false);
        sDialog6.SetActive(false);
        sDialog7.SetActive(false);
        sDialog8.SetActive(false);
        sDialog9.SetActive(false);

		
		UnityPluginForWindowsPhone.ShareNetWork.clickxinchoivodichgiaidau=0;
		
		UnityPluginForWindowsPhone.ShareNetWork.sizewaittour=0;
		UnityPluginForWindowsPhone.ShareNetWork.sizeplayerwait=0;
		
		iscallsaledialog = false;
		ishienthi1dialogthoi = true;
		UnityPluginForWindowsPhone.ShareNetWork.isdonefind=false;
		UnityPluginForWindowsPhone.ShareNetWork.isdonefindplayer=false;
		UnityPluginForWindowsPhone.ShareNetWork.iscothemoidau=true;

		UnityPluginForWindowsPhone.ShareNetWork.isshowdialogpublic=false;
		
		ListAudio.numsound.Add("10");
		UnityPluginForWindowsPhone.ShareNetWork.stagetournament=0;
		UnityPluginForWindowsPhone.ShareNetWork.steptournament=0;
		UnityPluginForWindowsPhone.ShareNetWork.dangdautranfinaltour=false;
		UnityPluginForWindowsPhone.ShareNetWork.gameovertour=false;
		UnityPluginForWindowsPhone.ShareNetWork.matchinvite=false;
		UnityPluginForWindowsPhone.ShareNetWork.isdangogameovertattay=false;
		
		UnityPluginForWindowsPhone.ShareNetWork.isplaywithvirtual=false;
		
		UnityPluginForWindowsPhone.ShareNetWork.guigoitin5roi=false;
		
		// -1 means no game start has been recorded yet.
		UnityPluginForWindowsPhone.ShareNetWork.startgamenum=-1;
		UnityPluginForWindowsPhone.ShareNetWork.islencaproikia=false;
		UnityPluginForWindowsPhone.ShareNetWork.iskhonglencapdau=false;
		UnityPluginForWindowsPhone.ShareNetWork.ischoilairoi=false;
		UnityPluginForWindowsPhone.ShareNetWork.isstartgame=false;
		DialogInvite.SetActive(true);
		DialogInviteTatTay.SetActive(true);
		UnityPluginForWindowsPhone.ShareNetWork.isplaywithvirtual=false;
		
		UnityPluginForWindowsPhone.ShareNetWork.player.simpleplayId=-1;
		// The saved table preferences are only cleared when a table object exists. With no table,
		// simpleplayId alone is reset to -1.
		if(UnityPluginForWindowsPhone.ShareNetWork.player.table!=null){
			UnityPluginForWindowsPhone.ShareNetWork.player.table.tableId=-1;
			UnityPluginForWindowsPhone.ShareNetWork.player.tableidpref = -1;
			UnityPluginForWindowsPhone.ShareNetWork.player.touridpref = -1;
			UnityPluginForWindowsPhone.ShareNetWork.player.idtournamentpref = -1;
			UnityPluginForWindowsPhone.ShareNetWork.player.simplepref = true;
			ShareNative.SaveInformationToPref(UnityPluginForWindowsPhone.ShareNetWork.player.simpleplayId, UnityPluginForWindowsPhone.ShareNetWork.player.table.tableId, UnityPluginForWindowsPhone.ShareNetWork.player.idtournamentpref, true);
		}
		Messenger.resetvalue();//xóa các callback, listener cũ đi ở đây niếu tồn tại, vì chỉ có 1 thảng nghe duy nhất interface thôi.
		
		ListAudio.volumebackground=1.0f;
		
		// -1 marks that Back has not been pressed since this enable.
		last_timebackgame = -1;
		currView=0;
		
		UnityPluginForWindowsPhone.ShareNetWork.player.iswaitvaolai=false;
		UnityPluginForWindowsPhone.ShareNetWork.player.numvaolai=0;
		
		// Opens on the Tour panel only when the player can afford the first tournament entry and
		// vuachoidon is 1 or 4. For example, moneys 500 against moneytour[0] 300 with vuachoidon 4
		// goes to Tour. Anything else opens on Simple.
		if (UnityPluginForWindowsPhone.ShareNetWork.player.moneys >= UnityPluginForWindowsPhone.ShareNetWork.moneytour [0] && 
		    (UnityPluginForWindowsPhone.ShareNetWork.vuachoidon == 1 || 
		 		 	UnityPluginForWindowsPhone.ShareNetWork.vuachoidon == 4)) {
			iTween.MoveTo(ViewCamera, Tour.transform.position, 0.5f);
		}else{
			iTween.MoveTo(ViewCamera, Simple.transform.position, 0.5f);
		}
		
		iscall8ball = false;
		isShowTour = false;
		isLogout=false;
		
		isbonusnumspin=false;
		
		ShareNative.isshowdialogoffline=false;
		
		isrefreshinbox = false;
		isreconnectdi = false;
		isdangvaosimpleplay = false;
		isdangvaotournament = false;
		UnityPluginForWindowsPhone.ShareNetWork.isLogin = true;
		isStart = true;
		isSimple = true;
		
		countnews = 0;
		numinbox = 1;
		idnewbox = 0;
		sProfile.SetActive(true);
		// Registers this object for the bonus spin reply, which arrives through donebonusnumspin.
		UnityPluginForWindowsPhone.ShareNetWork.session.itsMessenger.setBonusSpinListener(this);
		UnityPluginForWindowsPhone.ShareNetWork.iApps=1;
		
		UnityPluginForWindowsPhone.ShareNetWork.addxp=0;
		tvMoney.GetComponent<UILabel>().text = ""+UnityPluginForWindowsPhone.ShareNetWork.player.moneys;
		tvJewel.GetComponent<UILabel>().text = ""+UnityPluginForWindowsPhone.ShareNetWork.player.jewel;
		tvName.GetComponent<UILabel>().text = UnityPluginForWindowsPhone.ShareNetWork.thugonten(UnityPluginForWindowsPhone.ShareNetWork.player.name); 
		tvLevel.GetComponent<UILabel>().text = "" + UnityPluginForWindowsPhone.ShareNetWork.player.getLevel();
		// Progress within the current level. The float cast on the numerator makes the whole
		// division float. For example, xp 150, MaxOldXp 100 and MaxXp 200 give 50/100 = 0.5, so
		// the blue bar is scaled to half width.
		float ratio = (float)(UnityPluginForWindowsPhone.ShareNetWork.player.record.getXp() - 
        UnityPluginForWindowsPhone.ShareNetWork.player.MaxOldXp) / (UnityPluginForWindowsPhone.ShareNetWork.player.MaxXp - 
        UnityPluginForWindowsPhone.ShareNetWork.player.MaxOldXp);
		sBlue.transform.localScale = new Vector3(ratio, sBlue.transform.localScale.y, sBlue.transform.localScale.z);
		// With ilogin 0, a cached picture is reused, or it is downloaded when none is cached. Any
		// other ilogin value shows the default sprite.
		if(UnityPluginForWindowsPhone.ShareNative.textFb2!=null 
		   && UnityPluginForWindowsPhone.ShareNetWork.player.ilogin == 0){
			GetTexture();
		}else if(UnityPluginForWindowsPhone.ShareNetWork.player.ilogin == 0){
			StartCoroutine(LoadAvatar(UnityPluginForWindowsPhone.ShareNetWork.player.nick));
		}else{
			sAvatar.GetComponent<UI2DSprite>().sprite2D = spritedefault;
		}
		
		// Parks both list scrolls at their pivots so that CallCard and Update can slide them to
		// the origin later.
		scrolltour.transform.position = pivotscrolltour.transform.position;
		scrollsimple.transform.position = pivotscrollsimple.transform.position;
		
		// Same badge logic as callnuminboxupdate, written out inline.
		callnuminbox ();
		if (countnews > 0) {
			last_timenewsbox = Time.time;
			sMailBox.GetComponent<UISprite>().spriteName="button_mail";
			sNews.SetActive(true);
			tvNews.GetComponent<UILabel>().text = "" + countnews;

		}else{
			sMailBox.GetComponent<UISprite>().spriteName="button_mail_click";
			sNews.SetActive(false);
			tvNews.GetComponent<UILabel>().text = "" + countnews;

		}

	}

	/// <summary>
	/// Rebuilds countnews from scratch. oldthongtin and oldkhuyenmai hold colon-separated ids that
	/// have been read, and null or "0" means nothing has been read yet. For example, notices 3, 5
	/// and 7 with oldthongtin "3:7" and nothing deleted count only notice 5. Every vThuong entry is
	/// always added on top.
	/// </summary>
	void callnuminbox(){
		countnews = 0;
		// The deleted-id list is reloaded from PlayerPrefs on each call and defaults to "0".
		Inbox.deletethongtin = PlayerPrefs.GetString ("deletethongtinsss", "0");
		if ((UnityPluginForWindowsPhone.ShareNetWork.player.vThongtin != null) && 
		    (UnityPluginForWindowsPhone.ShareNetWork.player.vThongtin.Count > 0)) {
			if (UnityPluginForWindowsPhone.ShareNetWork.oldthongtin != null && 
			    !UnityPluginForWindowsPhone.ShareNetWork.oldthongtin.Equals ("0")) {
				for (int i = 0; i < UnityPluginForWindowsPhone.ShareNetWork.player.vThongtin.Count; i++) {
					bool isexist = false;
					for (int a=0; a<UnityPluginForWindowsPhone.ShareNetWork.oldthongtin.Split (':').Length; a++) {
						if (UnityPluginForWindowsPhone.ShareNetWork.oldthongtin.Split (':') [a].Equals ("" + UnityPluginForWindowsPhone.ShareNetWork.player.vThongtin [i].id)) {
							isexist = true;//neu da xem roi
							break;
						}
					}
					// Deleted ids are consulted only in this branch. When nothing has been read,
					// every notice counts, including deleted ones.
					for (int a=0; a<Inbox.deletethongtin.Split (':').Length; a++) {
						if (Inbox.deletethongtin.Split (':') [a].Equals ("" + UnityPluginForWindowsPhone.ShareNetWork.player.vThongtin [i].id)) {
							isexist = true;//neu da xoa roi
							break;
						}
					}
					if (!isexist) {
						countnews++;
						numinbox = 0;
					}
				}
			} else {
				countnews += UnityPluginForWindowsPhone.ShareNetWork.player.vThongtin.Count;
				numinbox = 0;
			}
		}
		// Promotions follow the same read-id check as notices but have no deleted list.
		if ((UnityPluginForWindowsPhone.ShareNetWork.player.vKhuyenMai != null) && 
		    (UnityPluginForWindowsPhone.ShareNetWork.player.vKhuyenMai.Count > 0)) {
			
			if (UnityPluginForWindowsPhone.ShareNetWork.oldkhuyenmai != null && 
			    !UnityPluginForWindowsPhone.ShareNetWork.oldkhuyenmai.Equals ("0")) {
				for (int i = 0; i < UnityPluginForWindowsPhone.ShareNetWork.player.vKhuyenMai.Count; i++) {
					bool isexist = false;
					for (int a=0; a<UnityPluginForWindowsPhone.ShareNetWork.oldkhuyenmai.Split (':').Length; a++) {
						if (UnityPluginForWindowsPhone.ShareNetWork.oldkhuyenmai.Split (':') [a].Equals ("" + UnityPluginForWindowsPhone.ShareNetWork.player.vKhuyenMai [i].id)) {
							isexist = true;//neu da xem roi
						}
					}
					if (!isexist) {
						countnews++;
						numinbox = 2;
					}
				}
			} else {
				countnews += UnityPluginForWindowsPhone.ShareNetWork.player.vKhuyenMai.Count;
				numinbox = 2;
			}
		}
		if (UnityPluginForWindowsPhone.ShareNetWork.player.vThuong != null) {
			countnews += UnityPluginForWindowsPhone.ShareNetWork.player.vThuong.Count;
		}
		
		
	}
	
	/// <summary>
	/// Restores the five panel colliders and turns off BoxColiderScroll, the collider enabled while
	/// the offline selector is shown. It also shows the profile again and slides both selectors
	/// back to the hidden pivot.
	/// </summary>
	void EnableButtonScroll() {
		isShowTour = false;
		Simple.GetComponent<BoxCollider>().enabled = true;
		Tour.GetComponent<BoxCollider>().enabled = true;
		Luckybox.GetComponent<BoxCollider>().enabled = true;
		Challenge.GetComponent<BoxCollider>().enabled = true;	
		Social.GetComponent<BoxCollider>().enabled = true;
		BoxColiderScroll.GetComponent<BoxCollider>().enabled = false;
        sProfile.SetActive(true);
		iTween.MoveTo(sSelectStyle, pivotunselect.transform.position, 0.75f);
		iTween.MoveTo(sSelectOffline, pivotunselect.transform.position, 0.75f);
	}

	/// <summary>
	/// Blocks the panels and turns on the BoxColiderScroll collider. It leaves the profile and
	/// selectors alone; CallPlayOffline changes those itself.
	/// </summary>
	void DisableButtonScroll() {
		Simple.GetComponent<BoxCollider>().enabled = false;
		Tour.GetComponent<BoxCollider>().enabled = false;
		Luckybox.GetComponent<BoxCollider>().enabled = false;
		Challenge.GetComponent<BoxCollider>().enabled = false;
		Social.GetComponent<BoxCollider>().enabled = false;
		BoxColiderScroll.GetComponent<BoxCollider>().enabled = true;
	}

	/// <summary>
	/// Header buttons disabled while a notification or ad popup is open. This set differs from the
	/// one in disButton.
	/// </summary>
	void DisButton() {
		sHopthu.GetComponent<BoxCollider>().enabled=false;
		sCaiDat.GetComponent<BoxCollider>().enabled=false;
		sAddGold.GetComponent<BoxCollider>().enabled=false;
		sAddJewel.GetComponent<BoxCollider>().enabled=false;
		sXepHang.GetComponent<BoxCollider>().enabled=false;
		sCuaHang.GetComponent<BoxCollider>().enabled=false;
		ssProfile.GetComponent<BoxCollider>().enabled=false;
		sFriends.GetComponent<BoxCollider>().enabled=false;
	}
	/// <summary>
	/// Restores every header button that DisButton disabled.
	/// </summary>
	void EnaButton() {
		sHopthu.GetComponent<BoxCollider>().enabled=true;
		sCaiDat.GetComponent<BoxCollider>().enabled=true;
		sAddGold.GetComponent<BoxCollider>().enabled=true;
		sAddJewel.GetComponent<BoxCollider>().enabled=true;
		sXepHang.GetComponent<BoxCollider>().enabled=true;
		sCuaHang.GetComponent<BoxCollider>().enabled=true;
		ssProfile.GetComponent<BoxCollider>().enabled=true;
		sFriends.GetComponent<BoxCollider>().enabled=true;
	}
	
	public void CallScroll() {
		EnableButtonScroll();
	}

	/// <summary>
	/// After taking the lock it fades to the Inbox scene. The lock is not released here; OnEnable
	/// releases it when the menu comes back.
	/// </summary>
	public void CallInbox() {
		ListAudio.numsound.Add("3");
		if (UnityPluginForWindowsPhone.ShareNetWork.isshowdialogpublic) {
			return;
		}
		UnityPluginForWindowsPhone.ShareNetWork.isshowdialogpublic=true;
		AutoFade.LoadLevel("Inbox", 0.5f, 0.2f, Color.clear);
	}

	/// <summary>
	/// Restores the buttons that disButton disabled. Update calls it when a server wait ends or
	/// times out.
	/// </summary>
	private void enableButton() {
		sMailBox.GetComponent<BoxCollider>().enabled=true;
		sCaiDat.GetComponent<BoxCollider>().enabled=true;
		sShop.GetComponent<BoxCollider>().enabled=true;
		sRank.GetComponent<BoxCollider>().enabled=true;
	}

	/// <summary>
	/// Blocks the mail, settings, shop and rank buttons while a play request waits for the server.
	/// </summary>
	private void disButton() {
		sMailBox.GetComponent<BoxCollider>().enabled=false;
		sCaiDat.GetComponent<BoxCollider>().enabled=false;
		sShop.GetComponent<BoxCollider>().enabled=false;
		sRank.GetComponent<BoxCollider>().enabled=false;
	}

	/// <summary>
	/// Sends message type 57 with the user id and byte 1, then waits for donesonguoionline. That
	/// callback sets iscall8ball, and Update then shows the tour list because isSimple is false.
	/// The wait uses the simple-play timer and times out after 20 seconds.
	/// </summary>
	public void CallPlayTour() {
		ListAudio.numsound.Add("3");
		if(UnityPluginForWindowsPhone.ShareNetWork.isshowdialogpublic){
			return;
		}
		UnityPluginForWindowsPhone.ShareNetWork.isshowdialogpublic=true;
		isSimple = false;
		ScrollMenu.SetActive(false);
		FrameLoading.SetActive(true);
		disButton();
		isdangvaosimpleplay = true;
		last_timeplaysimple = Time.time;
		Message m = new Message (57);
		myIO.writeInt(UnityPluginForWindowsPhone.ShareNetWork.player.userid, m);
		myIO.writeByte(1, m);
        ShareNetWork.session.itsMessenger.setSoNguoiOnline(this);
		UnityPluginForWindowsPhone.ShareNetWork.session.sendMessageUDP(m,1);
	}

	/// <summary>
	/// Stores ShowFace=1 in PlayerPrefs and opens the social page in the external browser.
	/// </summary>
	public void CallSocial() {
		ListAudio.numsound.Add("3");
		PlayerPrefs.SetInt ("ShowFace",1);
		Application.OpenURL ("https://www.facebook.com/examplepoolpage");
	}

	/// <summary>
	/// Same request as CallPlayTour but with byte 0 and isSimple true, so Update shows the simple
	/// list when the reply arrives.
	/// </summary>
	public void CallPlaySimple() {
		ListAudio.numsound.Add("3");
		if(UnityPluginForWindowsPhone.ShareNetWork.isshowdialogpublic){
			return;
		}
		UnityPluginForWindowsPhone.ShareNetWork.isshowdialogpublic=true;
		isSimple = true;
		ScrollMenu.SetActive(false);
		FrameLoading.SetActive(true);
		disButton();
		isdangvaosimpleplay = true;
		last_timeplaysimple = Time.time;
		Message m = new Message (57);
		myIO.writeInt(UnityPluginForWindowsPhone.ShareNetWork.player.userid, m);
		myIO.writeByte(0, m);
        ShareNetWork.session.itsMessenger.setSoNguoiOnline(this);
		UnityPluginForWindowsPhone.ShareNetWork.session.sendMessageUDP(m,1);
	}

	/// <summary>
	/// Same request as CallPlayTour but timed with its own tournament flag and timestamp.
	/// </summary>
	public void CallTournament() {
		ListAudio.numsound.Add("3");
		if(UnityPluginForWindowsPhone.ShareNetWork.isshowdialogpublic){
			return;
		}
		UnityPluginForWindowsPhone.ShareNetWork.isshowdialogpublic=true;
		isSimple = false;
		ScrollMenu.SetActive(false);
		FrameLoading.SetActive(true);
		disButton();
		
		isdangvaotournament = true;
		last_timeplaytour = Time.time;
		Message m = new Message (57);
		myIO.writeInt(UnityPluginForWindowsPhone.ShareNetWork.player.userid, m);
		myIO.writeByte(1, m);
        ShareNetWork.session.itsMessenger.setSoNguoiOnline(this);
		UnityPluginForWindowsPhone.ShareNetWork.session.sendMessageUDP(m,1);
	}

	/// <summary>
	/// Hides the menu frame, scroll, bottom bar, logo and money bar and shows the lucky box frame.
	/// Update also calls this when bonus spins arrive.
	/// </summary>
	public void CallPlayLuckybox() {
		ListAudio.numsound.Add("3");
		if(UnityPluginForWindowsPhone.ShareNetWork.isshowdialogpublic){
			return;
		}
		UnityPluginForWindowsPhone.ShareNetWork.isshowdialogpublic=true;

		FrameMenu.SetActive(false);
		ScrollMenu.SetActive(false);
		PublicBottom.SetActive(false);
		LogoPublic.SetActive(false);
		PublicTotalMoney.SetActive(false);
		FrameLuckyBox.SetActive(true);		// hien thi lucky box
		iTween.MoveTo(ViewCamera, Luckybox.transform.position, 0.2f);
	}

	/// <summary>
	/// Only moves the camera; no sound, lock or button change.
	/// </summary>
	public void CallPlayChallenge () {
		iTween.MoveTo(ViewCamera, Challenge.transform.position, 0.2f);
	}
	/// <summary>
	/// Sends the same request as CallPlaySimple but without disabling buttons or starting a
	/// timeout. The reply still goes through donesonguoionline.
	/// </summary>
	public void Call8Ball () {
		if(UnityPluginForWindowsPhone.ShareNetWork.isshowdialogpublic){
			return;
		}
		UnityPluginForWindowsPhone.ShareNetWork.isshowdialogpublic=true;
		FrameLoading.SetActive(true);
		Message m = new Message (57);
		myIO.writeInt(UnityPluginForWindowsPhone.ShareNetWork.player.userid, m);
		myIO.writeByte(0, m);
        ShareNetWork.session.itsMessenger.setSoNguoiOnline(this);
		UnityPluginForWindowsPhone.ShareNetWork.session.sendMessageUDP(m, 1);
	}
	/// <summary>
	/// Opens the simple or tour list directly, chosen by isSimple, in the same way Update does
	/// after a server reply.
	/// </summary>
	public void CallCard() {
        sProfile.SetActive(true);
		FrameMenu.SetActive(false);
		ScrollMenu.SetActive(false);
		
		if(isSimple){
			FrameSimple.SetActive(true);
			ScrollSimple.SetActive(true);
			iTween.MoveTo(scrollsimple, new Vector3(0f, 0f, 0f), 0.75f);
		}else{
			FrameTour.SetActive(true);
			ScrollTour.SetActive(true);
			iTween.MoveTo(scrolltour, new Vector3(0f, 0f, 0f), 0.75f);
		}
		
		EnableButtonScroll();
	}
	
	/// <summary>
	/// Finds the panel nearest the camera by x, then steps one panel right. For example, with
	/// panels at x 0, 10, 20, 30 and 40 and the camera at 0.1, currView becomes 0 and then 1, and
	/// the camera moves to Tour. At Social (4) nothing moves. A tie for nearest falls to the last
	/// branch and is treated as panel 0.
	/// </summary>
	public void CallNext() {
		ListAudio.numsound.Add("3");
		if(isShowTour) {
			EnableButtonScroll();
		}
		
		float xcamera = ViewCamera.transform.position.x;
		float xsimple = Simple.transform.position.x;
		float xtour = Tour.transform.position.x;
		float xluckybox = Luckybox.transform.position.x;
		float xchallenge = Challenge.transform.position.x;
		float xsocial = Social.transform.position.x;
		if (Math.Abs(xcamera - xsimple)<Math.Abs(xcamera - xtour) && Math.Abs(xcamera - xsimple)<Math.Abs(xcamera - xluckybox) && Math.Abs(xcamera - xsimple)<Math.Abs(xcamera - xchallenge) && Math.Abs(xcamera - xsimple)<Math.Abs(xcamera - xsocial)) {
			currView = 0;
		} else if (Math.Abs(xcamera - xtour)<Math.Abs(xcamera - xsimple) && Math.Abs(xcamera - xtour)<Math.Abs(xcamera - xluckybox) && Math.Abs(xcamera - xtour)<Math.Abs(xcamera - xchallenge) && Math.Abs(xcamera - xtour)<Math.Abs(xcamera - xsocial)) {
			currView = 1;
		} else if (Math.Abs(xcamera - xluckybox)<Math.Abs(xcamera - xsimple) && Math.Abs(xcamera - xluckybox)<Math.Abs(xcamera - xtour) && Math.Abs(xcamera - xluckybox)<Math.Abs(xcamera - xchallenge) && Math.Abs(xcamera - xluckybox)<Math.Abs(xcamera - xsocial)) {
			currView = 2;
		} else if (Math.Abs(xcamera - xchallenge)<Math.Abs(xcamera - xsimple) && Math.Abs(xcamera - xchallenge)<Math.Abs(xcamera - xluckybox) && Math.Abs(xcamera - xchallenge)<Math.Abs(xcamera - xtour) && Math.Abs(xcamera - xchallenge)<Math.Abs(xcamera - xsocial)) {
			currView = 3;
		} else if (Math.Abs(xcamera - xsocial)<Math.Abs(xcamera - xsimple) && Math.Abs(xcamera - xsocial)<Math.Abs(xcamera - xluckybox) && Math.Abs(xcamera - xsocial)<Math.Abs(xcamera - xtour) && Math.Abs(xcamera - xsocial)<Math.Abs(xcamera - xchallenge)) {
			currView = 4;
		} else {
			currView = 0;
		}
		
		if(currView < 4) {
			currView++;
			if(currView == 0) {
				iTween.MoveTo(ViewCamera, Simple.transform.position, 0.5f);
			} else if(currView == 1) {
				iTween.MoveTo(ViewCamera, Tour.transform.position, 0.5f);
			} else if(currView == 2) {
				iTween.MoveTo(ViewCamera, Luckybox.transform.position, 0.5f);
			} else if(currView == 3) {
				iTween.MoveTo(ViewCamera, Challenge.transform.position, 0.5f);
			} else if(currView == 4) {
				iTween.MoveTo(ViewCamera, Social.transform.position, 0.5f);
			}
		}
	}
	
	/// <summary>
	/// Mirror of CallNext: it finds the nearest panel the same way and steps one panel left. At
	/// Simple (0) nothing moves.
	/// </summary>
	public void CallPrev() {
		ListAudio.numsound.Add("3");
		if(isShowTour) {
			EnableButtonScroll();
		}
		
		float xcamera = ViewCamera.transform.position.x;
		float xsimple = Simple.transform.position.x;
		float xtour = Tour.transform.position.x;
		float xluckybox = Luckybox.transform.position.x;
		float xchallenge = Challenge.transform.position.x;
		float xsocial = Social.transform.position.x;
		if (Math.Abs(xcamera - xsimple)<Math.Abs(xcamera - xtour) && Math.Abs(xcamera - xsimple)<Math.Abs(xcamera - xluckybox) && Math.Abs(xcamera - xsimple)<Math.Abs(xcamera - xchallenge) && Math.Abs(xcamera - xsimple)<Math.Abs(xcamera - xsocial)) {
			currView = 0;
		} else if (Math.Abs(xcamera - xtour)<Math.Abs(xcamera - xsimple) && Math.Abs(xcamera - xtour)<Math.Abs(xcamera - xluckybox) && Math.Abs(xcamera - xtour)<Math.Abs(xcamera - xchallenge) && Math.Abs(xcamera - xtour)<Math.Abs(xcamera - xsocial)) {
			currView = 1;
		} else if (Math.Abs(xcamera - xluckybox)<Math.Abs(xcamera - xsimple) && Math.Abs(xcamera - xluckybox)<Math.Abs(xcamera - xtour) && Math.Abs(xcamera - xluckybox)<Math.Abs(xcamera - xchallenge) && Math.Abs(xcamera - xluckybox)<Math.Abs(xcamera - xsocial)) {
			currView = 2;
		} else if (Math.Abs(xcamera - xchallenge)<Math.Abs(xcamera - xsimple) && Math.Abs(xcamera - xchallenge)<Math.Abs(xcamera - xluckybox) && Math.Abs(xcamera - xchallenge)<Math.Abs(xcamera - xtour) && Math.Abs(xcamera - xchallenge)<Math.Abs(xcamera - xsocial)) {
			currView = 3;
		} else if (Math.Abs(xcamera - xsocial)<Math.Abs(xcamera - xsimple) && Math.Abs(xcamera - xsocial)<Math.Abs(xcamera - xluckybox) && Math.Abs(xcamera - xsocial)<Math.Abs(xcamera - xtour) && Math.Abs(xcamera - xsocial)<Math.Abs(xcamera - xchallenge)) {
			currView = 4;
		} else {
			currView = 0;
		}
		
		if(currView > 0) {
			currView--;
			if(currView == 0) {
				iTween.MoveTo(ViewCamera, Simple.transform.position, 0.5f);
			} else if(currView == 1) {
				iTween.MoveTo(ViewCamera, Tour.transform.position, 0.5f);
			} else if(currView == 2) {
				iTween.MoveTo(ViewCamera, Luckybox.transform.position, 0.5f);
			} else if(currView == 3) {
				iTween.MoveTo(ViewCamera, Challenge.transform.position, 0.5f);
			} else if(currView == 4) {
				iTween.MoveTo(ViewCamera, Social.transform.position, 0.5f);
			}
		}
	}

	/// <summary>
	/// After taking the lock it fades to the Setting scene. OnEnable releases the lock on return.
	/// </summary>
	public void CallSetting() {
		ListAudio.numsound.Add("3");
		if(UnityPluginForWindowsPhone.ShareNetWork.isshowdialogpublic){
			return;
		}
		UnityPluginForWindowsPhone.ShareNetWork.isshowdialogpublic=true;
		AutoFade.LoadLevel("Setting", 0.5f, 0.2f, Color.clear);
	}
	
	/// <summary>
	/// Recounts the inbox and redraws the badge. It also restarts the one-second blink timer when
	/// there is news.
	/// </summary>
	void callnuminboxupdate(){
		callnuminbox ();
		if (countnews > 0) {
			last_timenewsbox = Time.time;
			sMailBox.GetComponent<UISprite>().spriteName="button_mail";
			sNews.SetActive(true);
			tvNews.GetComponent<UILabel>().text = "" + countnews;

		}else{
			sMailBox.GetComponent<UISprite>().spriteName="button_mail_click";
			sNews.SetActive(false);
			tvNews.GetComponent<UILabel>().text = "" + countnews;

		}
	}
	
	/// <summary>
	/// Opens the stored notification link only when it is non-null and non-empty, then closes the
	/// popup and releases both popup flags.
	/// </summary>
	public void CallYesNotification(){
		ScrollMenu.SetActive(true);
		EnaButton();
		if(UnityPluginForWindowsPhone.ShareNetWork.linkdialognotification!=null
		   && ! UnityPluginForWindowsPhone.ShareNetWork.linkdialognotification.Equals(string.Empty)){
			Application.OpenURL (UnityPluginForWindowsPhone.ShareNetWork.linkdialognotification);
		}
		
		ishienthi1dialogthoi = true;
		UnityPluginForWindowsPhone.ShareNetWork.isshowdialogpublic=false;
		sFrameDialogNotification.SetActive(false);
	}
	
	/// <summary>
	/// Also called from OnDisable. Any exception is swallowed so OnDisable can still go on to the
	/// offline cleanup.
	/// </summary>
	public void CallNoNotification(){
		try{
		ScrollMenu.SetActive(true);
		EnaButton();
		ishienthi1dialogthoi = true;
		UnityPluginForWindowsPhone.ShareNetWork.isshowdialogpublic=false;
		sFrameDialogNotification.SetActive(false);
		}catch(System.Exception){}
	}
	
	/// <summary>
	/// The popup check runs first. Then each inbox completion flag, when set, triggers a recount
	/// and returns, so the rest of the frame is skipped. The badge blink follows. The final else-if
	/// chain handles at most one event per frame, in this priority: timeouts, inbox refresh, server
	/// reply, Back key, bonus spins, logout.
	/// </summary>
	void Update () {
		if(UnityPluginForWindowsPhone.ShareNetWork.isshowdialognotification && ishienthi1dialogthoi ){
				UnityPluginForWindowsPhone.ShareNetWork.isshowdialognotification = false;
				ishienthi1dialogthoi = false;

				ScrollMenu.SetActive(false);
				DisButton();
				tvcontentnotification.GetComponent<UILabel>().text = UnityPluginForWindowsPhone.ShareNetWork.iscontentdialognotification;
				UnityPluginForWindowsPhone.ShareNetWork.isshowdialogpublic=true;
				sFrameDialogNotification.SetActive(true);
		}
		else if(ishienthi1dialogthoi && !UnityPluginForWindowsPhone.ShareNetWork.isshowdialogpublic && UnityPluginForWindowsPhone.ShareNetWork.isshowlandauquangcao && UnityPluginForWindowsPhone.ShareNetWork.player.vKhuyenMai!=null && UnityPluginForWindowsPhone.ShareNetWork.player.vKhuyenMai.Count>0){
				UnityPluginForWindowsPhone.ShareNetWork.isshowlandauquangcao =false;
				ishienthi1dialogthoi = false;
				bool iscogold = false;
				bool iscogaydanh = false;
				for(int i=0; i<UnityPluginForWindowsPhone.ShareNetWork.player.vKhuyenMai.Count; i++){
					if(UnityPluginForWindowsPhone.ShareNetWork.player.vKhuyenMai[i].image.Equals("gold")){
						iscogold = true;
					}
					if(UnityPluginForWindowsPhone.ShareNetWork.player.vKhuyenMai[i].image.Equals("gaydanh")){
						iscogaydanh = true;
					}
				}
				if(iscogold && iscogaydanh){
					// The int overload of Random.Range excludes its maximum, so this yields 0 or 1
					// with equal chance: 0 shows the gold ad, 1 the gaydanh ad.
					int randomnum = UnityEngine.Random.Range(0, 2);
					if(randomnum == 0){
						if(UnityPluginForWindowsPhone.ShareNetWork.isshowdialogpublic){
							return;
						}
						UnityPluginForWindowsPhone.ShareNetWork.isshowdialogpublic=true;
						DisButton();
						iscallsaledialog = false;
						ScrollMenu.SetActive(false);
						sFrameDialogQuangCao.SetActive(true);	
						simagequangcao.GetComponent<UISprite>().spriteName="quangcao_05";
					}else{
						if(UnityPluginForWindowsPhone.ShareNetWork.isshowdialogpublic){
							return;
						}
						
						UnityPluginForWindowsPhone.ShareNetWork.isshowdialogpublic=true;
						DisButton();
						iscallsaledialog = true;
						ScrollMenu.SetActive(false);			
						sFrameDialogQuangCao.SetActive(true);	
						simagequangcao.GetComponent<UISprite>().spriteName="quangcao_06";
					}
				}else if (iscogold){
					if(UnityPluginForWindowsPhone.ShareNetWork.isshowdialogpublic){
						return;
					}
					UnityPluginForWindowsPhone.ShareNetWork.isshowdialogpublic=true;

					DisButton();
					iscallsaledialog = false;
					ScrollMenu.SetActive(false);
					
					sFrameDialogQuangCao.SetActive(true);	
					simagequangcao.GetComponent<UISprite>().spriteName="quangcao_05";
				}else if (iscogaydanh){
					if(UnityPluginForWindowsPhone.ShareNetWork.isshowdialogpublic){
						return;
					}
					UnityPluginForWindowsPhone.ShareNetWork.isshowdialogpublic=true;
					
					DisButton();
					iscallsaledialog = true;
					ScrollMenu.SetActive(false);
					
					sFrameDialogQuangCao.SetActive(true);	
					simagequangcao.GetComponent<UISprite>().spriteName="quangcao_06";
				}
		}

		//update lai
		if(UnityPluginForWindowsPhone.ShareNetWork.send110){
			// Each flag is cleared before recounting so the recount happens only once per
			// completed request.
			UnityPluginForWindowsPhone.ShareNetWork.send110=false;
			callnuminboxupdate();
			return;
		}
		if(UnityPluginForWindowsPhone.ShareNetWork.send115){
			UnityPluginForWindowsPhone.ShareNetWork.send115=false;
			callnuminboxupdate();
			return;
		}
		if(UnityPluginForWindowsPhone.ShareNetWork.send112){
			UnityPluginForWindowsPhone.ShareNetWork.send112=false;
			callnuminboxupdate();
			return;
		}
		if(UnityPluginForWindowsPhone.ShareNetWork.send111){
			UnityPluginForWindowsPhone.ShareNetWork.send111=false;
			callnuminboxupdate();
			return;
		}
		if(UnityPluginForWindowsPhone.ShareNetWork.send113){
			UnityPluginForWindowsPhone.ShareNetWork.send113 = false;
			callnuminboxupdate ();
			return;
		}

		// Swaps the badge sprite once per second for as long as there is unread news.
		if (countnews > 0 && Time.time - last_timenewsbox>1.0f) {
			last_timenewsbox = Time.time;
			if(idnewbox==0){
				idnewbox++;
				sNews.GetComponent<UISprite>().spriteName="tb_homthu_anim";
			}else{
				idnewbox = 0;
				sNews.GetComponent<UISprite>().spriteName="tb_homthu";
			}
		}



		// Five seconds after the first Back press, it clears dstr3 and drops the TCP session.
		if (isreconnectdi && Time.time - last_timebackgame > 5.0f ) {
			isreconnectdi = false;
			ShareNetWork.dstr3 = string.Empty;
			ShareNetWork.session.setnullTCP();
		}else if (isdangvaosimpleplay &&  Time.time - last_timeplaysimple > 20.0f ) {
			isdangvaosimpleplay = false;
			enableButton();
			ShareNetWork.dstr3 = string.Empty;
			ShareNetWork.session.setnullTCP();
		}else if (isdangvaotournament &&  Time.time - last_timeplaytour > 20.0f ) {
			isdangvaotournament = false;
			enableButton();
			ShareNetWork.dstr3 = string.Empty;
			ShareNetWork.session.setnullTCP();
		}else if(isrefreshinbox){
			isrefreshinbox = false;
			callnuminbox();
			if (countnews > 0) {
				sNews.SetActive(true);
				sMailBox.GetComponent<UISprite>().spriteName="button_mail";
				tvNews.GetComponent<UILabel>().text = "" + countnews;
			}else{
				sMailBox.GetComponent<UISprite>().spriteName="button_mail_click";
				sNews.SetActive(false);
				tvNews.GetComponent<UILabel>().text = "" + countnews;
			}
		} else if (iscall8ball) {
			iscall8ball = false;
			isdangvaosimpleplay = false;
			isdangvaotournament = false;
			enableButton();
			
			FrameLoading.SetActive(false);
			FrameMenu.SetActive(false);
			ScrollMenu.SetActive(false);

			if(isSimple){
				FrameSimple.SetActive(true);
				ScrollSimple.SetActive(true);
				iTween.MoveTo(scrollsimple, new Vector3(0f, 0f, 0f), 0.75f);
			}else{
				FrameTour.SetActive(true);
				ScrollTour.SetActive(true);
				iTween.MoveTo(scrolltour, new Vector3(0f, 0f, 0f), 0.75f);
			}
			
			EnableButtonScroll();
		}else if(Input.GetKeyDown(KeyCode.Escape)){
			if(UnityPluginForWindowsPhone.ShareNetWork.isshowdialogpublic){
				return;
			}
			UnityPluginForWindowsPhone.ShareNetWork.isshowdialogpublic=true;
			if (ShareNative.isshowdialogoffline) {
				ShareNative.isshowdialogoffline = false;
				CallCloseDialogOffline();
			}else{
				isreconnectdi = true;
				if (last_timebackgame == -1) {
					last_timebackgame = Time.time;
				}
				if(UnityPluginForWindowsPhone.ShareNetWork.disconnect){
					isLogout = true;
				}else{
					Message m = new Message(99);
					myIO.writeInt (UnityPluginForWindowsPhone.ShareNetWork.player.userid, m);
					myIO.writeInt (UnityPluginForWindowsPhone.ShareNetWork.player.userid, m);
					UnityPluginForWindowsPhone.ShareNetWork.session.itsMessenger.setLogoutListner(this);
					UnityPluginForWindowsPhone.ShareNetWork.session.sendMessageUDP(m,1);
				}

			}
		}else if(isbonusnumspin || UnityPluginForWindowsPhone.ShareNetWork.bonusspin>0){
			goiluckyboxomenucontrol=true;
			if(UnityPluginForWindowsPhone.ShareNetWork.bonusspin>0){
				UnityPluginForWindowsPhone.ShareNetWork.player.numspin = UnityPluginForWindowsPhone.ShareNetWork.bonusspin;
				UnityPluginForWindowsPhone.ShareNetWork.bonusspin=0;
			}else{
				isbonusnumspin = false;
			}
			CallPlayLuckybox();
		}else if (isLogout) {
			isLogout = false;
			isStart = true;
			AutoFade.LoadLevel("Login", 0.5f, 0.2f, Color.clear);
		}
	}
	
	/// <summary>
	/// Fades to the BanBe scene without checking or taking the popup lock.
	/// </summary>
	public void CallFriend() {
		ListAudio.numsound.Add("3");
		AutoFade.LoadLevel("BanBe", 0.5f, 0.2f, Color.clear);
	}

	/// <summary>
	/// Releases the lock and the one-popup flag so Update may show another popup later.
	/// </summary>
	public void CallCloseQuangCao(){
		ListAudio.numsound.Add("3");
		UnityPluginForWindowsPhone.ShareNetWork.isshowdialogpublic=false;
		EnaButton();
		ScrollMenu.SetActive(true);
		ishienthi1dialogthoi = true;
		// tat hien popup
		sFrameDialogQuangCao.SetActive(false);
	}
	/// <summary>
	/// The lock is released before leaving. Shop tab 1 follows the gold ad and tab 3 the gaydanh
	/// ad.
	/// </summary>
	public void CallBuyDialogSale(){
		ListAudio.numsound.Add("3");
		UnityPluginForWindowsPhone.ShareNetWork.isshowdialogpublic=false;
		if(!iscallsaledialog){
			UnityPluginForWindowsPhone.ShareNetWork.iCallShop=1;
		}else{
			UnityPluginForWindowsPhone.ShareNetWork.iCallShop=3;
		}
		AutoFade.LoadLevel("Shop", 0.5f, 0.2f, Color.clear);
	}
	
	/// <summary>
	/// Slides the offline selector in, moves the camera to the Challenge panel and blocks the
	/// panels. isShowTour and isshowdialogoffline let Next, Prev, Back and OnDisable close it
	/// again.
	/// </summary>
	public void CallPlayOffline() {
		isShowTour = true;
		ListAudio.numsound.Add("3");
		DisableButtonScroll();
		sProfile.SetActive(false);
		sSelectOffline.SetActive(true);
		iTween.MoveTo(sSelectOffline, pivotselect.transform.position, 0.75f);
		iTween.MoveTo(ViewCamera, Challenge.transform.position, 0.2f);
		
		ShareNative.isshowdialogoffline=true;
	}
	
	/// <summary>
	/// Releases the lock, clears the offline flag, restores the header and panel buttons and slides
	/// the selector out.
	/// </summary>
	public void CallCloseDialogOffline() {
		if(UnityPluginForWindowsPhone.ShareNetWork.isshowdialogpublic){
			UnityPluginForWindowsPhone.ShareNetWork.isshowdialogpublic=false;
		}
		ShareNative.isshowdialogoffline=false;
		EnaButton();
		ScrollMenu.SetActive(true);
		FrameDialogOffline.SetActive(false);
		EnableButtonScroll();
	}
	/// <summary>
	/// Needs at least 50 moneys. With enough, it sends message type 78 with the user id and byte 0,
	/// then loads the low-AI game scene. With less, it closes the selector, which releases the
	/// lock, and opens shop tab 2.
	/// </summary>
	public void CallPlayWithCom() {
		ListAudio.numsound.Add("3");
		if(UnityPluginForWindowsPhone.ShareNetWork.isshowdialogpublic){
			return;
		}
		UnityPluginForWindowsPhone.ShareNetWork.isshowdialogpublic=true;
		if (UnityPluginForWindowsPhone.ShareNetWork.player.moneys >= 50) {
			Message m = new Message (78);
			myIO.writeInt (UnityPluginForWindowsPhone.ShareNetWork.player.userid, m);
			myIO.writeByte (0, m); //ko free
			UnityPluginForWindowsPhone.ShareNetWork.session.sendMessageUDP (m, 1);
			
			ShareNative.isshowdialogoffline=false;
			AutoFade.LoadLevel ("GamePlayLowAIComputerScene", 0.5f, 0.2f, Color.clear);
		} else {
			CallCloseDialogOffline();
			UnityPluginForWindowsPhone.ShareNetWork.iCallShop=2;
			AutoFade.LoadLevel("Shop", 0.5f, 0.2f, Color.clear);
		}
	}
	
	/// <summary>
	/// Same as CallPlayWithCom but with byte 1 and a different game scene.
	/// </summary>
	public void CallPlayWithPersion() {
		ListAudio.numsound.Add("3");
		if(UnityPluginForWindowsPhone.ShareNetWork.isshowdialogpublic){
			return;
		}
		UnityPluginForWindowsPhone.ShareNetWork.isshowdialogpublic=true;
		if (UnityPluginForWindowsPhone.ShareNetWork.player.moneys >= 50) {
			Message m = new Message (78);
			myIO.writeInt (UnityPluginForWindowsPhone.ShareNetWork.player.userid, m);
			myIO.writeByte (1, m); //ko free
			UnityPluginForWindowsPhone.ShareNetWork.session.sendMessageUDP (m, 1);
			
			ShareNative.isshowdialogoffline=false;
			AutoFade.LoadLevel ("GamePlayComputerScene", 0.5f, 0.2f, Color.clear);			
		} else {
			CallCloseDialogOffline();
			UnityPluginForWindowsPhone.ShareNetWork.iCallShop=2;
			AutoFade.LoadLevel("Shop", 0.5f, 0.2f, Color.clear);
		}
		
	}
	
	/// <summary>
	/// Logout reply from the server; Update loads Login on a later frame.
	/// </summary>
	public virtual void donelogout() {
		isLogout = true;
	}
	
	/// <summary>
	/// Reply to message type 57; Update opens the game list on a later frame.
	/// </summary>
	public virtual void donesonguoionline(){
		iscall8ball = true;
	}

	/// <summary>
	/// Stores the spin count at once. Update opens the lucky box on a later frame.
	/// </summary>
	public virtual void donebonusnumspin(int numspin){
		UnityPluginForWindowsPhone.ShareNetWork.player.numspin = numspin;
		isbonusnumspin = true;
	}
}
