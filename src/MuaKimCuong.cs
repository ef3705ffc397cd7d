/*
 * Runs the jewel purchase panel. Each time it is enabled, it works out the VIP bonus multiplier
 * and any "gold" promotion and shows the gem amounts that result. Its buttons start store
 * purchases or send a gift code. Purchase receipts go to the server as message 119 together with
 * the current promotion percent: a stored pending receipt is sent from Start, and queued receipts
 * in WinphoneBilling.vdamua are sent from Update. The server's replies arrive through the
 * naptheListener callbacks, which only store the message and set a flag; Update then shows the
 * message and, on success, refreshes the jewel total and the VIP display.
 */
using UnityEngine;
using UnityPluginForWindowsPhone;
using System;
public class MuaKimCuong : MonoBehaviour, naptheListener {
    public GameObject FrameShop, Frameloading;
    public GameObject FrameMainGold, FrameDialogInfoVip;
    /// <summary>
    /// True from initvip until OnDisable; ShopControl reads it so it does not reopen the jewel
    /// frame while this panel is already up.
    /// </summary>
    public static bool inmuagold = false;
    public GameObject sStar, sVip, tvvaluevip, tvyournamvip, tvyourvaluevip;
    public GameObject scurrvip, pivotcurrentvip01, pivotcurrentvip02, pivotcurrentvip03, pivotcurrentvip04, pivotcurrentvip05;
    public GameObject sTotalMoneyPublic;
    public GameObject FrameKimCuong, tvMoneyTotal;
    public GameObject ButtonBack, ButtonSendGiftCode, Button099, Button999, Button2999, Button4999, ButtonVip;
    public GameObject FrameGiftCodeDialog, tvsale;
    public GameObject sSaleimage;
    public GameObject sSale099, sSale999, sSale2999, sSale4999, tvprice099, tvprice999, tvprice2999, tvprice4999, tvsaleprice099, tvsaleprice999, tvsaleprice2999, tvsaleprice4999, tvsale099, tvsale999, tvsale2999, tvsale4999;
    public GoogleAnalyticsV3 sgoogleanalytics;
    /// <summary>
    /// Time of the last initvip call; Update waits 3 seconds past it before it sends any queued
    /// receipt.
    /// </summary>
    private float last_timeenable;
    void Start() {
        ShareNetWork.iscothemoidau = true;
        // Every current scene except 7 is pushed onto the iscene history, and CallBack pops that
        // entry to decide where to return.
        if (ShareNetWork.icurrscene != 7) {
            ShareNetWork.iscene.Add(ShareNetWork.icurrscene);
        }
        // A non-empty value under this key is a receipt that donenapthe has not yet cleared, so it
        // is sent again on every Start until a success reply clears it.
        String vali = PlayerPrefs.GetString("skujewelvali", string.Empty);
        if (!vali.Equals(string.Empty)) {
            Message m = new Message(119);
            myIO.writeInt(ShareNetWork.player.userid, m);
            myIO.writeByte(1, m);// 1: iap in app
            myIO.writeString(ShareNetWork.player.nick, m);
            myIO.writeString(vali, m);
            // Unity runs OnEnable before Start, so valuesale here already holds the promotion
            // percent that initvip set.
            myIO.writeInt(valuesale, m);
            // The listener is registered before sending so that the reply reaches donenapthe or
            // exceptionnapthe on this instance.
            ShareNetWork.session.itsMessenger.setNaptheListner(this);
            ShareNetWork.session.sendMessageUDP(m, 1);
        }
    }
    void OnDisable() {
        ShareNetWork.icurrscene = 8;
        inmuagold = false;
    }
    void OnEnable() {
        sgoogleanalytics.LogScreen("Buy Jewel Scene");
        initvip();
    }
    void Update() {
        // isinitpayment is only ever set to false in the shown code, so this branch never runs.
        if (WinphoneBilling.isreadybuy && isinitpayment) {
            isinitpayment = false;
            EnaButton();
            Unibiller.restoreTransactions();
            Frameloading.SetActive(false);
        }

        // Sends at most one queued receipt per frame and removes it after handing it to the
        // session, and only once the panel has been enabled for over 3 seconds and the network is
        // up. This test heads an else-if chain, so the result flags and Escape are handled only on
        // frames where nothing is sent.
        if (Time.time - last_timeenable > 3 && WinphoneBilling.vdamua.Count > 0 && !ShareNetWork.disconnect && ShareNetWork.isConnect) {
            Message m = new Message(119);
            myIO.writeInt(ShareNetWork.player.userid, m);
            myIO.writeByte(1, m);// 1: iap in app
            myIO.writeString(ShareNetWork.player.nick, m);
            myIO.writeString(WinphoneBilling.vdamua[0], m);
            myIO.writeInt(valuesale, m);
            ShareNetWork.session.itsMessenger.setNaptheListner(this);
            ShareNetWork.session.sendMessageUDP(m, 1);
            WinphoneBilling.vdamua.RemoveAt(0);
        }
        else if (isnapthatbai) {
            isnapthatbai = false;
            MessagePublic.tvmessage = messnapgold;
            MessagePublic.iscallmessage = true;
        }
        else if (isnapthanhcong) {
            isnapthanhcong = false;
            isshowdialog = false;
            initvip();
            MessagePublic.tvmessage = messnapgold;
            MessagePublic.iscallmessage = true;
            tvMoneyTotal.GetComponent<UILabel>().text = string.Empty + ShareNetWork.player.jewel;
            tvmasogiftcodedefalut.GetComponent<UILabel>().text = string.Empty;
            EnaButton();
        }
        else if (Input.GetKeyDown(KeyCode.Escape)) {
            CallBack();
        }
    }
    /// <summary>
    /// Resets the panel for the player's VIP tier and any active promotion. hesovip is the bonus
    /// multiplier times ten: 10 means no bonus, and 12 to 20 match x1.2 to x2.0.
    /// </summary>
    void initvip() {
        hesovip = 10;
        sVip.SetActive(true);
        scurrvip.SetActive(true);
        // A tier outside 0 to 5 keeps hesovip at 10 and leaves the VIP sprites and label as they were.
        if (ShareNetWork.getVip(ShareNetWork.player.vip) == 0) {
            sVip.SetActive(false);
            scurrvip.SetActive(false);
        } else if (ShareNetWork.getVip(ShareNetWork.player.vip) == 1) {
            sStar.GetComponent<UISprite>().spriteName = "vip_1bronze2";
            tvvaluevip.GetComponent<UILabel>().text = "x 1.2";
            hesovip = 12;
            scurrvip.transform.position = pivotcurrentvip01.transform.position;
        } else if (ShareNetWork.getVip(ShareNetWork.player.vip) == 2) {
            sStar.GetComponent<UISprite>().spriteName = "vip_2Silver";
            tvvaluevip.GetComponent<UILabel>().text = "x 1.4";
            hesovip = 14;
            scurrvip.transform.position = pivotcurrentvip02.transform.position;
        } else if (ShareNetWork.getVip(ShareNetWork.player.vip) == 3) {
            sStar.GetComponent<UISprite>().spriteName = "vip_3Gold";
            tvvaluevip.GetComponent<UILabel>().text = "x 1.6";
            hesovip = 16;
            scurrvip.transform.position = pivotcurrentvip03.transform.position;
        } else if (ShareNetWork.getVip(ShareNetWork.player.vip) == 4) {
            sStar.GetComponent<UISprite>().spriteName = "vip_4Diamond";
            tvvaluevip.GetComponent<UILabel>().text = "x 1.8";
            hesovip = 18;
            scurrvip.transform.position = pivotcurrentvip04.transform.position;
        } else if (ShareNetWork.getVip(ShareNetWork.player.vip) == 5) {
            sStar.GetComponent<UISprite>().spriteName = "vip_5Platinum";
            tvvaluevip.GetComponent<UILabel>().text = "x 2.0";
            hesovip = 20;
            scurrvip.transform.position = pivotcurrentvip05.transform.position;
        }

        tvyournamvip.GetComponent<UILabel>().text = ShareNetWork.getNameVip(ShareNetWork.getVip(ShareNetWork.player.vip));

        tvyourvaluevip.GetComponent<UILabel>().text = "Your VIP Points: " + ShareNetWork.player.vip / 10000;
        
        FrameShop.SetActive(false);
        isinitpayment = false;
        last_timeenable = Time.time;
        inmuagold = true;

        // Result flags left from an earlier visit are dropped, so Update does not show an old
        // message.
        isnapthanhcong = false;
        isnapthatbai = false;

        // Default layout is plain prices visible with sale badges and sale prices hidden; the VIP
        // and promotion blocks below may override it.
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
        // sceneshop 2 makes donenapthe clear the jewel receipt key rather than the gold one on
        // success.
        ShopPublic.sceneshop = 2;

        // Clears the shop routing request and the shared dialog gate that ShopControl set before
        // opening this panel.
        ShareNetWork.iCallShop = 0;
        ShareNetWork.isshowdialogpublic = false;
        valuesale = 0;
        sSaleimage.SetActive(false);
        // -1 means no gift code has been sent yet, so the first send is never throttled.
        last_timesend = -1;
        isshowdialog = false;
        ListAudio.numsound.Add("0");
        // Any VIP tier from 1 to 5 raises hesovip above 10 and swaps the plain prices for sale
        // prices.
        if (hesovip > 10) {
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
            // Base gem amounts scaled by the VIP multiplier, using integer math: with hesovip 14,
            // 70*14/10 gives 98.
            tvsale099.GetComponent<UILabel>().text = string.Empty + (20 * hesovip / 10);
            tvsale999.GetComponent<UILabel>().text = string.Empty + (70 * hesovip / 10);
            tvsale2999.GetComponent<UILabel>().text = string.Empty + (160 * hesovip / 10);
            tvsale4999.GetComponent<UILabel>().text = string.Empty + (250 * hesovip / 10);
        }
        // Each promotion whose image is "gold" overwrites valuesale, so the last matching entry
        // wins. With no such entry, valuesale stays 0 and the sale image stays hidden. When the
        // details test below fails, the percent badge still shows, but the amounts keep their
        // VIP-only values.
        for (int k = 0; k < ShareNetWork.player.vKhuyenMai.Count; k++) {
            if (ShareNetWork.player.vKhuyenMai[k].image.Equals("gold")) {
                valuesale = ShareNetWork.player.vKhuyenMai[k].value;
                tvsale.GetComponent<UILabel>().text = valuesale + "%";
                sSaleimage.SetActive(true);
                // Sale prices are shown only when the first ';' field of details is "1". The
                // promotion is added on top of the VIP amount and truncated: with hesovip 14 and 50%,
                // 70 becomes 98+49=147.
                if (ShareNetWork.player.vKhuyenMai[k].details.Split(';')[0].Equals("1")) {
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
                    // This also runs at hesovip 10 with no VIP tier: 250 with a 20% promotion
                    // gives 250+50=300.
                    tvsale099.GetComponent<UILabel>().text = string.Empty + (20 * hesovip / 10 + (20 * hesovip / 10) * valuesale / 100);
                    tvsale999.GetComponent<UILabel>().text = string.Empty + (70 * hesovip / 10 + (70 * hesovip / 10) * valuesale / 100);
                    tvsale2999.GetComponent<UILabel>().text = string.Empty + (160 * hesovip / 10 + (160 * hesovip / 10) * valuesale / 100);
                    tvsale4999.GetComponent<UILabel>().text = string.Empty + (250 * hesovip / 10 + (250 * hesovip / 10) * valuesale / 100);
                }
            }
        }
        sTotalMoneyPublic.SetActive(true);
    }
    /// <summary>
    /// Swaps the main frame for the VIP info dialog; CallCloseInfoVip reverses the swap.
    /// </summary>
    public void CallInfoVip() {
        ListAudio.numsound.Add("3");
        FrameDialogInfoVip.SetActive(true);
        FrameMainGold.SetActive(false);
    }
    public void CallCloseInfoVip() {
        ListAudio.numsound.Add("3");
        FrameDialogInfoVip.SetActive(false);
        FrameMainGold.SetActive(true);
    }
    /// <summary>
    /// Each billing button refuses to start while WinphoneBilling.isreadybuy is false. Otherwise it
    /// clears earlier transactions, then starts a purchase of one fixed entry in
    /// WinphoneBilling.items: index 3 here, and indexes 2, 4 and 1 for the 299, 699 and 999
    /// buttons.
    /// </summary>
    public void CallBilling099() {
        ListAudio.numsound.Add("3");
        if (!WinphoneBilling.isreadybuy) {
            MessagePublic.tvmessage = "Please, try again!";
            MessagePublic.iscallmessage = true;
            return;
        }
        Unibiller.clearTransactions();
        Unibiller.initiatePurchase(WinphoneBilling.items[3], string.Empty);
    }
    public void CallBilling299() {
        ListAudio.numsound.Add("3");
        if (!WinphoneBilling.isreadybuy) {
            MessagePublic.tvmessage = "Please, try again!";
            MessagePublic.iscallmessage = true;
            return;
        }
        Unibiller.clearTransactions();
        Unibiller.initiatePurchase(WinphoneBilling.items[2], string.Empty);
    }
    public void CallBilling699() {
        ListAudio.numsound.Add("3");
        if (!WinphoneBilling.isreadybuy) {
            MessagePublic.tvmessage = "Please, try again!";
            MessagePublic.iscallmessage = true;
            return;
        }
        Unibiller.clearTransactions();
        Unibiller.initiatePurchase(WinphoneBilling.items[4], string.Empty);
    }
    public void CallBilling999() {
        ListAudio.numsound.Add("3");
        if (!WinphoneBilling.isreadybuy) {
            MessagePublic.tvmessage = "Please, try again!";
            MessagePublic.iscallmessage = true;
            return;
        }
        Unibiller.clearTransactions();
        Unibiller.initiatePurchase(WinphoneBilling.items[1], string.Empty);
    }
    /// <summary>
    /// isshowdialog stays true until the dialog closes, a result succeeds or initvip runs. While it
    /// is set, CallBack does nothing and the listed buttons' colliders are off.
    /// </summary>
    public void CallGiftCode() {
        ListAudio.numsound.Add("3");
        if (isshowdialog)
            return;
        isshowdialog = true;
        DisButton();
        FrameGiftCodeDialog.SetActive(true);
    }
    public void CallSendGiftCode() {
        ListAudio.numsound.Add("3");
        // These two exact literal codes are stored in CheatGame.smesscheatcode with its flag set,
        // and no message is sent.
        if (sMaSoGiftCode.GetComponent<UIInput>().value.ToString().Equals("@@@1") || sMaSoGiftCode.GetComponent<UIInput>().value.ToString().Equals("@@@0")) {
            CheatGame.smesscheatcode = sMaSoGiftCode.GetComponent<UIInput>().value.ToString();
            CheatGame.ischeatcode = true;
        } else if (sMaSoGiftCode.GetComponent<UIInput>().value.ToString().Equals(string.Empty)) {
            MessagePublic.tvmessage = VN.masokhongderong;
            MessagePublic.iscallmessage = true;
        } else {
            // Sends are throttled to one per 5 seconds. For example, a code sent at 10.0 and tried
            // again at 13.5 gives 3.5 < 5, which shows the warning and leaves the timestamp
            // unchanged.
            if (last_timesend > 0f && Time.time - last_timesend < 5f) {
                MessagePublic.tvmessage = VN.guimacachnhau1phut;
                MessagePublic.iscallmessage = true;
                return;
            }
            // The timestamp is taken before sending, so a send that gets an error reply still
            // starts the 5-second wait.
            last_timesend = Time.time;
            // Message 117 carries a source byte, the nick and the entered code; the reply comes
            // back through this class's listener methods.
            Message m = new Message(117);
            myIO.writeByte(0, m);//.0: from jewel|| 1: frominvite
            myIO.writeString(ShareNetWork.player.nick, m);
            myIO.writeString(sMaSoGiftCode.GetComponent<UIInput>().value.ToString(), m);
            ShareNetWork.session.itsMessenger.setNaptheListner(this);
            ShareNetWork.session.sendMessageUDP(m, 1);
        }
    }
    private float last_timesend = -1f;
    public GameObject sMaSoGiftCode, tvmasogiftcodedefalut;
    /// <summary>
    /// Undoes CallGiftCode by clearing the gate and restoring the colliders, and also blanks the
    /// tvmasogiftcodedefalut label.
    /// </summary>
    public void CallCloseDialogGiftCode() {
        ListAudio.numsound.Add("3");
        isshowdialog = false;
        EnaButton();
        tvmasogiftcodedefalut.GetComponent<UILabel>().text = string.Empty;
        FrameGiftCodeDialog.SetActive(false);
    }
    /// <summary>
    /// Pops the scene pushed at Start and returns to it. Codes 5, 16, 15 and 21 reload Game with
    /// iGameOver set to 2, 4, 3 and 13; 18 loads Tournament; 11 loads Inbox with numinbox 2. Any
    /// other code, or an empty history, only swaps this frame back to the shop frame without
    /// changing scenes.
    /// </summary>
    public void CallBack() {
        ListAudio.numsound.Add("3");
        if (isshowdialog)
            return;
        if (ShareNetWork.iscene.Count > 0) {
            int lastScene = ShareNetWork.iscene[ShareNetWork.iscene.Count - 1];
            ShareNetWork.iscene.RemoveAt(ShareNetWork.iscene.Count - 1);
            if (lastScene == 5) {
                ShareNetWork.iGameOver = 2;
                AutoFade.LoadLevel("Game", 0.5f, 0.2f, Color.clear);
            } else if (lastScene == 16) {
                ShareNetWork.iGameOver = 4;
                AutoFade.LoadLevel("Game", 0.5f, 0.2f, Color.clear);
            } else if (lastScene == 15) {
                ShareNetWork.iGameOver = 3;
                AutoFade.LoadLevel("Game", 0.5f, 0.2f, Color.clear);
            } else if (lastScene == 18) {
                AutoFade.LoadLevel("Tournament", 0.5f, 0.2f, Color.clear);
            } else if (lastScene == 21) {
                ShareNetWork.iGameOver = 13;
                AutoFade.LoadLevel("Game", 0.5f, 0.2f, Color.clear);
            } else if (lastScene == 11) {
                MenuControl.numinbox = 2;
                AutoFade.LoadLevel("Inbox", 0.5f, 0.2f, Color.clear);
            } else {
                FrameKimCuong.SetActive(false);
                FrameShop.SetActive(true);
            }
        } else {
            FrameKimCuong.SetActive(false);
            FrameShop.SetActive(true);
        }
    }
    /// <summary>
    /// Re-enables the BoxCollider on the seven buttons that DisButton turns off.
    /// </summary>
    void EnaButton() {
        ButtonBack.GetComponent<BoxCollider>().enabled = true;
        Button099.GetComponent<BoxCollider>().enabled = true;
        Button999.GetComponent<BoxCollider>().enabled = true;
        Button2999.GetComponent<BoxCollider>().enabled = true;
        Button4999.GetComponent<BoxCollider>().enabled = true;
        ButtonVip.GetComponent<BoxCollider>().enabled = true;
        ButtonSendGiftCode.GetComponent<BoxCollider>().enabled = true;
    }
    void DisButton() {
        ButtonBack.GetComponent<BoxCollider>().enabled = false;
        Button099.GetComponent<BoxCollider>().enabled = false;
        Button999.GetComponent<BoxCollider>().enabled = false;
        Button2999.GetComponent<BoxCollider>().enabled = false;
        Button4999.GetComponent<BoxCollider>().enabled = false;
        ButtonVip.GetComponent<BoxCollider>().enabled = false;
        ButtonSendGiftCode.GetComponent<BoxCollider>().enabled = false;
    }

    #region proccess_nap_the
    /// <summary>
    /// Only style 1 is handled; any other style sets no flag, so Update shows nothing. On success,
    /// the pending receipt key for the shop named by sceneshop is cleared, money is added to the
    /// jewel count, and vip is replaced outright rather than added to.
    /// </summary>
    public virtual void donenapthe(byte style, long money, long vip, String mess) {
        if (style == 1) {
            if (ShopPublic.sceneshop == 1) {
                PlayerPrefs.SetString("skugoldvali", string.Empty);
            } else if (ShopPublic.sceneshop == 2) {
                PlayerPrefs.SetString("skujewelvali", string.Empty);
            }
            messnapgold = mess;
            ShareNetWork.player.jewel = ShareNetWork.player.jewel + money;
            ShareNetWork.player.vip = vip;
            isnapthanhcong = true;
        }
    }

    /// <summary>
    /// Stores the error text for Update to show. The jewel count and the stored receipt are left
    /// alone, so the next Start sends that receipt again.
    /// </summary>
    public virtual void exceptionnapthe(String mess) {
        messnapgold = mess;
        isnapthatbai = true;
    }

    String messnapgold;
    bool isnapthanhcong = false;
    bool isnapthatbai = false;
    #endregion

    bool isshowdialog = false;

    private bool isinitpayment = false;

    /// <summary>
    /// Percent of the active "gold" promotion, or 0 when there is none; it is sent with every
    /// receipt.
    /// </summary>
    private int valuesale;
    private int hesovip;
}
