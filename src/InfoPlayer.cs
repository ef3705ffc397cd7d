/*
 * Fills the player profile screen from the shared player data held in ShareNetWork and handles its
 * navigation buttons. Start pushes the current scene onto ShareNetWork.iscene and sets the
 * tournament badges and VIP star. OnEnable redraws everything else each time the screen is shown:
 * avatar, XP bar, money, records, equipped cue, recent friends and recent achievements. Friends
 * come from a web request the first time; later visits reuse the cached
 * ShareNetWork.player.vFriends list. CallBack pops the scene stack that Start pushed to and goes
 * back to the Game scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityPluginForWindowsPhone;
using System.IO;
using System;
using LitJson;

public class InfoPlayer : MonoBehaviour
{
	public GameObject wintour;
	public GameObject pivottvmoney;
	public GameObject tvMoney;
	public GameObject Chip;
	public GameObject tvuserid;
	public GameObject tvName;
	public GameObject tvLevel;
	
	public GameObject sBlue;
	public GameObject sXp;
	
	public GameObject tienthanglonnhat;
	public GameObject chipthanglonnhat;
	
	public GameObject tongtienlonnhat;
	public GameObject chiptongtienlonnhat;
	
	public GameObject sotienkiemdc;
	public GameObject chipsotienkiemdc;
	
	public GameObject chienthang;
	public GameObject tile;
	public GameObject thanglientiep;
	public GameObject bongvaolo;
	
	public GameObject sStar;
	
	public GameObject sAvatar;
	public Sprite spritedefault;
	
	public GameObject sCue;
	
	public GameObject tvtrinhdo;
	
	public GameObject[] arrObjectFriend;
	
	public GameObject[] arrObjectAchi;
	
	public GameObject[] arrtvNumAchi;
	
	public GameObject shuyhieuvietnam;
	public GameObject shuyhieuchina;
	public GameObject shuyhieuindia;
	public GameObject shuyhieugerman;
	public GameObject shuyhieuamerica;
	
	public GameObject tvnumhuyhieuvietnam;
	public GameObject tvnumhuyhieuchina;
	public GameObject tvnumhuyhieuindia;
	public GameObject tvnumhuyhieugerman;
	public GameObject tvnumhuyhieuamerica;
	
	/// <summary>
	/// Index of the next free achievement slot in arrObjectAchi and arrtvNumAchi; OnEnable sets it
	/// to 0 before filling the slots again.
	/// </summary>
	private int iachi = 0;
	
	public GoogleAnalyticsV3 sgoogleanalytics;
	
	// Use this for initialization
	void Start ()
	{
		// CallBack later pops this entry to decide how to go back.
		ShareNetWork.iscene.Add (ShareNetWork.icurrscene);
		ShareNetWork.iscalldrawiconpublicinvite = true;
		
		
		// Computes the badge count for each of the five tournaments into player.sohuyhieutour
		// before the checks below read it.
		for (int i = 0; i < 5; i++) {
			ShareNetWork.getsohuyhieu (ShareNetWork.player, i);
		}
		
		// A tournament's badge sprite and count label change only when its count is above zero; at
		// zero they keep their scene defaults.
		if (ShareNetWork.player.sohuyhieutour [0] > 0) {
			shuyhieuvietnam.GetComponent<UISprite> ().spriteName = "thanhtich_vietnam";
			tvnumhuyhieuvietnam.GetComponent<UILabel> ().text = "" + ShareNetWork.player.sohuyhieutour [0];
		}
		
		if (ShareNetWork.player.sohuyhieutour [1] > 0) {
			shuyhieuchina.GetComponent<UISprite> ().spriteName = "thanhtich_china";
			tvnumhuyhieuchina.GetComponent<UILabel> ().text = "" + ShareNetWork.player.sohuyhieutour [1];
		}
		
		if (ShareNetWork.player.sohuyhieutour [2] > 0) {
			shuyhieuindia.GetComponent<UISprite> ().spriteName = "thanhtich_india";
			tvnumhuyhieuindia.GetComponent<UILabel> ().text = "" + ShareNetWork.player.sohuyhieutour [2];
		}
		
		if (ShareNetWork.player.sohuyhieutour [3] > 0) {
			shuyhieugerman.GetComponent<UISprite> ().spriteName = "thanhtich_german";
			tvnumhuyhieugerman.GetComponent<UILabel> ().text = "" + ShareNetWork.player.sohuyhieutour [3];
		}
		
		if (ShareNetWork.player.sohuyhieutour [4] > 0) {
			shuyhieuamerica.GetComponent<UISprite> ().spriteName = "thanhtich_america";
			tvnumhuyhieuamerica.GetComponent<UILabel> ().text = "" + ShareNetWork.player.sohuyhieutour [4];
		}
		
		// Maps the VIP tier from getVip, 0 to 5, to a star sprite; any other value leaves the
		// sprite unchanged.
		if (ShareNetWork.getVip (ShareNetWork.player.vip) == 0) {
			sStar.GetComponent<UISprite> ().spriteName = "star";
		} else if (ShareNetWork.getVip (ShareNetWork.player.vip) == 1) {
			sStar.GetComponent<UISprite> ().spriteName = "star_1bronze";
		} else if (ShareNetWork.getVip (ShareNetWork.player.vip) == 2) {
			sStar.GetComponent<UISprite> ().spriteName = "star_2silver";
		} else if (ShareNetWork.getVip (ShareNetWork.player.vip) == 3) {
			sStar.GetComponent<UISprite> ().spriteName = "star_3Gold";
		} else if (ShareNetWork.getVip (ShareNetWork.player.vip) == 4) {
			sStar.GetComponent<UISprite> ().spriteName = "star_4Diamond";
		} else if (ShareNetWork.getVip (ShareNetWork.player.vip) == 5) {
			sStar.GetComponent<UISprite> ().spriteName = "star_5Platinum";
		}
	}
	
	void OnDisable ()
	{
		// When the profile closes while the current scene id is 5, 10 or 11, the id is set to 13;
		// other ids stay as they are.
		if (ShareNetWork.icurrscene == 5 || ShareNetWork.icurrscene == 10 || ShareNetWork.icurrscene == 11) {
			ShareNetWork.icurrscene = 13;
		}
	}
	
	void OnEnable()
	{
		sgoogleanalytics.LogScreen("FROFILE Scene");

		// Each enable rebuilds the achievement row from slot 0, so every slot and count label is
		// hidden first.
		iachi = 0;
		
		ListAudio.numsound.Add ("100");
		
		ShareNetWork.isshowdialogpublic = false;
		
		ShareNetWork.iApps = 14;
		
		for (int i = 0; i < arrObjectAchi.Length; i++) {
			arrObjectAchi [i].SetActive (false);
			arrtvNumAchi [i].SetActive (false);
		}
		
		// Avatar choice: an ilogin of 0 with a cached ShareNative.textFb2 reuses it, an ilogin of
		// 0 without one downloads by nick, and any other ilogin shows spritedefault.
		if (ShareNative.textFb2 != null && ShareNetWork.player.ilogin == 0) {
			GetTexture ();
		} else if (ShareNetWork.player.ilogin == 0) {
			StartCoroutine (LoadAvatar (ShareNetWork.player.nick));
		} else {
			sAvatar.GetComponent<UI2DSprite> ().sprite2D = spritedefault;
		}
		
		// Fraction of the way through the current level. For example, xp 150, MaxOldXp 100 and
		// MaxXp 300 give 50 / 200 = 0.25, and the blue bar is scaled to a quarter on x.
		float scale = (float)(ShareNetWork.player.record.getXp() - ShareNetWork.player.MaxOldXp) / (float)(ShareNetWork.player.MaxXp - ShareNetWork.player.MaxOldXp);
		sBlue.transform.localScale = new Vector3 (scale, sBlue.transform.localScale.y, sBlue.transform.localScale.z);
		sXp.GetComponent<TextMesh> ().text = "" + ShareNetWork.player.record.getXp() + "/" + ShareNetWork.player.MaxXp;
		
		tienthanglonnhat.GetComponent<TextMesh> ().text = "" + ShareNetWork.player.record.getBestmoney();
		// Places the chip icon 0.2 units to the right of the number's rendered width, so it
		// follows the text whatever the length; the same pattern repeats for each money figure.
		chipthanglonnhat.transform.position = new Vector3 (tienthanglonnhat.transform.position.x + tienthanglonnhat.GetComponent<Renderer> ().bounds.size.x + 0.2f, chipthanglonnhat.transform.position.y, chipthanglonnhat.transform.position.z);
		
		tongtienlonnhat.GetComponent<TextMesh> ().text = "" + ShareNetWork.player.moneymax;
		chiptongtienlonnhat.transform.position = new Vector3 (tongtienlonnhat.transform.position.x + tongtienlonnhat.GetComponent<Renderer> ().bounds.size.x + 0.2f, chiptongtienlonnhat.transform.position.y, chiptongtienlonnhat.transform.position.z);
		
		sotienkiemdc.GetComponent<TextMesh> ().text = "" + ShareNetWork.player.moneyearn;
		chipsotienkiemdc.transform.position = new Vector3 (sotienkiemdc.transform.position.x + sotienkiemdc.GetComponent<Renderer> ().bounds.size.x + 0.2f, chipsotienkiemdc.transform.position.y, chipsotienkiemdc.transform.position.z);
		
		chienthang.GetComponent<UILabel> ().text = "" + ShareNetWork.player.record.getWin() + "/" + ShareNetWork.player.record.getTotal();
		
		wintour.GetComponent<UILabel> ().text = "" + ShareNetWork.player.record.getWintour() + "/" + ShareNetWork.player.record.getTotaltour();
		
		// Win rate as an integer percentage, with 0 when no games were played. For example, 7 wins
		// of 9 gives 700 / 9 = 77%.
		tile.GetComponent<UILabel> ().text = "" + ((ShareNetWork.player.record.getTotal () == 0) ? 0 : ShareNetWork.player.record.getWin () * 100 / ShareNetWork.player.record.getTotal ()) + "%";
		thanglientiep.GetComponent<UILabel> ().text = "" + ShareNetWork.player.record.getWinconsec();
		bongvaolo.GetComponent<UILabel> ().text = "" + ShareNetWork.player.record.getTotalball();
		
		tvMoney.GetComponent<TextMesh> ().text = "" + ShareNetWork.player.moneys;
		Chip.transform.position = new Vector3 (tvMoney.transform.position.x + tvMoney.GetComponent<Renderer> ().bounds.size.x + 0.2f, Chip.transform.position.y, Chip.transform.position.z);
		tvName.GetComponent<UILabel> ().text = "" + ShareNetWork.player.name;
		tvuserid.GetComponent<UILabel> ().text = "UserID: " + ShareNetWork.player.userid;
		tvLevel.GetComponent<UILabel> ().text = "" + ShareNetWork.player.getLevel ();
		
		// shopstick holds ':'-separated "id&flag" entries. For each known stick whose id matches
		// an entry with flag 1, sCue shows that stick's image; with "3&0:7&1" it shows stick 7.
		// Entries that fail to parse are skipped by the empty catch.
		for (int i = 0; i < ShareNetWork.arrStick.Count; i++) {
			for (int j = 0; j < ShareNetWork.player.shopstick.Split (':').Length; j++) {
				try {
					if (Convert.ToInt16 (ShareNetWork.player.shopstick.Split (':') [j].Split ('&') [0]) == ShareNetWork.arrStick [i].id) {
						if (Convert.ToInt16 (ShareNetWork.player.shopstick.Split (':') [j].Split ('&') [1]) == 1) {
							sCue.GetComponent<UISprite> ().spriteName = ShareNetWork.arrStick [i].image;
						}
					}
				} catch (Exception ex) {
					
				}
			}
		}
		
		tvtrinhdo.GetComponent<UILabel> ().text = ShareNetWork.getAchievement (ShareNetWork.player.record.getAchievement());
		
		// Requests the list when there is none or it was never loaded; otherwise it draws the
		// cached list without a request.
		if (ShareNetWork.player.vFriends == null || !ShareNetWork.isloadfriend) {
			StartCoroutine (readfrienddatahtml ("http://203.0.113.10:8080/WSMobile/webresources/generic/GetListFriendsOldVer"));
		} else {
			calldrawfriends ();
		}
		
		int batdau = 0;
		
		// Only the last five achievement codes are shown. For example, 8 codes start the loop at
		// index 3.
		if (ShareNetWork.player.thanhtich.Split (':').Length > 5) {
			batdau = ShareNetWork.player.thanhtich.Split (':').Length - 5;
		}
		
		for (int i = batdau; i < ShareNetWork.player.thanhtich.Split (':').Length; i++) {
			for (int k = 0; k < ShareNetWork.arrthanhtich.Count; k++) {
				
				// A code matches an entry when it equals the entry's id followed by its number as
				// text; id 12 with number 3 matches "123". Each match fills the next slot.
				if (("" + ShareNetWork.arrthanhtich [k].id + "" + ShareNetWork.arrthanhtich [k].number).Equals (ShareNetWork.player.thanhtich.Split (':') [i])) {
					arrObjectAchi [iachi].SetActive (true);
					arrObjectAchi [iachi].GetComponent<UISprite> ().spriteName = ShareNetWork.arrthanhtich [k].icon;
					
					// The count label appears only for entries whose number is above zero.
					if (ShareNetWork.arrthanhtich [k].number > 0) {
						arrtvNumAchi [iachi].SetActive (true);
						arrtvNumAchi [iachi].GetComponent<UILabel> ().text = "" + ShareNetWork.arrthanhtich [k].number;
					}
					iachi++;
				}
				
			}
		}
	}
	
	IEnumerator readfrienddatahtml (string url) {
		// The list is replaced before the request, so on a failed request it stays empty and
		// isloadfriend keeps its value, and the next enable requests again.
		ShareNetWork.player.vFriends = new List<friends> ();
		
		WWWForm post = new WWWForm ();
		
		post.AddField ("nick", ShareNetWork.player.nick);
		
		WWW www = new WWW (url, post);
		
		yield return www;
		
		if (www.error == null) {

			// The response is expected to be a JSON array with userId, nick, name, xp,
			// achievement, iLogin and vip on each element; a missing or non-numeric field throws
			// and stops the coroutine.
			JsonData jsonMaps = JsonMapper.ToObject (www.text);

			for (int i = 0; i < jsonMaps.Count; i++) {

				int userid = int.Parse (jsonMaps [i] ["userId"].ToString ());
				
				// A JSON null, or the text "null", gives the guest label plus the user id.
				string nameuser = (jsonMaps [i] ["name"] != null)?jsonMaps [i] ["name"].ToString ():VN.khach + " " + userid;

				if (nameuser.Equals ("null")) {
					nameuser = VN.khach + " " + userid;
				}
				
				ShareNetWork.player.vFriends.Add (new friends (userid, 
				                                               jsonMaps [i] ["nick"].ToString (), 
				                                               nameuser,
				                                               System.Convert.ToInt64 (jsonMaps [i] ["xp"].ToString ()), 
				                                               System.Convert.ToInt64 (jsonMaps [i] ["achievement"].ToString ()),
				                                               int.Parse (jsonMaps [i] ["iLogin"].ToString ()),
				                                               System.Convert.ToInt64 (jsonMaps [i] ["vip"].ToString ())));
			}
			
			// Set even for an empty result, so an empty list is not requested again; drawing only
			// happens when at least one friend came back.
			ShareNetWork.isloadfriend = true;
			
			if (ShareNetWork.player.vFriends.Count > 0) {
				calldrawfriends ();
			}
		}
	}
	
	void calldrawfriends() {
		
		int batdau = 0;
		
		// Shows the last five friends in slots 0 to 4. For example, with 7 friends, list indices 2
		// to 6 fill the slots in order.
		if (ShareNetWork.player.vFriends.Count > 5) {
			batdau = ShareNetWork.player.vFriends.Count - 5;
		}
		
		int t = 0;
		
		for (int i=batdau; i< ShareNetWork.player.vFriends.Count; i++) {
			
			arrObjectFriend [t].SetActive (true);
			
			t++;
			
			// Only friends with ilogin 1 get a downloaded avatar; the others keep the slot's
			// existing sprite.
			if (ShareNetWork.player.vFriends [i].ilogin == 1) {
				StartCoroutine (LoadAvatarFriend (ShareNetWork.player.vFriends [i].nick, arrObjectFriend [t - 1]));
			}
		}
	}

	// Update is called once per frame
	void Update ()
	{
		// If Android platform press escape to call back
		if (Input.GetKeyDown (KeyCode.Escape)) {
			CallBack ();
			return;
		}
	}
	
	void GetTexture ()
	{
		UI2DSprite sprite = sAvatar.GetComponent<UI2DSprite> ();
		// Builds a sprite from the texture using the current sprite's rect and a centred pivot.
		// Sprite.Create needs that rect to lie inside the texture.
		sprite.sprite2D = Sprite.Create (ShareNative.textFb2, sprite.sprite2D.rect, new Vector2 (0.5f, 0.5f));
	}
	
	IEnumerator LoadAvatar (string uid)
	{
		WWW www = new WWW ("https://graph.facebook.com/" + uid + "/picture?height=145&type=normal&width=145");
		yield return www;
		// The 145 by 145 texture is created and wrapped in the sprite first. The downloaded image
		// is then loaded into that same texture object, so the sprite shows it, and the texture
		// stays cached in ShareNative.textFb2 for later visits.
		ShareNative.textFb2 = new Texture2D (145, 145, TextureFormat.DXT1, false);
		GetTexture ();
		www.LoadImageIntoTexture (ShareNative.textFb2);
	}
	
	IEnumerator LoadAvatarFriend (string uid, GameObject savatar)
	{
		WWW www = new WWW ("https://graph.facebook.com/" + uid + "/picture?height=145&type=normal&width=145");
		yield return www;
		// Same order as LoadAvatar, but the texture is local, so friend avatars are downloaded
		// again on every draw.
		Texture2D textFbFriend = new Texture2D (145, 145, TextureFormat.DXT1, false);
		UI2DSprite spriteRenderer = savatar.GetComponent<UI2DSprite> ();
		spriteRenderer.sprite2D = Sprite.Create (textFbFriend, spriteRenderer.sprite2D.rect, new Vector2 (0.5f, 0.5f));
		www.LoadImageIntoTexture (textFbFriend);
	}
	
	public void CallBack ()
	{
		ListAudio.numsound.Add ("3");
		
		// Pops the scene pushed in Start and sets iGameOver for the Game scene: 3 for scene 15, 4
		// for scene 16, and 2 otherwise.
		if (ShareNetWork.iscene.Count > 0) {
			
			int lastScene = ShareNetWork.iscene [ShareNetWork.iscene.Count - 1];
			
			ShareNetWork.iscene.RemoveAt (ShareNetWork.iscene.Count - 1);
			
			Debug.Log ("scene = " + lastScene);
			
			if (lastScene == 15) {
				ShareNetWork.iGameOver = 3;
			} else if (lastScene == 16) {
				ShareNetWork.iGameOver = 4;
			} else {
				ShareNetWork.iGameOver = 2;
			}
			
			AutoFade.LoadLevel ("Game", 0.5f, 0.2f, Color.clear);
		} else {
			
			// With an empty stack, the same mapping is applied to the current scene id.
			if (ShareNetWork.icurrscene == 15) {
				ShareNetWork.iGameOver = 3;
			} else if (ShareNetWork.icurrscene == 16) {
				ShareNetWork.iGameOver = 4;
			} else {
				ShareNetWork.iGameOver = 2;
			}

			AutoFade.LoadLevel ("Game", 0.5f, 0.2f, Color.clear);
		}
	}
	
	public void CallFullAchievement ()
	{
		ListAudio.numsound.Add ("3");
		
		// Tells the Inbox scene which view to open before it loads.
		MenuControl.numinbox = 3;
		AutoFade.LoadLevel ("Inbox", 0.5f, 0.2f, Color.clear);
	}
	
	public void CallFullFriends() {
		ListAudio.numsound.Add ("3");
		
		AutoFade.LoadLevel ("BanBe", 0.5f, 0.2f, Color.clear);
	}
}
