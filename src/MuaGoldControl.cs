/*
 * Runs the gold purchase screen: each enable re-runs initvip, which works out the VIP multiplier
 * and any gold promotion and shows the matching price labels. Store purchases start through
 * Unibiller, and Update sends queued receipts from WinphoneBilling.vdamua to the server one at a
 * time as message 119; gift codes go out as message 117. Server replies come to donenapthe and
 * exceptionnapthe, which only store text and set flags. Update then shows the message, refreshes
 * labels and re-enables buttons. Start pushes the current scene onto ShareNetWork.iscene, and
 * CallBack pops it to choose where back leads.
 */
using UnityEngine;
using UnityPluginForWindowsPhone;

public class MuaGoldControl : MonoBehaviour, naptheListener,nhanfreegoldListener
{
	public GameObject FrameShop;
	public GameObject Frameloading;
	public GameObject FrameMainGold;
	public GameObject FrameDialogInfoVip;
	public GameObject sStar;
	public GameObject sVip;
	public GameObject tvvaluevip;
	public GameObject tvyournamvip;
	public GameObject tvyourvaluevip;
	public GameObject scurrvip;
	public GameObject pivotcurrentvip01;
	public GameObject pivotcurrentvip02;
	public GameObject pivotcurrentvip03;
	public GameObject pivotcurrentvip04;
	public GameObject pivotcurrentvip05;
	public GameObject sTotalMoneyPublic;
	public GameObject FrameMuaGold;
	public GameObject tvMoneyTotal;
	
	public GameObject ButtonBack;
	public GameObject ButtonSendGiftCode;
	public GameObject Button099;
	public GameObject Button999;
	public GameObject Button2999;
	public GameObject Button4999;
	public GameObject ButtonVip;
	
	
	public GameObject FrameGiftCodeDialog;
	/// <summary>
	/// Static flag, true from initvip until OnDisable, so it can be read without a reference to
	/// this instance.
	/// </summary>
	public static bool inmuagold=false;
	public GameObject tvsale;
	public GameObject sSaleimage;
	
	public GameObject sframedialogfreegold;
	
	public GameObject sSale099;
	public GameObject sSale999;
	public GameObject sSale2999;
	public GameObject sSale4999;
	
	public GameObject tvprice099;
	public GameObject tvprice999;
	public GameObject tvprice2999;
	public GameObject tvprice4999;
	
	public GameObject tvsaleprice099;
	public GameObject tvsaleprice999;
	public GameObject tvsaleprice2999;
	public GameObject tvsaleprice4999;
	
	public GameObject tvsale099;
	public GameObject tvsale999;
	public GameObject tvsale2999;
	public GameObject tvsale4999;
	
	
	public GoogleAnalyticsV3 sgoogleanalytics;
	
	/// <summary>
	/// Time.time of the last gift code send; initvip resets it to -1 so the five-second gap check
	/// passes on the first send.
	/// </summary>
	private float last_timesend;
	/// <summary>
	/// Set in initvip; Update waits three seconds after this before it sends queued receipts.
	/// </summary>
	private float last_timeenable;
	/// <summary>
	/// True while the gift code dialog is open; while it is set, CallGiftCode cannot open the
	/// dialog again and CallBack does nothing.
	/// </summary>
	private bool isshowdialog=false;
	
	private string messnapgold;
	/// <summary>
	/// Set by the listener callbacks and read, then cleared, by Update, so the UI changes for a
	/// reply happen in Update.
	/// </summary>
	private bool isnapthanhcong=false;
	private bool isnapthatbai=false;
	/// <summary>
	/// Update runs its restore block only while this is true and billing is ready, and clears it
	/// first so that block runs once.
	/// </summary>
	private bool isinitpayment=false;
	
	
	private bool isdonefreegold=false;
	private int idfreegold=0;
	private string messfreegold;
	
	/// <summary>
	/// Percent bonus of the active gold promotion, 0 when there is none; it is the last int of
	/// message 119.
	/// </summary>
	private int valuesale=0;
	private int hesovip;
	
	/// <summary>
	/// Unity runs OnEnable, and so initvip, before Start, so valuesale already holds the promotion
	/// percent when Start writes it.
	/// </summary>
	void Start ()
	{
		isdonefreegold=false;
		idfreegold=0;
		ShareNetWork.session.itsMessenger.setDoneFreeGoldListener(this);
		
		ShareNetWork.iscothemoidau=true;
		
		// Scene 8 is not pushed, so CallBack never returns to it from this stack.
		if(ShareNetWork.icurrscene!=8){
			ShareNetWork.iscene.Add(ShareNetWork.icurrscene);
		}
		
		// A non-empty stored receipt is a purchase the server has not yet confirmed; donenapthe
		// clears the key after a successful reply while sceneshop is 1.
		string gold_val = PlayerPrefs.GetString("skugoldvali",string.Empty);
		if (!gold_val.Equals (string.Empty)) {
			// Message 119 layout: user id, byte 0, nick, receipt string, sale percent; Update
			// builds the same layout.
			Message mess = new Message (119);
			myIO.writeInt (ShareNetWork.player.userid, mess);
			myIO.writeByte (0, mess);
			myIO.writeString (ShareNetWork.player.nick, mess);
			myIO.writeString (gold_val, mess);
			myIO.writeInt(valuesale,mess);
			
			// The listener is registered before the send so that the reply reaches this instance.
			ShareNetWork.session.itsMessenger.setNaptheListner (this);
			ShareNetWork.session.sendMessageUDP (mess, 1);
		}
	}
	
	void OnDisable(){
		ShareNetWork.icurrscene=7;
		inmuagold=false;
	}
	
	/// <summary>
	/// Re-running initvip on every enable keeps the multiplier and promotion labels in step with
	/// the player's current VIP value.
	/// </summary>
	void  OnEnable(){
		
		sgoogleanalytics.LogScreen("Buy GOLD Scene");
		
		initvip();
	}
	
	public void callopenfreegoldsdialog(){
		sframedialogfreegold.SetActive(true);
	}
	
	void initvip(){
		// hesovip is the gold multiplier times 10, so integer maths can express 1.5x as 15. The value
		// 10 means no bonus and leaves the sale labels hidden below.
		hesovip = 10;
		scurrvip.SetActive(true);
		sVip.SetActive(true);
		
		
		// Tiers 1 to 5 set a multiplier, sprite and marker position; tier 0 hides the VIP sprites;
		// any other tier leaves hesovip at 10 with the sprites visible.
		if (ShareNetWork.getVip(ShareNetWork.player.vip) == 0) {
			sVip.SetActive (false);
			scurrvip.SetActive(false);
		} else if (ShareNetWork.getVip(ShareNetWork.player.vip)==1){
			sStar.GetComponent<UISprite>().spriteName="vip_1bronze2";
			tvvaluevip.GetComponent<UILabel>().text="x 1.5";
			hesovip=15;
			scurrvip.transform.position=pivotcurrentvip01.transform.position;
		} else if (ShareNetWork.getVip(ShareNetWork.player.vip)==2){
			sStar.GetComponent<UISprite>().spriteName="vip_2Silver";
			tvvaluevip.GetComponent<UILabel>().text="x 1.8";
			hesovip=18;
			scurrvip.transform.position=pivotcurrentvip02.transform.position;
		} else if (ShareNetWork.getVip(ShareNetWork.player.vip)==3){
			sStar.GetComponent<UISprite>().spriteName="vip_3Gold";
			tvvaluevip.GetComponent<UILabel>().text="x 2.2";
			hesovip=22;
			scurrvip.transform.position=pivotcurrentvip03.transform.position;
		} else if (ShareNetWork.getVip(ShareNetWork.player.vip)==4){
			sStar.GetComponent<UISprite>().spriteName="vip_4Diamond";
			tvvaluevip.GetComponent<UILabel>().text="x 3.0";
			hesovip=30;
			scurrvip.transform.position=pivotcurrentvip04.transform.position;
		} else if (ShareNetWork.getVip(ShareNetWork.player.vip)==5){
			sStar.GetComponent<UISprite>().spriteName="vip_5Platinum";
			tvvaluevip.GetComponent<UILabel>().text="x 4.0";
			hesovip=40;
			scurrvip.transform.position=pivotcurrentvip05.transform.position;
		}
		tvyournamvip.GetComponent<UILabel>().text=ShareNetWork.getNameVip(ShareNetWork.getVip(ShareNetWork.player.vip));
		// Integer division, so a vip value of 125000 shows as 12 points.
		tvyourvaluevip.GetComponent<UILabel>().text="Your VIP Points: "+ ShareNetWork.player.vip / 10000;
		
		
		// From here on, every screen flag, sale label and price label is reset to its default
		// before the VIP and promotion checks turn any of them back on.
		FrameShop.SetActive(false);
		
		isinitpayment=false;
		last_timeenable=Time.time;
		inmuagold=true;
		isnapthanhcong=false;
		isnapthatbai=false;
		
		sSale099.SetActive(false);
		sSale999.SetActive(false);
		sSale2999.SetActive(false);
		sSale4999.SetActive(false);
		
		tvprice099.SetActive(true);
		tvprice999.SetActive(true);
		tvprice2999.SetActive(true);
		tvprice4999.SetActive(true);
		
		tvsaleprice099.SetActive(false);
		tvsaleprice999.SetActive(false);
		tvsaleprice2999.SetActive(false);
		tvsaleprice4999.SetActive(false);
		
		ShopPublic.sceneshop=1;
		
		ShareNetWork.iCallShop=0;
		
		ShareNetWork.isshowdialogpublic=false;
		
		valuesale=0;
		sSaleimage.SetActive(false);
		
		last_timesend=-1;
		isshowdialog=false;
		
		ListAudio.numsound.Add("0");
		
		// Multiplying before dividing keeps the result exact: at hesovip 15 the first pack shows
		// 25000*15/10 = 37500. At most 300000*40 = 12,000,000, which fits in an int.
		if(hesovip>10){
			sSale099.SetActive(true);
			sSale999.SetActive(true);
			sSale2999.SetActive(true);
			sSale4999.SetActive(true);
			
			tvprice099.SetActive(false);
			tvprice999.SetActive(false);
			tvprice2999.SetActive(false);
			tvprice4999.SetActive(false);
			
			tvsaleprice099.SetActive(true);
			tvsaleprice999.SetActive(true);
			tvsaleprice2999.SetActive(true);
			tvsaleprice4999.SetActive(true);
			
			tvsale099.GetComponent<UILabel>().text=""+25000*hesovip/10;
			tvsale999.GetComponent<UILabel>().text=""+80000*hesovip/10;
			tvsale2999.GetComponent<UILabel>().text=""+200000*hesovip/10;
			tvsale4999.GetComponent<UILabel>().text=""+300000*hesovip/10;
		}
		
		// Each promotion whose image is "gold" overwrites valuesale, so the last one in the list
		// wins. Per-pack bonus labels appear only when the first ';' field of its details is "1".
		for(int i=0;i<ShareNetWork.player.vKhuyenMai.Count;i++){
			if(ShareNetWork.player.vKhuyenMai[i].image.Equals("gold")){
				valuesale=ShareNetWork.player.vKhuyenMai[i].value;
				tvsale.GetComponent<UILabel>().text=valuesale+"%";
				sSaleimage.SetActive(true);
				
				if((ShareNetWork.player.vKhuyenMai[i].details.Split(';')[0]).Equals("1")){
					sSale099.SetActive(true);
					sSale999.SetActive(true);
					sSale2999.SetActive(true);
					sSale4999.SetActive(true);
					
					tvprice099.SetActive(false);
					tvprice999.SetActive(false);
					tvprice2999.SetActive(false);
					tvprice4999.SetActive(false);
					
					tvsaleprice099.SetActive(true);
					tvsaleprice999.SetActive(true);
					tvsaleprice2999.SetActive(true);
					tvsaleprice4999.SetActive(true);
					
					// The percent bonus applies on top of the VIP amount: with hesovip 15 and
					// valuesale 20, 37500 + 37500*20/100 = 45000.
					tvsale099.GetComponent<UILabel>().text=""+((25000*hesovip/10)+(25000*hesovip/10)*valuesale/100);
					tvsale999.GetComponent<UILabel>().text=""+((80000*hesovip/10)+(80000*hesovip/10)*valuesale/100);
					tvsale2999.GetComponent<UILabel>().text=""+((200000*hesovip/10)+(200000*hesovip/10)*valuesale/100);
					tvsale4999.GetComponent<UILabel>().text=""+((300000*hesovip/10)+(300000*hesovip/10)*valuesale/100);
				}
			}
		}
		
		
		sTotalMoneyPublic.SetActive(true);
		
	}
	
	/// <summary>
	/// After the restore block, each branch returns, so at most one of pending receipt, failure,
	/// success or Escape is handled per frame, in that order.
	/// </summary>
	void Update ()
	{
		if(WinphoneBilling.isreadybuy&&isinitpayment){
			isinitpayment=false;
			
			EnaButton();
			
			Unibiller.restoreTransactions();
			Frameloading.SetActive(false);
		}
		
		// Sends only the head of the queue, so at most one receipt goes out per frame. It is
		// removed right after the send is queued.
		if(Time.time-last_timeenable>3&&WinphoneBilling.vdamua.Count>0&&!ShareNetWork.disconnect&&ShareNetWork.isConnect){
			
			Message mess = new Message (119);
			myIO.writeInt (ShareNetWork.player.userid, mess);
			myIO.writeByte (0, mess);
			myIO.writeString (ShareNetWork.player.nick, mess);
			myIO.writeString (WinphoneBilling.vdamua[0], mess);
			myIO.writeInt(valuesale,mess);
			
			ShareNetWork.session.itsMessenger.setNaptheListner (this);
			ShareNetWork.session.sendMessageUDP (mess, 1);
			
			WinphoneBilling.vdamua.RemoveAt(0);	
			
			return;
		}
		
		
		if(isnapthatbai){
			isnapthatbai=false;
			MessagePublic.tvmessage=messnapgold;
			MessagePublic.iscallmessage=true;
			
			return;
		}	
		
		
		// initvip runs again because donenapthe has just changed player.vip, which can change the
		// multiplier and labels.
		if(isnapthanhcong){
			isnapthanhcong=false;
			isshowdialog=false;
			
			initvip();
			
			MessagePublic.tvmessage=messnapgold;
			MessagePublic.iscallmessage=true;
			
			
			tvMoneyTotal.GetComponent<UILabel>().text=""+ShareNetWork.player.moneys;
			
			tvmasogiftcodedefalut.GetComponent<UILabel>().text="";
			EnaButton();
			
			return;
		}	
		
		
		// Escape goes through the same path as the back button, including the open-dialog guard.
		if(Input.GetKeyDown (KeyCode.Escape)) {
			CallBack();
			return;
		}
		
	}
	
	public void CallInfoVip(){
		ListAudio.numsound.Add("3");
		
		FrameDialogInfoVip.SetActive(true);
		FrameMainGold.SetActive(false);
	}
	public void CallCloseInfoVip(){
		ListAudio.numsound.Add("3");
		
		FrameDialogInfoVip.SetActive(false);
		FrameMainGold.SetActive(true);
		
	}	
		
	/// <summary>
	/// If billing is not ready, the four purchase buttons show a retry message. Otherwise they
	/// clear earlier transactions and start a purchase of a fixed item index: 5 here, then 0, 6 and
	/// 7.
	/// </summary>
	public void CallBilling099(){
		ListAudio.numsound.Add("3");
		
		if (!WinphoneBilling.isreadybuy) {
			MessagePublic.tvmessage="Please, try again!";
			MessagePublic.iscallmessage=true;
		}else{
			Unibiller.clearTransactions();
			Unibiller.initiatePurchase(WinphoneBilling.items[5], string.Empty);
		}
	}
	
	public void CallBilling299(){
		ListAudio.numsound.Add("3");
		
		if (!WinphoneBilling.isreadybuy) {
			MessagePublic.tvmessage="Please, try again!";
			MessagePublic.iscallmessage=true;
		}else{
			Unibiller.clearTransactions();
			Unibiller.initiatePurchase(WinphoneBilling.items[0], string.Empty);
		}
	}
	
	public void CallBilling699(){
		ListAudio.numsound.Add("3");
		
		if (!WinphoneBilling.isreadybuy) {
			MessagePublic.tvmessage="Please, try again!";
			MessagePublic.iscallmessage=true;
		}else{
			Unibiller.clearTransactions();
			Unibiller.initiatePurchase(WinphoneBilling.items[6], string.Empty);
		}
	}
	
	public void CallBilling999(){
		ListAudio.numsound.Add("3");
		
		if (!WinphoneBilling.isreadybuy) {
			MessagePublic.tvmessage="Please, try again!";
			MessagePublic.iscallmessage=true;
		}else{
			Unibiller.clearTransactions();
			Unibiller.initiatePurchase(WinphoneBilling.items[7], string.Empty);
		}
	}
	
	
	
	/// <summary>
	/// Disabling the main buttons leaves the dialog as the only thing to interact with until
	/// CallCloseDialogGiftCode or a successful reply re-enables them.
	/// </summary>
	public void CallGiftCode(){
		ListAudio.numsound.Add("3");
		
		if(isshowdialog){
			return;
		}
		isshowdialog=true;
		DisButton();
		
		FrameGiftCodeDialog.SetActive(true);
	}
	
	
	
	public void CallSendGiftCode(){
		ListAudio.numsound.Add("3");
		
		// These two fixed codes go to CheatGame through its flag and are not sent to the server.
		if(sMaSoGiftCode.GetComponent<UIInput>().value.ToString().Equals("@@@1")
		 ||sMaSoGiftCode.GetComponent<UIInput>().value.ToString().Equals("@@@0")){
			CheatGame.smesscheatcode=sMaSoGiftCode.GetComponent<UIInput>().value.ToString();
			CheatGame.ischeatcode=true;
			
		}else if(sMaSoGiftCode.GetComponent<UIInput>().value.ToString().Equals(string.Empty)){
			MessagePublic.tvmessage=VN.masokhongderong;
			MessagePublic.iscallmessage=true;
		}else{
			// Example: a send at 10.0 rejects a retry at 13.0 (gap 3) and allows one at 15.5.
			if(last_timesend>0&&Time.time-last_timesend<5){
				MessagePublic.tvmessage=VN.guimacachnhau1phut;
				MessagePublic.iscallmessage=true;
				return;
			}
			
			last_timesend=Time.time;
			// Message 117 layout: user id, byte 0, nick, code; the reply comes back through
			// donenapthe or exceptionnapthe.
			Message mess = new Message (117);
			myIO.writeInt (ShareNetWork.player.userid, mess);
			myIO.writeByte (0, mess);
			myIO.writeString (ShareNetWork.player.nick, mess);
			myIO.writeString (sMaSoGiftCode.GetComponent<UIInput>().value.ToString(), mess);
			
			ShareNetWork.session.itsMessenger.setNaptheListner (this);
			ShareNetWork.session.sendMessageUDP (mess, 1);
		}
	}
	
	/// <summary>
	/// Undoes CallGiftCode: clears the dialog flag, re-enables the buttons and hides the dialog.
	/// </summary>
	public void CallCloseDialogGiftCode(){
		ListAudio.numsound.Add("3");
		
		isshowdialog=false;
		EnaButton();
		
		tvmasogiftcodedefalut.GetComponent<UILabel>().text="";
		FrameGiftCodeDialog.SetActive(false);
	}
	
	
	public void CallBack(){
		ListAudio.numsound.Add("3");
		
		if(isshowdialog){
			return;
		}
		
		// The entry is popped before the branch, so even the fallback that only switches frames
		// uses it up. Scenes 5, 16, 15 and 21 each load Game with a different iGameOver value; 18
		// loads Tournament and 11 loads Inbox.
		if(ShareNetWork.iscene.Count>0){
			int lastScene=ShareNetWork.iscene[ShareNetWork.iscene.Count-1];
			ShareNetWork.iscene.RemoveAt(ShareNetWork.iscene.Count-1);
			if(lastScene==5){
				ShareNetWork.iGameOver=2;
				AutoFade.LoadLevel("Game", 0.5f, .2f, Color.clear);
				
			}else if(lastScene==16){
				ShareNetWork.iGameOver=4;
				AutoFade.LoadLevel("Game", 0.5f, .2f, Color.clear);
				
			}else if(lastScene==15){
				ShareNetWork.iGameOver=3;
				AutoFade.LoadLevel("Game", 0.5f, .2f, Color.clear);
				
			}else if(lastScene==18){
				AutoFade.LoadLevel("Tournament", 0.5f, .2f, Color.clear);
				
			}else if(lastScene==21){
				ShareNetWork.iGameOver=13;
				AutoFade.LoadLevel("Game", 0.5f, .2f, Color.clear);
			}else if(lastScene==11){
				MenuControl.numinbox=2;
				AutoFade.LoadLevel("Inbox", 0.5f, .2f, Color.clear);
			}else{
				FrameMuaGold.SetActive(false);
				FrameShop.SetActive(true);
			}
			
		}else{
			FrameMuaGold.SetActive(false);
			FrameShop.SetActive(true);
		}
	}
	
	
	/// <summary>
	/// Turns back on the colliders of the seven buttons that DisButton turns off.
	/// </summary>
	private void EnaButton(){
		ButtonBack.GetComponent<BoxCollider>().enabled=true;
		Button099.GetComponent<BoxCollider>().enabled=true;
		Button999.GetComponent<BoxCollider>().enabled=true;
		Button2999.GetComponent<BoxCollider>().enabled=true;
		Button4999.GetComponent<BoxCollider>().enabled=true;
		ButtonVip.GetComponent<BoxCollider>().enabled=true;
		ButtonSendGiftCode.GetComponent<BoxCollider>().enabled=true;
	}
	
	private void DisButton(){
		ButtonBack.GetComponent<BoxCollider>().enabled=false;
		Button099.GetComponent<BoxCollider>().enabled=false;
		Button999.GetComponent<BoxCollider>().enabled=false;
		Button2999.GetComponent<BoxCollider>().enabled=false;
		Button4999.GetComponent<BoxCollider>().enabled=false;
		ButtonVip.GetComponent<BoxCollider>().enabled=false;
		ButtonSendGiftCode.GetComponent<BoxCollider>().enabled=false;
	}
	
	#region naptheListener implementation
	/// <summary>
	/// Only style 0 changes state: it clears the stored receipt key for the current shop (1 gold, 2
	/// jewel), adds money, replaces vip and flags success for Update. Other styles are ignored.
	/// </summary>
	public virtual void donenapthe (byte style, long money, long vip, string mess)
	{
		if(style==0){
			
			if(ShopPublic.sceneshop==1){
				PlayerPrefs.SetString("skugoldvali", string.Empty);
			}else if(ShopPublic.sceneshop==2){
				PlayerPrefs.SetString("skujewelvali", string.Empty);
			}
			messnapgold=mess;
			ShareNetWork.player.moneys+=money;
			ShareNetWork.player.vip=vip;
			
			isnapthanhcong=true;
		}
	}

	/// <summary>
	/// Stores the failure text for Update to show through MessagePublic on a later frame.
	/// </summary>
	public virtual void exceptionnapthe (string mess)
	{
		messnapgold=mess;
		isnapthatbai=true;
	}
	#endregion

	#region nhanfreegoldListener implementation
	/// <summary>
	/// Stores the reply id and text and raises isdonefreegold.
	/// </summary>
	public virtual void donefreegold (int id, string mess)
	{
		isdonefreegold=true;
		idfreegold=id;
		messfreegold=mess;
		
	}
	#endregion
	
	/// <summary>
	/// CallSendGiftCode reads the code from this input's value.
	/// </summary>
	public GameObject sMaSoGiftCode;
	/// <summary>
	/// This label is cleared after a successful reply and whenever the gift code dialog closes.
	/// </summary>
	public GameObject tvmasogiftcodedefalut;
}
