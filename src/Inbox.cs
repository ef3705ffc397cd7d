/*
 * Runs the inbox screen's four tabs: news messages, rewards, promotions and achievements. Each tab
 * builds its rows from lists held on ShareNetWork.player and ShareNetWork.arrthanhtich. On enable
 * it resets its state and starts HTTP POST coroutines that fetch news, achievements and
 * promotions. When a fetch finishes it sets a ShareNetWork send flag, and Update handles one such
 * flag per frame, redrawing the tab chosen by MenuControl.numinbox. Other scripts request actions
 * through public static flags, which Update also checks in a fixed order. Reward claims go out
 * over UDP, and the listener callbacks only set fields that Update turns into a message on a later
 * frame.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using System;
using System.Collections.Generic;
using UnityPluginForWindowsPhone;

/// <summary>
/// Implements nhanthuongListener so the session messenger can report a reward claim back through
/// donenhanthuong or exceptionnhanthuong.
/// </summary>
public class Inbox : MonoBehaviour,nhanthuongListener {
	
	public GameObject FrameInbox;
	public GameObject ScrollBarThongTin;
	public GameObject btnThongtin,btnThuong,btnKhuyenmai,btnThanhtich;
	public GameObject GridThongtin,GridKhuyenMai,GridThanhTich,GridThuong;
	public GameObject itemthongtin,itemkhuyenmai,itemthanhtich,itemthuong;
	public GameObject Thongtin,Thuong,KhuyenMai,ThanhTich;

	/// <summary>
	/// Static flags are written by other scripts and read here. Update and CallBack act on them and
	/// reset them to false.
	/// </summary>
	public static bool detailthongtin = false;
	public static bool isdeletethongtin = false;
	public static bool iscallnapgold = false;
	public static bool iscallmuagay = false;	
	public GameObject DetailThongTin,ScrollviewThongtin;
	/// <summary>
	/// Colon-separated ids of messages already read, loaded from PlayerPrefs with default "0", so
	/// splitting always yields at least one entry.
	/// </summary>
	public static string readthongtin;
	/// <summary>
	/// Colon-separated ids of deleted messages, compared against each message id when the news tab
	/// is built. It is not assigned in this class.
	/// </summary>
	public static string deletethongtin;

	/// <summary>
	/// These lists hold the rows instantiated for each tab so they can be destroyed before the tab
	/// is rebuilt or the scene changes.
	/// </summary>
	ArrayList arrItemThongtin;
	ArrayList arrItemKhuyenMai;
	ArrayList arrItemThuong;
	List<GameObject> arrItemThanhTich;

	/// <summary>
	/// Index into player.vThuong of a reward waiting to be claimed; -1 means none. Update sends the
	/// claim and then sets it back to -1.
	/// </summary>
	public static int inhantthuong;
	/// <summary>
	/// Set only by the listener callbacks; Update shows the message and clears the flag.
	/// </summary>
	bool isdonenhanthuong = false,isexceptionnhanthuong = false;
	string messexceptionnhanthuong;

	public GameObject lbnothuong,lbnokhuyenmai;
	public GoogleAnalyticsV3 sgoogleanalytics;
	
	public UILabel lbnopromotion,lbnoreward;
	public UIPanel scrollview;
	/// <summary>
	/// cellheigh is not reset here: OnEnable runs before Start and may already have built the
	/// achievements tab, and FixedUpdate divides by it once the list is filled.
	/// </summary>
	void Start () {
		sgoogleanalytics.LogScreen("INBOX scene");
		//localization
		lbnopromotion.text = LanguageScene.nopromotion;
		lbnoreward.text = LanguageScene.noreward;
		ShareNetWork.iscalldrawiconpublicinvite = true;
	}
	void OnDisable()
    {
        // Except when icurrscene is 13, which CallBack treats as "return to Info", leaving the
        // screen records 11 as the current scene.
        if (ShareNetWork.icurrscene != 13)
        {
            ShareNetWork.icurrscene = 11;
        }
    }	
	void OnEnable()
	{		
		// Stops fetches left over from an earlier enable, so they cannot finish into the freshly
		// reset lists and flags.
		StopAllCoroutines();
		ShareNetWork.isshowdialogpublic = false;
		ListAudio.numsound.Add("100");
		ShareNetWork.iApps = 13;
		// The read list is reloaded each time, so marks saved elsewhere while the screen was
		// hidden are picked up.
		readthongtin = PlayerPrefs.GetString ("readthongtin","0");
		arrItemThongtin = new ArrayList();
		arrItemKhuyenMai = new ArrayList();
		arrItemThanhTich = new List<GameObject>();
		arrItemThuong = new ArrayList();
		detailthongtin = false;
		isdeletethongtin = false;
		isdonenhanthuong = false;
		iscallnapgold = false;
		iscallmuagay = false;
		isexceptionnhanthuong = false;
		// -1 so that Update sends no claim until a reward is chosen.
		inhantthuong = -1;
		//Call readthongtingame
		if (ShareNetWork.player.vThongtin == null) {
			StartCoroutine (readthongtingame ("http://203.0.113.10:8082/WSMobile/webresources/ranking/getThongTinGame"));
		} else if(MenuControl.numinbox == 0){
			CallTabThongtin();
		}
		// Achievements are fetched only when the player has no stored string. Promotions are
		// fetched on every enable.
		if (ShareNetWork.player.thanhtich == null || ShareNetWork.player.thanhtich.Equals(string.Empty)) {
			StartCoroutine (readthanhtichuser ("http://203.0.113.10:8082/WSMobile/webresources/ranking/getThanhTichUser"));
		}
		StartCoroutine (readkhuyenmai ("http://203.0.113.10:8082/WSMobile/webresources/ranking/getKhuyeMai"));
		// Rewards and achievements come from cached data and draw immediately. Tab 2 waits for the
		// promotion fetch, and tab 0 is handled above.
		if(MenuControl.numinbox == 1){
			CallTabThuong();
		} else if(MenuControl.numinbox == 3){
			CallTabThanhtich();
		}
	}
	//HttpPost
	IEnumerator readthongtingame(string url) {
		WWWForm post = new WWWForm ();
		post.AddField("lang","ENG");
		WWW www = new WWW (url, post);
		yield return www;
		// On a network error nothing changes. On success the global list is filled first, and then
		// the per-user request appends to the same list.
		if (www.error == null) {
			JsonData jsonMaps = JsonMapper.ToObject (www.text.Trim());
			// This fetch runs only while the list is null, so it creates the list it fills.
			ShareNetWork.player.vThongtin = new List<ThongTin>();
			// Expects a JSON array whose objects have id, loai, tieude and noidung fields.
			// int.Parse throws on a non-numeric id or loai.
			for (int i = 0; i < jsonMaps.Count; i++) {
				ShareNetWork.player.vThongtin.Add (new ThongTin (int.Parse(jsonMaps[i]["id"].ToString()),int.Parse(jsonMaps[i]["loai"].ToString()),jsonMaps[i]["tieude"].ToString(),jsonMaps[i]["noidung"].ToString()));
			}
			//send110
			ShareNetWork.send110 = true;
			//call http tiep de doc thong tin tung nguoi dung
			StartCoroutine (readthongtinuser ("http://203.0.113.10:8082/WSMobile/webresources/ranking/getThongTinUser"));
		}
	}
	IEnumerator readthanhtichuser(string url) {
		WWWForm post = new WWWForm ();
		post.AddField("nick",ShareNetWork.player.nick);
		WWW www = new WWW (url, post);
		yield return www;
		// Stores the raw trimmed text. CallTabThanhtich reads it as colon-separated keys, each an
		// achievement id followed by its number, e.g. id 5 and number 10 give "510".
		if (www.error == null) {
			ShareNetWork.player.thanhtich = www.text.Trim();
			//send113
			ShareNetWork.send113 = true;
		}
	}
	IEnumerator readkhuyenmai(string url) {
		WWWForm post = new WWWForm ();
		post.AddField("lang","ENG");
		WWW www = new WWW (url, post);
		yield return www;
		if (www.error == null) {
			JsonData jsonMaps = JsonMapper.ToObject (www.text.Trim());
			// The list is cleared and refilled on every successful fetch, so promotions always
			// reflect the latest response.
			ShareNetWork.player.vKhuyenMai.Clear();
			for (int i = 0; i < jsonMaps.Count; i++) {
				ShareNetWork.player.vKhuyenMai.Add (new KhuyenMai (int.Parse(jsonMaps[i]["id"].ToString()),int.Parse(jsonMaps[i]["hot"].ToString()),int.Parse(jsonMaps[i]["value"].ToString()), jsonMaps[i]["contentENG"].ToString(), jsonMaps[i]["image"].ToString(), jsonMaps[i]["details"].ToString()));
			}
			// Draws right away if the promotion tab is selected. send112 then makes Update draw it
			// again on the next frame.
			if(MenuControl.numinbox == 2){
				CallTabKhuyenMai();
			}
			//send112
			ShareNetWork.send112 = true;
		}
	}
	IEnumerator readthongtinuser(string url) {
		WWWForm post = new WWWForm ();
		post.AddField("lang","ENG");
		post.AddField("nick",ShareNetWork.player.nick);
		WWW www = new WWW (url, post);
		yield return www;
		if (www.error == null) {
			JsonData jsonMaps = JsonMapper.ToObject (www.text.Trim());
			// Appends the user's own messages after the global ones in player.vThongtin.
			for (int i = 0; i < jsonMaps.Count; i++) {
				ShareNetWork.player.vThongtin.Add (new ThongTin (int.Parse(jsonMaps[i]["id"].ToString()),int.Parse(jsonMaps[i]["loai"].ToString()),jsonMaps[i]["tieude"].ToString(),jsonMaps[i]["noidung"].ToString()));
			}
			if(MenuControl.numinbox == 0){
				CallTabThongtin();
			}
			//send115
			ShareNetWork.send115 = true;
		}
	}
	/// <summary>
	/// setactivebutton(0) destroys the existing news rows first, so each call rebuilds the list
	/// from scratch. Nothing is drawn while the detail view is open.
	/// </summary>
	public void CallTabThongtin()
	{
		//active button
		setactivebutton(0);
		Thongtin.SetActive(true);
		// Resets the scroll bar to 0 each time the tab is rebuilt.
		ScrollBarThongTin.GetComponent<UIScrollBar>().value = 0;
		
		if(detailthongtin == false) {
			if(ShareNetWork.player.vThongtin == null){
				return;
			}
			for(int i = 0; i < ShareNetWork.player.vThongtin.Count; i++) {
				//kiem tra id thong diep co bi xoa hay chua
				bool isdelete = false;
				if((deletethongtin.Split(':')).Length > 0){
					for(int j = 0; j < (deletethongtin.Split(':')).Length; j++){
						// Matches the id's decimal string exactly, so id 12 is not hidden by a
						// deleted entry "1".
						if((deletethongtin.Split(':')[j]).Equals((""+ShareNetWork.player.vThongtin[i].id))){
							isdelete = true;
						}
					}
				}
				if(isdelete == false){
					GameObject item = (GameObject)Instantiate(itemthongtin);
					// The name keeps the message index i even when earlier messages were skipped,
					// so this row and its delete sprite, renamed "sdelete"+i, map back to
					// vThongtin[i].
					item.name = "itemthongtin" + i;
					item.transform.parent = GridThongtin.transform;
					item.transform.localScale = new Vector3(1,1,1);
					// Position uses the count of rows already placed, so deleted messages leave no
					// gap. If the second message is deleted, the third sits at y = -65.
					item.transform.localPosition = new Vector3(0,-arrItemThongtin.Count*65,0);
					arrItemThongtin.Add(item);
					GameObject shot = item.transform.Find("shot").gameObject;
					// hot 0 hides the badge and 2 switches it to "new". Any other value keeps the
					// prefab sprite.
					if(ShareNetWork.player.vThongtin[i].hot == 0){
						shot.SetActive(false);
					} else if(ShareNetWork.player.vThongtin[i].hot == 2){
						shot.GetComponent<UISprite>().spriteName = "new";
					}
					
					GameObject sdelete = item.transform.Find("sclose").gameObject;
					sdelete.name = "sdelete" + i;

					UILabel title = item.GetComponentInChildren<UILabel>();
					title.text = ShareNetWork.player.vThongtin[i].title;
				
					if((readthongtin.Split(':')).Length >0){
						for(int j = 0; j < (readthongtin.Split(':')).Length; j++){
							// A message whose id is in the read list gets the opened-mail sprite.
							if((readthongtin.Split(':')[j]).Equals((""+ShareNetWork.player.vThongtin[i].id))){
								GameObject sread = item.transform.Find("sread").gameObject;
								sread.GetComponent<UISprite>().spriteName = "mail_click";
								break;
							}
						}
					}
				}
			}	
		}
	}
	public void CallTabThuong()
	{
		setactivebutton(1);
		Thuong.SetActive(true);
		// A null reward list shows the "no reward" label and leaves any old rows in place.
		if(ShareNetWork.player.vThuong == null){
			lbnothuong.SetActive(true);
			return;
		}
		for(int i = 0; i < arrItemThuong.Count; i ++){
			Destroy(arrItemThuong[i] as UnityEngine.GameObject);
		}
		lbnothuong.SetActive(false);
		if(ShareNetWork.player.vThuong.Count > 0) {
			for(int i = 0; i < ShareNetWork.player.vThuong.Count; i++){
				GameObject item = (GameObject)Instantiate(itemthuong);
				item.name = "itemthuong" + i;
				item.transform.parent = GridThuong.transform;
				item.transform.localScale = new Vector3(1,1,1);
				// Reward rows are spaced 95 units apart by their index in vThuong.
				item.transform.localPosition = new Vector3(0, -i*95,0);
				arrItemThuong.Add(item);
				GameObject sicon = item.transform.Find("sicon").gameObject;
				GameObject btnnhan = item.transform.Find("btnnhan").gameObject;
				// The claim button is named "btnnhan"+i, so the name carries the index of its
				// reward in vThuong.
				btnnhan.name = "btnnhan" + i;
				sicon.GetComponent<UISprite>().spriteName = ShareNetWork.player.vThuong[i].idimage;
				
				UILabel tvname = item.transform.Find("tvname").gameObject.GetComponent<UILabel>();
				tvname.text = "" + ShareNetWork.player.vThuong[i].title;
				
				// Money takes precedence over jewels. If both are zero, the amount label keeps the
				// prefab text.
				if(ShareNetWork.player.vThuong[i].money > 0){
					UILabel tvthuong = item.transform.Find("tvthuong").gameObject.GetComponent<UILabel>();
					tvthuong.text = VN.thuong1daucach + ShareNetWork.player.vThuong[i].money;
				} else if(ShareNetWork.player.vThuong[i].jewel > 0){
					UILabel tvthuong = item.transform.Find("tvthuong").gameObject.GetComponent<UILabel>();
					tvthuong.text = VN.thuong1daucach + ShareNetWork.player.vThuong[i].jewel;
					item.transform.Find("smoney").gameObject.GetComponent<UISprite>().spriteName = "diamond";
				}
			}
		} else {
			lbnothuong.SetActive(true);
		}
	}
	public void CallTabKhuyenMai()
	{
		setactivebutton(2);
		KhuyenMai.SetActive(true);
		if(ShareNetWork.player.vKhuyenMai == null){
			lbnokhuyenmai.SetActive(true);
			return;
		}
		for(int i = 0; i < arrItemKhuyenMai.Count; i ++){
			Destroy(arrItemKhuyenMai[i] as UnityEngine.GameObject);
		}
		// The old rows are destroyed and the list is cleared, so repeated calls do not stack rows.
		arrItemKhuyenMai.Clear();
		lbnokhuyenmai.SetActive(false);
		if(ShareNetWork.player.vKhuyenMai.Count > 0) {
			// Records the shown promotion ids after a leading "0", e.g. ids 4 and 7 give "0:4:7".
			// The result is saved to PlayerPrefs after the loop.
			ShareNetWork.oldkhuyenmai = "0";
			for(int i = 0; i < ShareNetWork.player.vKhuyenMai.Count; i++){
				ShareNetWork.oldkhuyenmai = ShareNetWork.oldkhuyenmai + ":" + ShareNetWork.player.vKhuyenMai[i].id;
				GameObject item = (GameObject)Instantiate(itemkhuyenmai);
				item.name = "itemkhuyenmai" + i;
				item.transform.parent = GridKhuyenMai.transform;
				item.transform.localScale = new Vector3(1,1,1);
				item.transform.localPosition = new Vector3(0, -i*95,0);
				arrItemKhuyenMai.Add(item);
				GameObject sicon = item.transform.Find("sicon").gameObject;
				// The view button is renamed "sview"+i, which clickkhuyenmai matches to find
				// vKhuyenMai[i].
				item.transform.Find("sview").name = "sview"+i;
				// The icon sprite name is the promotion's image name plus "_hopthu".
				sicon.GetComponent<UISprite>().spriteName = ShareNetWork.player.vKhuyenMai[i].image+"_hopthu";
				
				UILabel tvsale = item.transform.Find("tvsale").gameObject.GetComponent<UILabel>();
				tvsale.text = ShareNetWork.player.vKhuyenMai[i].content;
				
				GameObject shot = item.transform.Find("shot").gameObject;
				if(ShareNetWork.player.vKhuyenMai[i].hot == 0){
					shot.SetActive(false);
				} else if(ShareNetWork.player.vKhuyenMai[i].hot == 2){
					shot.GetComponent<UISprite>().spriteName = "new";
				} else if(ShareNetWork.player.vKhuyenMai[i].hot == 3){
					shot.GetComponent<UISprite>().spriteName = "bigsale";
				}
			}
			PlayerPrefs.SetString("oldkhuyenmai",ShareNetWork.oldkhuyenmai);
		} else {
			lbnokhuyenmai.SetActive(true);
		}
	}
	/// <summary>
	/// cellheigh is the achievement row height, and sizeinitative is how many whole rows fit in the
	/// scroll view's clip height.
	/// </summary>
	int cellheigh,sizeinitative;
	public void CallTabThanhtich()
	{
		setactivebutton(3);
		// With no achievement definitions the tab's button is highlighted but its panel stays
		// hidden.
		if(ShareNetWork.arrthanhtich == null){
			return;
		}
		ThanhTich.SetActive(true);
		for(int i = 0; i < arrItemThanhTich.Count; i ++){
			Destroy(arrItemThanhTich[i]);
		}
		arrItemThanhTich.Clear();
		cellheigh = 95;
		// Example: a 500-unit clip height gives 500/95 = 5 rows, so rows from index 13 (5 + 8)
		// onward start inactive.
		sizeinitative = (int)scrollview.baseClipRegion.w / cellheigh;
		for(int i = 0; i < ShareNetWork.arrthanhtich.Count; i ++){
			GameObject item = (GameObject)Instantiate(itemthanhtich);
			
			item.transform.parent = GridThanhTich.transform;
			item.transform.localScale = new Vector3(1,1,1);
			item.transform.localPosition = new Vector3(0,-i*cellheigh,0);
			if(i >= sizeinitative+8){
				item.SetActive(false);
			}
			arrItemThanhTich.Add(item);
			
			GameObject sicon = item.transform.Find("sicon").gameObject;
			sicon.GetComponent<UISprite>().spriteName = ShareNetWork.arrthanhtich[i].icon;
			
			GameObject sbgtoi = item.transform.Find("sbgtoi").gameObject;
			
			GameObject snum = item.transform.Find("snum").gameObject;
			UILabel lbnum = snum.GetComponent<UILabel>();
			lbnum.text = "" + ShareNetWork.arrthanhtich[i].number;
			
			UILabel tvname = item.transform.Find("tvname").gameObject.GetComponent<UILabel>();
			tvname.text = ShareNetWork.arrthanhtich[i].name;
			
			long gold = ShareNetWork.arrthanhtich[i].money;
			UILabel tvmoney = item.transform.Find("tvmoney").gameObject.GetComponent<UILabel>();
			tvmoney.text = VN.nhanthuong + gold;
			
			// The chip icon is moved to a pivot chosen by the size of the amount. For example,
			// 4500 uses pivot5000, and 1,000,000 or more uses pivotall.
			if(gold < 1000){
				item.transform.Find("schip").gameObject.transform.position = item.transform.Find("pivot500").gameObject.transform.position;
			} else if(gold >= 1000 && gold < 10000){
				item.transform.Find("schip").gameObject.transform.position = item.transform.Find("pivot5000").gameObject.transform.position;
			} else if(gold >= 10000 && gold < 100000){
				item.transform.Find("schip").gameObject.transform.position = item.transform.Find("pivot50000").gameObject.transform.position;
			} else if(gold >= 100000 && gold < 1000000){
				item.transform.Find("schip").gameObject.transform.position = item.transform.Find("pivot500000").gameObject.transform.position;
			} else{
				item.transform.Find("schip").gameObject.transform.position = item.transform.Find("pivotall").gameObject.transform.position;
			}
			// An achievement counts as earned when its id followed by its number appears in
			// player.thanhtich. It then gets the star sprite and loses its dark background.
			for(int j = 0; j < ShareNetWork.player.thanhtich.Split(':').Length; j++){
				if((""+ShareNetWork.arrthanhtich[i].id+""+ShareNetWork.arrthanhtich[i].number).Equals(ShareNetWork.player.thanhtich.Split(':')[j])){
					GameObject sstar = item.transform.Find("sstar").gameObject;
					sstar.GetComponent<UISprite>().spriteName = "star";
					
					sbgtoi.SetActive(false);
				}
			}
		}
	}
	
	//process active button
	//tab
	//0:thongtin
	//1:thuong
	//2:khuyenmai
	//3:thanhtich
	void setactivebutton(int tab)
	{
		// All panels are hidden and all buttons reset before the chosen tab is highlighted. Only
		// tab 0 destroys its rows here; the other tabs clear their own.
		Thongtin.SetActive(false);
		Thuong.SetActive(false);
		KhuyenMai.SetActive(false);
		ThanhTich.SetActive(false);
		
		btnThongtin.GetComponent<UISprite>().spriteName = "thongtin";
		btnThuong.GetComponent<UISprite>().spriteName = "thuong";
		btnKhuyenmai.GetComponent<UISprite>().spriteName = "khuyenmai";
		btnThanhtich.GetComponent<UISprite>().spriteName = "thanhtich";
		
		if(tab == 0){
			btnThongtin.GetComponent<UISprite>().spriteName = "thongtin_click";
			for(int i = 0; i < arrItemThongtin.Count; i ++){
				Destroy(arrItemThongtin[i] as UnityEngine.GameObject);
			}
			arrItemThongtin.Clear();
		} else if(tab == 1){
			btnThuong.GetComponent<UISprite>().spriteName = "thuong_click";
		} else if(tab == 2){
			btnKhuyenmai.GetComponent<UISprite>().spriteName = "kmai_click";
		} else if(tab == 3){
			btnThanhtich.GetComponent<UISprite>().spriteName = "thanhtich_click";
		}
	}
	void FixedUpdate()
	{
		if(arrItemThanhTich != null && arrItemThanhTich.Count > 0)
		{
			// begin is one past the last row reached by the bottom of the view. Example: clip
			// height 500 scrolled 2000 gives 2500/95 + 1 = 27.
			int begin = ((int)(scrollview.baseClipRegion.w+Math.Abs(scrollview.clipOffset.y)))/cellheigh + 1 ;
			if(begin > arrItemThanhTich.Count){
				begin = arrItemThanhTich.Count;
			}
			try{
				for(int j = 0; j < begin; j ++){
					// Rows more than sizeinitative + 8 above begin are hidden. With begin 27 and
					// sizeinitative 5, rows 0 to 13 are hidden and 14 to 26 shown. Rows past begin
					// are left unchanged.
					if(j < begin-sizeinitative-8){
						arrItemThanhTich[j].SetActive(false);
					} else {
						arrItemThanhTich[j].SetActive(true);
					}
				}
			}catch(Exception){
				
			}
		}
	}
	void Update () {
		//call back when press back key
		if(Input.GetKeyDown(KeyCode.Escape)){
			CallBack();
			return;
		}
		
		// Each fetch-complete flag is cleared and redraws only its own tab if that tab is
		// selected. Only one flag is handled per frame.
		if(ShareNetWork.send110){
			ShareNetWork.send110 = false;
			if(MenuControl.numinbox == 0){
				CallTabThongtin();
			}
			return;
		}
		if(ShareNetWork.send115){
			ShareNetWork.send115 = false;
			if(MenuControl.numinbox == 0){
				CallTabThongtin();
			}
			return;
		}
		if(ShareNetWork.send112){
			ShareNetWork.send112 = false;
			if(MenuControl.numinbox == 2){
				CallTabKhuyenMai();
			}
			return;
		}
		if(ShareNetWork.send111){
			ShareNetWork.send111 = false;
			if(MenuControl.numinbox == 1){
				CallTabThuong();
			}
			return;
		}
		if(ShareNetWork.send113){
			ShareNetWork.send113 = false;
			if(MenuControl.numinbox == 3){
				CallTabThanhtich();
			}
			return;
		}
		
		// Set by clickkhuyenmai for a gold promotion. All rows are destroyed, and the Shop scene
		// opens with iCallShop 1.
		if(iscallnapgold){
			iscallnapgold = false;
			ListAudio.numsound.Add("3");
			ShareNetWork.iApps = 1;
			for(int i = 0; i < arrItemThongtin.Count; i ++){
				Destroy(arrItemThongtin[i] as UnityEngine.GameObject);
			}
			arrItemThongtin.Clear();
			for(int i = 0; i < arrItemKhuyenMai.Count; i ++){
				Destroy(arrItemKhuyenMai[i] as UnityEngine.GameObject);
			}
			arrItemKhuyenMai.Clear();
			for(int i = 0; i < arrItemThanhTich.Count; i ++){
				Destroy(arrItemThanhTich[i]);
			}
			arrItemThanhTich.Clear();
			for(int i = 0; i < arrItemThuong.Count; i ++){
				Destroy(arrItemThuong[i] as UnityEngine.GameObject);
			}
			arrItemThuong.Clear();
			ShareNetWork.iCallShop = 1;
			AutoFade.LoadLevel("Shop",0.5f,0.2f,Color.clear);
			return;
		}
		// Same teardown as the gold case, but the Shop opens with iCallShop 3.
		if(iscallmuagay){
			iscallmuagay = false;
			ListAudio.numsound.Add("3");
			ShareNetWork.iApps = 1;
			for(int i = 0; i < arrItemThongtin.Count; i ++){
				Destroy(arrItemThongtin[i] as UnityEngine.GameObject);
			}
			arrItemThongtin.Clear();
			for(int i = 0; i < arrItemKhuyenMai.Count; i ++){
				Destroy(arrItemKhuyenMai[i] as UnityEngine.GameObject);
			}
			arrItemKhuyenMai.Clear();
			for(int i = 0; i < arrItemThanhTich.Count; i ++){
				Destroy(arrItemThanhTich[i]);
			}
			arrItemThanhTich.Clear();
			for(int i = 0; i < arrItemThuong.Count; i ++){
				Destroy(arrItemThuong[i] as UnityEngine.GameObject);
			}
			arrItemThuong.Clear();
			ShareNetWork.iCallShop = 3;
			AutoFade.LoadLevel("Shop",0.5f,0.2f,Color.clear);
			return;
		}
		// After a message is deleted, the news list is rebuilt so the deleted id is filtered out.
		if(isdeletethongtin){
			isdeletethongtin = false;
			for(int i = 0; i < arrItemThongtin.Count; i ++){
				Destroy(arrItemThongtin[i] as UnityEngine.GameObject);
			}
			arrItemThongtin.Clear();
			CallTabThongtin();
			return;
		}
		
		// Sends message 68 with user id, reward id, money and jewels. The reward is removed
		// locally and the list redrawn without waiting for the reply.
		if(inhantthuong >= 0){
			Thuong item = ShareNetWork.player.vThuong[inhantthuong];
			Message message = new Message(68);
			myIO.writeInt(ShareNetWork.player.userid,message);
			myIO.writeInt(item.id,message);
			myIO.writeLong(item.money,message);
			myIO.writeLong(item.jewel,message);
			// The listener is registered before sending so the reply's callback reaches this
			// object.
			ShareNetWork.session.itsMessenger.setNhanThuongListener(this);
			ShareNetWork.session.sendMessageUDP(message,1);
			ShareNetWork.player.vThuong.RemoveAt(inhantthuong);
			CallTabThuong();
			inhantthuong = -1;
			return;
		}
		// The success and failure messages are shown through MessagePublic on the frame after the
		// callback.
		if(isdonenhanthuong){
			isdonenhanthuong = false;
			MessagePublic.tvmessage = VN.nhanthuongthanhcong;
			MessagePublic.iscallmessage = true;
			return;
		}
		if(isexceptionnhanthuong){
			isexceptionnhanthuong = false;
			MessagePublic.tvmessage = messexceptionnhanthuong;
			MessagePublic.iscallmessage = true;
			return;
		}
	}
	public void CallBack(){
		ListAudio.numsound.Add("3");
		// With the detail view open, back returns to the rebuilt news list instead of leaving the
		// screen.
		if(detailthongtin){
			detailthongtin = false;
			DetailThongTin.SetActive(false);
			ScrollviewThongtin.SetActive(true);
			for(int i = 0; i < arrItemThongtin.Count; i ++){
				Destroy(arrItemThongtin[i] as UnityEngine.GameObject);
			}
			arrItemThongtin.Clear();
			CallTabThongtin();
		} else if(ShareNetWork.icurrscene == 13){
			//call state profile scene
			AutoFade.LoadLevel("Info",0.5f,0.2f,Color.clear);
		}
		else {
			// Otherwise the Game scene loads with iGameOver set to 2.
			ShareNetWork.iGameOver = 2;
			AutoFade.LoadLevel("Game",0.5f,0.2f,Color.clear);
		}
	}
	/// <summary>
	/// The callbacks only store flags and text; Update acts on them.
	/// </summary>
	public virtual void donenhanthuong(){
		isdonenhanthuong = true;
	}
	public virtual void exceptionnhanthuong(string mess){
		messexceptionnhanthuong = mess;
		isexceptionnhanthuong = true;
	}
}
