/*
 * Runs the friends screen: it fetches or reuses the player's friend list, builds one row per
 * friend, searches for a user by numeric id so they can be added, shows a friend's profile and
 * sends room invitations. HTTP work runs in coroutines, while add, unfriend, profile and invite
 * requests go out as numbered messages through ShareNetWork.session, with this object registered
 * as the listener. The listener callbacks at the end only store their data and raise a private
 * flag. Update consumes each flag once and does the UI work. ShareNetWork.isshowdialogpublic is a
 * shared gate that keeps a single dialog open at a time: the openers check and take it, and the
 * closers clear it.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Collections.Generic;
using LitJson;
using UnityPluginForWindowsPhone;
/// <summary>
/// Implements the three listener interfaces so the session messenger can hand add, invite and
/// profile replies back to this instance.
/// </summary>
public class FriendsControl : MonoBehaviour,addfriendListener,inviteplayListener,profilegameplayListener
{
    /// <summary>
    /// Scene objects wired in the inspector. sloadingaddnewfriend is the loading indicator shown
    /// during a search or an add request, and scoketquaseach and stringemptyseach are the two
    /// alternative result panels of a search.
    /// </summary>
    public GameObject sdialogaddnewfriend,sloadingaddnewfriend,saddfriendseach,scoketquaseach,stringemptyseach,camInfoFriend,ScrollBarBanbe,GridBanbe,itembanbe,tvemptyfriend;
    public UIInput inputseach; public UILabel tvnameseach,tvlevelseach;public UISprite sstarseach; 
    public GameObject DialogInvite;
    public GameObject FrameFriends;
    /// <summary>
    /// Room buttons in the invite dialog; Update switches each one on once the player's level
    /// reaches that room's levelrequire entry.
    /// </summary>
    public GameObject sStatusOnline,sinvitejakatar,sinvitemoscow, sinvitelasvegas, sinvitetokyo, sinvitelondon, sinvitemonaco;
  
    /// <summary>
    /// Flags raised by the invite callbacks. Update resets each one before acting on it, so each
    /// reply is handled once.
    /// </summary>
    private bool isinvitesucess=false;
    private bool isinviteofflinefriend=false,isexceptioninvitefriend=false,isdialogviewfriend=false;
    private bool isaddfriend=false;
    /// <summary>
    /// Payloads saved by the callbacks alongside their flags, for Update to read on a later frame.
    /// </summary>
    private string deviceidofffriend,messexceptioninvite,messaddfriend;
    /// <summary>
    /// last_time_addnewfriend holds the Time.time of the last search request, or -1 when none is
    /// pending. It both throttles searches and times out the loading indicator.
    /// </summary>
    private int simpleofffriend=0;float last_time_addnewfriend;

    public GameObject FrameInfo,sstarinfo,sProAvatar,tvuserid,
        tvname, tvlevel,tvachi,sproStick, moneymax, chipmoneymax, moneyearn, chipmoneyearn, moneywin, chipmoneywin
        ,totalball,win,wintour,tilethang,winconsec;
    public GameObject shuyhieuvietnam,shuyhieuchina,shuyhieuindia,shuyhieugerman,shuyhieuamerica;
    public GameObject tvnumhuyhieuvietnam,tvnumhuyhieuchina,tvnumhuyhieuindia,tvnumhuyhieugerman,tvnumhuyhieuamerica;
    public Sprite spritedefalut;
    /// <summary>
    /// User found by the last successful search; calladdactionnewfriend sends its nick and id, so a
    /// search must have succeeded before an add is sent.
    /// </summary>
    friends objectfriendseach;
    /// <summary>
    /// Row objects currently under GridBanbe, kept so calldrawfriends can destroy them before it
    /// rebuilds.
    /// </summary>
    private System.Collections.ArrayList arrItemBanbe;
    public GoogleAnalyticsV3 sgoogleanalytics;

    /// <summary>
    /// Profile values stored by doneprofile and shown by Update when isviewprofile is set.
    /// </summary>
    private int useridview;
    private long nummoneymax,nummoneyearn,numbestmoney,numtotalball,numachievement,vip;
    private int numwin, numtotal, numwinconsec, numwintour, numtotaltour,
        numdanhhieuvietnam, numdanhhieuchina, numdanhhieuindia, numdanhhieugerman, numdanhhieuamerica;
    private bool isviewprofile;

    public UILabel tventryfreehanoi, tventryfreejakatar, tventryfreemoscow, tventryfreelasvegas, tventryfreetokyo,
       tventryfreelondon, tventryfreemonaco, tventryfreehcm;
    public UILabel tvmoneyhanoi, tvmoneyjakatar, tvmoneymoscow, tvmoneylasvegas, tvmoneytokyo,
    tvmoneylondon, tvmoneymonaco;
    /// <summary>
    /// Fills the room labels and resets every flag so a re-entered scene starts clean, then either
    /// reuses the cached friend list or fetches it.
    /// </summary>
    void Start()
    {
        ListAudio.numsound.Add("100");
        tventryfreehanoi.text = LanguageScene.entryfee;
        tventryfreejakatar.text = LanguageScene.entryfee;
        tventryfreemoscow.text = LanguageScene.entryfee;
        tventryfreelasvegas.text = LanguageScene.entryfee;
        tventryfreetokyo.text = LanguageScene.entryfee;
        tventryfreelondon.text = LanguageScene.entryfee;
        tventryfreemonaco.text = LanguageScene.entryfee;
        tventryfreehcm.text = LanguageScene.entryfee;
        // Entries 0 to 6 of ShareNetWork.moneysimple are shown here. The HCM room has no money
        // label, and its invite checks a fixed 10000 instead.
        tvmoneyhanoi.text = ""+ShareNetWork.moneysimple[0];
        tvmoneyjakatar.text = ""+ShareNetWork.moneysimple[1];
        tvmoneymoscow.text = ""+ShareNetWork.moneysimple[2];
        tvmoneylasvegas.text = ""+ShareNetWork.moneysimple[3];
        tvmoneytokyo.text = ""+ShareNetWork.moneysimple[4];
        tvmoneylondon.text = ""+ShareNetWork.moneysimple[5];
        tvmoneymonaco.text = ""+ShareNetWork.moneysimple[6];
        sgoogleanalytics.LogScreen("FRIEND Scene");
        ShareNetWork.iskhongdongbomoichoibanbenua = false;
        isviewprofile = false;
        isdialogviewfriend = false;
        isaddfriend = false;
        last_time_addnewfriend = -1f;
        ShareNetWork.isdonefindplayervirtual = false;
        ShareNetWork.iscalldrawiconpublicinvite = true;
        isinvitesucess = isinviteofflinefriend = isexceptioninvitefriend = false;
        arrItemBanbe = new System.Collections.ArrayList();
        ShareNetWork.useridfriendinvite = 0;
        ShareNetWork.iscallsendinvite = false;
        // The list is fetched only when none is cached or the last fetch did not complete.
        // readfrienddatahtml sets isloadfriend only on success, so later visits reuse vFriends and
        // just redraw.
        if (ShareNetWork.player.vFriends == null || !ShareNetWork.isloadfriend)
        {
            StartCoroutine(readfrienddatahtml("http://203.0.113.10:8080/WSMobile/webresources/generic/GetListFriendsOldVer"));
        }
        else
        {
            calldrawfriends();
        }

    }
    /// <summary>
    /// Entering the screen clears the shared dialog gate, so the buttons here start usable.
    /// </summary>
    void OnEnable()
    {
        ShareNetWork.isshowdialogpublic = false;
    }
    void OnDisable()
    {
        // Leaving the screen also releases the gate; icurrscene becomes 10 unless it already holds
        // 13.
        ShareNetWork.isshowdialogpublic = false;
        if (ShareNetWork.icurrscene != 13)
        {
            ShareNetWork.icurrscene = 10;
        }

    }
    /// <summary>
    /// Opens the add-friend dialog only when no other dialog holds the shared gate, and takes the
    /// gate itself.
    /// </summary>
    public void calladdnewfriend()
    {
        ListAudio.numsound.Add("3");
        if (ShareNetWork.isshowdialogpublic)
            return;
        else
            ShareNetWork.isshowdialogpublic = true;

        sdialogaddnewfriend.SetActive(true);

    }
    public void callcloseaddnewfriend()
    {
        // Releases the gate that calladdnewfriend took.
        sdialogaddnewfriend.SetActive(false);
        ShareNetWork.isshowdialogpublic = false;
    }
    public void callactionseach()
    {
        // Non-numeric, overflowing and zero input all end with id 0, which shows the error message
        // and sends nothing.
        int id = 0;
        try
        {
            id = int.Parse(inputseach.value);
        }
        catch (System.Exception)
        {

            id = 0;
        }
        if (id == 0)
        {
            MessagePublic.tvmessage = "Incorrect Userid";
            MessagePublic.iscallmessage = true;
            return;
        }
        // Throttle example: after a request at Time.time 12, a press at 15 is ignored (3 < 5) and
        // a press at 18 goes through. Update resets the timestamp to -1 after 10 seconds, which
        // also lifts the throttle.
        if (last_time_addnewfriend > 0)
        {
            if (Time.time - last_time_addnewfriend < 5f)
            {
                return;
            }
        }
        last_time_addnewfriend = Time.time;
        sloadingaddnewfriend.SetActive(true);
        // The second parse reads the same text that parsed above, so it yields id again.
        StartCoroutine(readnewaddfriend("http://game-ranking.example:8086/WSMobile/webresources/ranking/getInforPlayer", int.Parse(inputseach.value)));
    }

    public void calladdactionnewfriend()
    {
        // Message 90 with operation byte 1 carries the searched user's nick and id. The listener
        // is registered before sending so the reply reaches doneaddfriend.
        Message msg = new Message(90);
        myIO.writeInt(ShareNetWork.player.userid, msg);//--IDSESSION
        myIO.writeByte(1, msg);//thao tac add
        myIO.writeString(objectfriendseach.nick, msg);//nick
        myIO.writeInt(objectfriendseach.userid, msg);//user id.
        ShareNetWork.session.itsMessenger.setAddFriendListener(this);
        ShareNetWork.session.sendMessageUDP(msg, 1);
        // The result panel is hidden and the loading indicator shown until Update handles
        // isaddfriend.
        scoketquaseach.SetActive(false);
        sloadingaddnewfriend.SetActive(true);

    }

    IEnumerator readnewaddfriend(string url,int uidseach)
    {
        // Posts the id, then fills the result panel from the returned JSON object.
        WWWForm post = new WWWForm();
        post.AddField("userId", uidseach);
        WWW www = new WWW(url,post);
        yield return www;
        if (www.error == null)
        {
            string data = www.text;
            sloadingaddnewfriend.SetActive(false);
            // An empty body means no user was found: the empty-result panel replaces the result
            // panel.
            if ((data == null)||(data.Equals(string.Empty)))
            {
                scoketquaseach.SetActive(false);
                stringemptyseach.SetActive(true);
            }
            else
            {
                stringemptyseach.SetActive(false);
                JsonData jsonMaps = JsonMapper.ToObject(www.text);

                int userid = int.Parse(jsonMaps["userId"].ToString());
                // A missing name, or one that arrives as the text null, falls back to VN.khach, a
                // space and the id.
                string nameuser = (jsonMaps["name"] != null) ? jsonMaps["name"].ToString() : VN.khach + " " + userid;
                if (nameuser.Equals("null"))
                {
                    nameuser = VN.khach + " " + userid;
                }

                // The friends constructor takes id, nick, name, xp, achievement, ilogin and vip in
                // that order. A missing or non-numeric field throws and ends this coroutine after
                // the loading indicator is already hidden.
                objectfriendseach = new friends(userid, jsonMaps["nick"].ToString(), nameuser, long.Parse(jsonMaps["xp"].ToString()), long.Parse(jsonMaps["achievement"].ToString()), int.Parse(jsonMaps["iLogin"].ToString()), long.Parse(jsonMaps["vip"].ToString()));
                scoketquaseach.SetActive(true);
                // The avatar is fetched only when ilogin is 1; otherwise the slot keeps whatever
                // sprite it already had.
                if (objectfriendseach.ilogin == 1)
                {
                    StartCoroutine(LoadAvatarFriend(objectfriendseach.nick, scoketquaseach));
                }

                tvnameseach.text = objectfriendseach.name;
                tvlevelseach.text = "" + ShareNetWork.getLevel(objectfriendseach.xp);

                // getVip values 0 to 5 each pick a star sprite; any other value leaves the
                // previous sprite in place.
                if (ShareNetWork.getVip(objectfriendseach.vip) == 0)
                {
                    sstarseach.GetComponent<UISprite>().spriteName = "star";
                }
                else if (ShareNetWork.getVip(objectfriendseach.vip) == 1)
                {
                    sstarseach.GetComponent<UISprite>().spriteName = "star_1bronze";
                }
                else if (ShareNetWork.getVip(objectfriendseach.vip) == 2)
                {
                    sstarseach.GetComponent<UISprite>().spriteName = "star_2silver";
                }
                else if (ShareNetWork.getVip(objectfriendseach.vip) == 3)
                {
                    sstarseach.GetComponent<UISprite>().spriteName = "star_3Gold";
                }
                else if (ShareNetWork.getVip(objectfriendseach.vip) == 4)
                {
                    sstarseach.GetComponent<UISprite>().spriteName = "star_4Diamond";
                }
                else if (ShareNetWork.getVip(objectfriendseach.vip) == 5)
                {
                    sstarseach.GetComponent<UISprite>().spriteName = "star_5Platinum";
                }

                //Kiem tra trung
                bool check = true;
                // If the id is already in vFriends, the add button stays hidden, so an existing
                // friend cannot be added again from here.
                for (int i = 0; i < ShareNetWork.player.vFriends.Count; i++)
                {
                    if (ShareNetWork.player.vFriends[i].userid == userid)
                    {
                        check = false;
                        saddfriendseach.SetActive(false);
                        break;
                    }
                }
                if (check)
                {
                    saddfriendseach.SetActive(true);
                }




            }
        }
        else
        {
            // On an HTTP error only a log line is written; the loading indicator stays until
            // Update's 10-second timeout hides it.
            UnityEngine.Debug.Log("ERROR: " + www.error);
        }
    }
    IEnumerator readfrienddatahtml(string url)
    {
        // The list is replaced before the request, so vFriends is empty while the request runs and
        // after a failed one. isloadfriend stays false on failure, so the next Start fetches
        // again.
        ShareNetWork.player.vFriends = new List<friends>();
        WWWForm post = new WWWForm();
        post.AddField("nick", ShareNetWork.player.nick);
        WWW www = new WWW(url, post);
        yield return www;
        if (www.error == null)
        {
            UnityEngine.Debug.Log(www.text);

            JsonData jsonMaps = JsonMapper.ToObject(www.text);
            // Each JSON array element becomes one friends entry. The name fallback here is
            // VN.khach joined to the id without a space.
            for (int i = 0; i < jsonMaps.Count; i++)
            {
                int userid = System.Convert.ToInt32(jsonMaps[i]["userId"].ToString());
                ShareNetWork.player.vFriends.Add(new friends
                  (userid,
                    jsonMaps[i]["nick"].ToString(),
                    ((jsonMaps[i]["name"]) != null) ? jsonMaps[i]["name"].ToString() : VN.khach + userid
                    , System.Convert.ToInt64(jsonMaps[i]["xp"].ToString()),
                     System.Convert.ToInt64(jsonMaps[i]["achievement"].ToString()),
                     System.Convert.ToInt32(jsonMaps[i]["iLogin"].ToString()),
                      System.Convert.ToInt64(jsonMaps[i]["vip"].ToString())));
            }
            ShareNetWork.isloadfriend = true;
            // Rows are redrawn only when at least one friend arrived.
            if (ShareNetWork.player.vFriends.Count > 0)
            {
                calldrawfriends();

            }
        }
        else
        {
            UnityEngine.Debug.Log("ERROR: " + www.error);
        }
    }
    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
        }
    }
    public void CallUnFriend()
    {

        // Message 90 with operation byte 0 carries the nick of the friend whose profile is shown.
        // The reply comes back through doneaddfriend like an add, so Update closes the profile and
        // rebuilds the rows.
        Message msg = new Message(90);
        myIO.writeInt(ShareNetWork.player.userid, msg);//--IDSESSION
        myIO.writeByte(0, msg);//thao tac unfriend
        myIO.writeString(ShareNetWork.nickviewthongtinfriend, msg);//nick
        ShareNetWork.session.itsMessenger.setAddFriendListener(this);
        ShareNetWork.session.sendMessageUDP(msg, 1);

    }
    #region danh sach ban be
    //--danh sach ban be
    private void calldrawfriends()
    {
        // Rebuilds every friend row from vFriends. It resets the scroll, destroys the old rows,
        // then instantiates one row per friend; with no friends only the empty label is shown.
        ScrollBarBanbe.GetComponent<UIScrollBar>().value = 0;
        for (int i = 0; i < arrItemBanbe.Count; i++)
        {
            Destroy(arrItemBanbe[i] as GameObject);
        }
        arrItemBanbe.Clear();
        if (ShareNetWork.player.vFriends.Count > 0)
        {
            tvemptyfriend.SetActive(false);

            for (int i = 0; i < ShareNetWork.player.vFriends.Count; i++)
            {
                GameObject itembanbe1 = (GameObject)Instantiate(itembanbe);
                itembanbe1.name = "itembanbe" + i;
                itembanbe1.transform.parent = GridBanbe.transform;
                itembanbe1.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                // Rows stack downward 65 units apart by index: the third row (index 2) sits at y =
                // -130.
                itembanbe1.transform.localPosition = new Vector3(0, -1f * (arrItemBanbe.Count * 65), 0);
                arrItemBanbe.Add(itembanbe1);
                GameObject btninvite = itembanbe1.transform.Find("sinviteplay").gameObject;
                // The invite button's name gets the row index as a suffix, such as sinviteplay2,
                // so each row's button has a distinct name.
                btninvite.name = "sinviteplay" + i;

                // The displayed row number is one-based.
                itembanbe1.transform.Find("tvnumber").gameObject.GetComponent<UILabel>().text = "" + (i + 1);
                GameObject ObjsStar = itembanbe1.transform.Find("sstar").gameObject;
                if (ShareNetWork.getVip(ShareNetWork.player.vFriends[i].vip) == 0)
                {
                    ObjsStar.GetComponent<UISprite>().spriteName = "star";
                }
                else if (ShareNetWork.getVip(ShareNetWork.player.vFriends[i].vip) == 1)
                {
                    ObjsStar.GetComponent<UISprite>().spriteName = "star_1bronze";
                }
                else if (ShareNetWork.getVip(ShareNetWork.player.vFriends[i].vip) == 2)
                {
                    ObjsStar.GetComponent<UISprite>().spriteName = "star_2silver";
                }
                else if (ShareNetWork.getVip(ShareNetWork.player.vFriends[i].vip) == 3)
                {
                    ObjsStar.GetComponent<UISprite>().spriteName = "star_3Gold";
                }
                else if (ShareNetWork.getVip(ShareNetWork.player.vFriends[i].vip) == 4)
                {
                    ObjsStar.GetComponent<UISprite>().spriteName = "star_4Diamond";
                }
                else if (ShareNetWork.getVip(ShareNetWork.player.vFriends[i].vip) == 5)
                {
                    ObjsStar.GetComponent<UISprite>().spriteName = "star_5Platinum";
                }

                itembanbe1.transform.Find("tvname").gameObject.GetComponent<UILabel>().text = "" + ShareNetWork.thugonten(ShareNetWork.player.vFriends[i].name);
                itembanbe1.transform.Find("tvlevel").gameObject.GetComponent<UILabel>().text = "" + ShareNetWork.getLevel(ShareNetWork.player.vFriends[i].xp);
                itembanbe1.transform.Find("tvachievement").gameObject.GetComponent<UILabel>().text = "" + ShareNetWork.getAchievement(ShareNetWork.player.vFriends[i].achievement);
                if (ShareNetWork.player.vFriends[i].ilogin == 1)
                {
                    // Avatars are downloaded only for friends whose ilogin is 1.
                    StartCoroutine(LoadAvatarFriend(ShareNetWork.player.vFriends[i].nick, itembanbe1.transform.Find("savatar").gameObject));
                }

            }
        }
        else
        {
            tvemptyfriend.SetActive(true);
        }
    }
    IEnumerator LoadAvatarFriend(string uid, GameObject savatar)
    {
        // Downloads a 145 by 145 picture for the given nick and shows it in the UI2DSprite on
        // savatar.
        WWW www = new WWW("https://graph.facebook.com/" + uid + "/picture?height=145&type=normal&width=145");
        yield return www;
        Texture2D textFbFriend = new Texture2D(145, 145, TextureFormat.DXT1, false);
        UI2DSprite spriteRenderer = savatar.GetComponent<UI2DSprite>();
        // The sprite is created on the still-empty texture, using the rect of the slot's current
        // sprite, so the slot must already hold a sprite. The downloaded image is then loaded into
        // that same texture.
        spriteRenderer.sprite2D = Sprite.Create(textFbFriend, spriteRenderer.sprite2D.rect, new Vector2(0.5f, 0.5f));
        www.LoadImageIntoTexture(textFbFriend);

    }
    public void CallBack()
    {
        // Back button and Escape. The call is ignored while any dialog holds the gate; it closes
        // the profile view when that is open, and otherwise leaves the scene.
        ListAudio.numsound.Add("3");
        if (ShareNetWork.isshowdialogpublic)
            return;
        if (!isdialogviewfriend)
        {
            // Coming from scene 5, it returns to the Game scene with iGameOver set to 2; from any
            // other scene it goes to Info.
            if (ShareNetWork.icurrscene == 5)
            {
                ShareNetWork.iGameOver = 2;
                AutoFade.LoadLevel("Game", 0.5f, 0.2f, Color.clear);
            }
            else
            {
                AutoFade.LoadLevel("Info", 0.5f, 0.2f, Color.clear);
            }
        }
        else
        {
            CallCloseDialogViewFriend();

        }
    }
    public void CallCloseDialogViewFriend()
    {
        // Closes the profile view, releases the gate and shows the friend rows again.
        isdialogviewfriend = false;
        FrameInfo.SetActive(false);
        ShareNetWork.isshowdialogpublic = false;
        GridBanbe.SetActive(true);
        camInfoFriend.SetActive(false);
    }
    #endregion
    #region load thong tin friend
    //load thong tin ban be
    public void CallInviteHCM()
    {
        // The HCM invite uses a fixed 10000 money threshold and room byte 7. With enough money but
        // no friend id selected, nothing happens.
        if(ShareNetWork.player.moneys>=10000)
        {
            if(ShareNetWork.useridfriendinvite>0)
            {
                // Invite message 88 carries the sender id, a room byte and the friend id. The
                // listener set just before sending routes the reply back to this object.
                Message msg = new Message(88);
                myIO.writeInt(ShareNetWork.player.userid, msg);//--IDSESSION
                myIO.writeByte(7, msg);
                myIO.writeInt(ShareNetWork.useridfriendinvite, msg);
                ShareNetWork.session.itsMessenger.setInvitedPlayListener(this);
                ShareNetWork.session.sendMessageUDP(msg, 1);
            }            
        }else if(ShareNetWork.player.moneys<10000)
        {
            callmessage(VN.bankhongdutienthamgia);
        }

    }
    #region handler invited someone to play
    public void CallInviteHaNoi()
    {
        // Room byte 0; of the failure reasons, only a money shortfall is reported.
        Debug.Log(ShareNetWork.useridfriendinvite);
        
        if (ShareNetWork.player.moneys >= ShareNetWork.moneysimple[0]  && ShareNetWork.useridfriendinvite> ShareNetWork.levelrequire[0])
        {//ha noi          
            Message msg = new Message(88);
            myIO.writeInt(ShareNetWork.player.userid, msg);//--IDSESSION
            myIO.writeByte(0, msg);
            myIO.writeInt(ShareNetWork.useridfriendinvite, msg);//id ban be
            ShareNetWork.session.itsMessenger.setInvitedPlayListener(this);
            ShareNetWork.session.sendMessageUDP(msg, 1);
        }else if(ShareNetWork.player.moneys< ShareNetWork.moneysimple[0])
        {
            callmessage(VN.bankhongdutienthamgia);
        }
    }
    public void CallInviteJakatar()
    {
        // Room byte 1. Sending needs enough money, a selected friend and both players at
        // levelrequire[1]. Otherwise the first failing test among money, own level and the
        // friend's level picks the message: with enough money, own level 3 and a requirement of 5,
        // the own-level message appears. A missing friend id on its own shows nothing.
        if (ShareNetWork.player.moneys >= ShareNetWork.moneysimple[1] && ShareNetWork.useridfriendinvite > 0
            && ShareNetWork.player.getLevel() >= ShareNetWork.levelrequire[1] 
            && ShareNetWork.getLevel(ShareNetWork.xpfriendinvite)>= ShareNetWork.levelrequire[1]
            )
        {
            Message msg = new Message(88);
            myIO.writeInt(ShareNetWork.player.userid, msg);//--IDSESSION
            myIO.writeByte(1, msg);
            myIO.writeInt(ShareNetWork.useridfriendinvite, msg);//id ban be
            ShareNetWork.session.itsMessenger.setInvitedPlayListener(this);
            ShareNetWork.session.sendMessageUDP(msg, 1);
        }
        else if (ShareNetWork.player.moneys < ShareNetWork.moneysimple[1])
        {
            callmessage(VN.bankhongdutienthamgia);
        }
        else if (ShareNetWork.player.getLevel() < ShareNetWork.levelrequire[1])
        {
            callmessage(VN.bankhongducapdothamgia);
        }
        else if(ShareNetWork.getLevel(ShareNetWork.xpfriendinvite) < ShareNetWork.levelrequire[1])
        {
            callmessage(VN.doithukhongducapdothamgia);
        }

    }
    public void CallInviteMoscow()
    {
        // Same checks as the Jakarta invite, using index 2 and room byte 2.
        if (ShareNetWork.player.moneys >= ShareNetWork.moneysimple[2] && ShareNetWork.useridfriendinvite > 0
            && ShareNetWork.player.getLevel() >= ShareNetWork.levelrequire[2]
            && ShareNetWork.getLevel(ShareNetWork.xpfriendinvite) >= ShareNetWork.levelrequire[2]
            )
        {
            Message msg = new Message(88);
            myIO.writeInt(ShareNetWork.player.userid, msg);//--IDSESSION
            myIO.writeByte(2, msg);
            myIO.writeInt(ShareNetWork.
                useridfriendinvite, msg);//id ban be
            ShareNetWork.session.itsMessenger.setInvitedPlayListener(this);
            ShareNetWork.session.sendMessageUDP(msg, 1);
        }
        else if (ShareNetWork.player.moneys < ShareNetWork.moneysimple[2])
        {
            callmessage(VN.bankhongdutienthamgia);
        }
        else if (ShareNetWork.player.getLevel() < ShareNetWork.levelrequire[2])
        {
            callmessage(VN.bankhongducapdothamgia);
        }
        else if (ShareNetWork.getLevel(ShareNetWork.xpfriendinvite) < ShareNetWork.levelrequire[2])
        {
            callmessage(VN.doithukhongducapdothamgia);
        }

    }
    public void CallInviteLasvegas()
    {
        // Same checks, using index 3 and room byte 3.
        if (ShareNetWork.player.moneys >= ShareNetWork.moneysimple[3] && ShareNetWork.useridfriendinvite > 0
            && ShareNetWork.player.getLevel() >= ShareNetWork.levelrequire[3]
             && ShareNetWork.getLevel(ShareNetWork.xpfriendinvite) >= ShareNetWork.levelrequire[3]
            )
        {
            Message msg = new Message(88);
            myIO.writeInt(ShareNetWork.player.userid, msg);//--IDSESSION
            myIO.writeByte(3, msg);
            myIO.writeInt(ShareNetWork.useridfriendinvite, msg);//id ban be
            ShareNetWork.session.itsMessenger.setInvitedPlayListener(this);
            ShareNetWork.session.sendMessageUDP(msg, 1);
        }
        else if (ShareNetWork.player.moneys < ShareNetWork.moneysimple[3])
        {
            callmessage(VN.bankhongdutienthamgia);
        }
        else if (ShareNetWork.player.getLevel() < ShareNetWork.levelrequire[3])
        {
            callmessage(VN.bankhongducapdothamgia);
        }
        else if (ShareNetWork.getLevel(ShareNetWork.xpfriendinvite) < ShareNetWork.levelrequire[3])
        {
            callmessage(VN.doithukhongducapdothamgia);
        }
    }
    public void CallInviteTokyo()
    {
        // Same checks, using index 4 and room byte 4.
        if (ShareNetWork.player.moneys >= ShareNetWork.moneysimple[4] && ShareNetWork.useridfriendinvite > 0
            && ShareNetWork.player.getLevel() >= ShareNetWork.levelrequire[4]
             && ShareNetWork.getLevel(ShareNetWork.xpfriendinvite) >= ShareNetWork.levelrequire[4]
            )
        {
            Message msg = new Message(88);
            myIO.writeInt(ShareNetWork.player.userid, msg);//--IDSESSION
            myIO.writeByte(4, msg);
            myIO.writeInt(ShareNetWork.useridfriendinvite, msg);//id ban be
            ShareNetWork.session.itsMessenger.setInvitedPlayListener(this);
            ShareNetWork.session.sendMessageUDP(msg, 1);
        }
        else if (ShareNetWork.player.moneys < ShareNetWork.moneysimple[4])
        {
            callmessage(VN.bankhongdutienthamgia);
        }
        else if (ShareNetWork.player.getLevel() < ShareNetWork.levelrequire[4])
        {
            callmessage(VN.bankhongducapdothamgia);
        }
        else if (ShareNetWork.getLevel(ShareNetWork.xpfriendinvite) < ShareNetWork.levelrequire[4])
        {
            callmessage(VN.doithukhongducapdothamgia);
        }
    }
    public void CallInviteLondon()
    {
        // Same checks, using index 5 and room byte 5.
        if (ShareNetWork.player.moneys >= ShareNetWork.moneysimple[5] && ShareNetWork.useridfriendinvite > 0
            && ShareNetWork.player.getLevel() >= ShareNetWork.levelrequire[5]
             && ShareNetWork.getLevel(ShareNetWork.xpfriendinvite) >= ShareNetWork.levelrequire[5]
            )
        {
            Message msg = new Message(88);
            myIO.writeInt(ShareNetWork.player.userid, msg);//--IDSESSION
            myIO.writeByte(5, msg);
            myIO.writeInt(ShareNetWork.useridfriendinvite, msg);//id ban be
            ShareNetWork.session.itsMessenger.setInvitedPlayListener(this);
            ShareNetWork.session.sendMessageUDP(msg, 1);
        }
        else if (ShareNetWork.player.moneys < ShareNetWork.moneysimple[5])
        {
            callmessage(VN.bankhongdutienthamgia);
        }
        else if (ShareNetWork.player.getLevel() < ShareNetWork.levelrequire[5])
        {
            callmessage(VN.bankhongducapdothamgia);
        }
        else if (ShareNetWork.getLevel(ShareNetWork.xpfriendinvite) < ShareNetWork.levelrequire[5])
        {
            callmessage(VN.doithukhongducapdothamgia);
        }
    }
    public void CallInviteMonaco()
    {
        // Same checks, using index 6 and room byte 6.
        if (ShareNetWork.player.moneys >= ShareNetWork.moneysimple[6] && ShareNetWork.useridfriendinvite > 0
            && ShareNetWork.player.getLevel() >= ShareNetWork.levelrequire[6]
             && ShareNetWork.getLevel(ShareNetWork.xpfriendinvite) >= ShareNetWork.levelrequire[6]
            )
        {
            Message msg = new Message(88);
            myIO.writeInt(ShareNetWork.player.userid, msg);//--IDSESSION
            myIO.writeByte(6, msg);
            myIO.writeInt(ShareNetWork.useridfriendinvite, msg);//id ban be
            ShareNetWork.session.itsMessenger.setInvitedPlayListener(this);
            ShareNetWork.session.sendMessageUDP(msg, 1);
        }
        else if (ShareNetWork.player.moneys < ShareNetWork.moneysimple[6])
        {
            callmessage(VN.bankhongdutienthamgia);
        }
        else if (ShareNetWork.player.getLevel() < ShareNetWork.levelrequire[6])
        {
            callmessage(VN.bankhongducapdothamgia);
        }
        else if (ShareNetWork.getLevel(ShareNetWork.xpfriendinvite) < ShareNetWork.levelrequire[6])
        {
            callmessage(VN.doithukhongducapdothamgia);
        }
    }
    public void closeDialog()
    {
        // Returns from the invite dialog to the friends frame and releases the gate that Update
        // took.
        FrameFriends.SetActive(true);
        DialogInvite.SetActive(false);
        ShareNetWork.isshowdialogpublic = false;
    }
    #endregion
    private void initshowdialoginfofriend()
    {
        // Opens the profile view for ShareNetWork.useridviewthongtinfriend. It takes the gate,
        // then resets every widget to a placeholder so the previous friend's data is not shown
        // while the request is pending.
        if (ShareNetWork.isshowdialogpublic)
            return;
        else
            ShareNetWork.isshowdialogpublic = true;
        isdialogviewfriend = true;
        GridBanbe.SetActive(false);
        camInfoFriend.SetActive(true);
        sProAvatar.GetComponent<UI2DSprite>().sprite2D = spritedefalut;
        sStatusOnline.GetComponent<UISprite>().spriteName = "offline-status";
        sstarinfo.GetComponent<UISprite>().spriteName = "star";
        tvname.GetComponent<UILabel>().text = "";
        tvuserid.GetComponent<UILabel>().text = "UserID:";
        tvlevel.GetComponent<UILabel>().text = "1";
        tvachi.GetComponent<UILabel>().text = ShareNetWork.getAchievement(0);
        sproStick.GetComponent<UISprite>().spriteName = "1";
        totalball.GetComponent<UILabel>().text = "";
        tilethang.GetComponent<UILabel>().text = "";
        win.GetComponent<UILabel>().text = "";
        wintour.GetComponent<UILabel>().text = "";//0/0
        winconsec.GetComponent<UILabel>().text = "";
        moneyearn.GetComponent<TextMesh>().text = "0";
        // Each chip icon is placed 0.4 units right of its money text's rendered bounds, so it
        // follows the text's width.
        chipmoneyearn.transform.position = new Vector3((moneyearn.transform.position.x + moneyearn.GetComponent<Renderer>().bounds.size.x) + 0.4f, chipmoneyearn.transform.position.y, chipmoneyearn.transform.position.z);
        moneymax.GetComponent<TextMesh>().text = "0";
        chipmoneymax.transform.position = new Vector3((moneymax.transform.position.x + moneymax.GetComponent<Renderer>().bounds.size.x) + 0.4f, chipmoneymax.transform.position.y, chipmoneymax.transform.position.z);

        moneywin.GetComponent<TextMesh>().text = "0";
        chipmoneywin.transform.position = new Vector3((moneywin.transform.position.x + moneywin.GetComponent<Renderer>().bounds.size.x) + 0.4f, chipmoneywin.transform.position.y, chipmoneywin.transform.position.z);
        sstarinfo.GetComponent<UISprite>().spriteName = "star";
        shuyhieuvietnam.GetComponent<UISprite>().spriteName = "thanhtich_vietnam_no";
        tvnumhuyhieuvietnam.GetComponent<UILabel>().text = "";
        shuyhieuchina.GetComponent<UISprite>().spriteName = "thanhtich_china_no";
        tvnumhuyhieuchina.GetComponent<UILabel>().text = "";
        shuyhieuindia.GetComponent<UISprite>().spriteName = "thanhtich_india_no";
        tvnumhuyhieuindia.GetComponent<UILabel>().text = "";
        shuyhieugerman.GetComponent<UISprite>().spriteName = "thanhtich_german_no";
        tvnumhuyhieugerman.GetComponent<UILabel>().text = "";
        shuyhieuamerica.GetComponent<UISprite>().spriteName = "thanhtich_america_no";
        tvnumhuyhieuamerica.GetComponent<UILabel>().text = "";
        // Message 94 sends the own id and the target id. The reply reaches doneprofile, which sets
        // isviewprofile so Update fills these widgets.
        Message msg = new Message(94);
        myIO.writeInt(ShareNetWork.player.userid, msg);//--IDSESSION
        myIO.writeInt(ShareNetWork.useridviewthongtinfriend, msg);
        ShareNetWork.session.itsMessenger.setGetProfileGamePlayListener(this);
        ShareNetWork.session.sendMessageUDP(msg, 1);

        FrameInfo.SetActive(true);
        sdialogaddnewfriend.SetActive(false);

    }

    #endregion
    void Update()
    {
        // Handles, on the main loop, Escape, the search timeout and the flags raised by callbacks
        // or by other classes, clearing each flag as it is consumed.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            CallBack();
            // Returning here skips the rest of the frame, so pending flags wait for the next one.
            return;
        }
        #region loadfriend
        // Ten seconds after a search request, the loading indicator is hidden and the throttle is
        // reset.
        if (last_time_addnewfriend > 0)
        {
            if ((Time.time - last_time_addnewfriend) > 10f)
            {
                last_time_addnewfriend = -1;
                sloadingaddnewfriend.SetActive(false);
            }
        }
        if (isaddfriend)
        {
            // After an add or unfriend reply, the profile view is closed, the rows are rebuilt and
            // the server's text is shown.
            isaddfriend = false;
            this.sloadingaddnewfriend.SetActive(false);
            CallCloseDialogViewFriend();
            calldrawfriends();
            callmessage(messaddfriend);
        }
        if (isviewprofile)
        {
            isviewprofile = false;
            if (ShareNetWork.iloginviewthongtinfriend == 1)
            {
                StartCoroutine(GetTextureOther(ShareNetWork.nickviewthongtinfriend, sProAvatar));
            }
            tvname.GetComponent<UILabel>().text = ShareNetWork.nameviewthongtinfriend;
            tvuserid.GetComponent<UILabel>().text = "UserID: " + useridview;
            tvlevel.GetComponent<UILabel>().text = "" + ShareNetWork.levelviewthongtinfriend;
            tvachi.GetComponent<UILabel>().text = ShareNetWork.getAchievement(numachievement);
            // A stick id above 0 shows the stick and the online status. 0 or less shows offline
            // and keeps the placeholder stick.
            if (ShareNetWork.idstickviewfriend > 0)
            {
                sproStick.GetComponent<UISprite>().spriteName = getStickImage(ShareNetWork.idstickviewfriend);
                sStatusOnline.GetComponent<UISprite>().spriteName = "online-status";
            }
            else
            {
                sStatusOnline.GetComponent<UISprite>().spriteName = "offline-status";
            }
            if (ShareNetWork.getVip(vip) == 0)
            {
                sstarinfo.GetComponent<UISprite>().spriteName = "star";
            }
            else if (ShareNetWork.getVip(vip) == 1)
            {
                sstarinfo.GetComponent<UISprite>().spriteName = "star_1bronze";
            }
            else if (ShareNetWork.getVip(vip) == 2)
            {
                sstarinfo.GetComponent<UISprite>().spriteName = "star_2silver";
            }
            else if (ShareNetWork.getVip(vip) == 3)
            {
                sstarinfo.GetComponent<UISprite>().spriteName = "star_3Gold";
            }
            else if (ShareNetWork.getVip(vip) == 4)
            {
                sstarinfo.GetComponent<UISprite>().spriteName = "star_4Diamond";
            }
            else if (ShareNetWork.getVip(vip) == 5)
            {
                sstarinfo.GetComponent<UISprite>().spriteName = "star_5Platinum";
            }
            //huy hieu
            if (numdanhhieuvietnam > 0)
            {
                shuyhieuvietnam.GetComponent<UISprite>().spriteName = "thanhtich_vietnam";
                tvnumhuyhieuvietnam.GetComponent<UILabel>().text = "" + numdanhhieuvietnam;
            }
            if (numdanhhieuchina > 0)
            {
                shuyhieuchina.GetComponent<UISprite>().spriteName = "thanhtich_china";
                tvnumhuyhieuchina.GetComponent<UILabel>().text = "" + numdanhhieuchina;
            }
            if (numdanhhieuindia > 0)
            {
                shuyhieuindia.GetComponent<UISprite>().spriteName = "thanhtich_india";
                tvnumhuyhieuindia.GetComponent<UILabel>().text = "" + numdanhhieuindia;
            }
            if (numdanhhieugerman > 0)
            {
                shuyhieugerman.GetComponent<UISprite>().spriteName = "thanhtich_german";
                tvnumhuyhieugerman.GetComponent<UILabel>().text = "" + numdanhhieugerman;
            }
            if (numdanhhieuamerica > 0)
            {
                shuyhieuamerica.GetComponent<UISprite>().spriteName = "thanhtich_america";
                tvnumhuyhieuamerica.GetComponent<UILabel>().text = "" + numdanhhieuamerica;
            }

            totalball.GetComponent<UILabel>().text = "" + numtotalball;
            // Integer percent: 7 wins of 9 gives 700 / 9 = 77%. A total of 0 shows 0% instead of
            // dividing.
            tilethang.GetComponent<UILabel>().text = (numtotal == 0 ? 0 : (numwin * 100) / numtotal) + "%";
            win.GetComponent<UILabel>().text = "" + numwin;
            wintour.GetComponent<UILabel>().text = "" + numwintour + "/" + numtotaltour;
            winconsec.GetComponent<UILabel>().text = "" + numwinconsec;
            // Amounts of a billion or more collapse to > plus their first digit, so 2345678901
            // shows as >2.
            if (nummoneyearn >= 1000000000)
            {
                string chuoitien = "" + nummoneyearn;
                moneyearn.GetComponent<TextMesh>().text = ">" + chuoitien.Substring(0, 1);
            }
            else
            {
                moneyearn.GetComponent<TextMesh>().text = "" + nummoneyearn;
            }
            chipmoneyearn.transform.position = new Vector3((moneyearn.transform.position.x + moneyearn.GetComponent<Renderer>().bounds.size.x) + 0.2f, chipmoneyearn.transform.position.y, chipmoneyearn.transform.position.z);
            if (nummoneymax >= 1000000000)
            {
                string chuoitien = "" + nummoneymax;
                moneymax.GetComponent<TextMesh>().text = ">" + chuoitien.Substring(0, 1);
            }
            else
            {
                moneymax.GetComponent<TextMesh>().text = "" + nummoneymax;
            }
            chipmoneymax.transform.position = new Vector3((moneymax.transform.position.x + moneymax.GetComponent<Renderer>().bounds.size.x) + 0.2f, chipmoneymax.transform.position.y, chipmoneymax.transform.position.z);
            moneywin.GetComponent<TextMesh>().text = "" + numbestmoney;
            chipmoneywin.transform.position = new Vector3((moneywin.transform.position.x + moneywin.GetComponent<Renderer>().bounds.size.x) + 0.2f, chipmoneywin.transform.position.y, chipmoneywin.transform.position.z);
            // Returning here also leaves the invite flags for a later frame.
            return;
        }
        else
        {
            // Request to open a profile, raised outside this class. It is only checked on frames
            // that have no profile data to show.
            if (ShareNetWork.iscallviewthongtinfriend == true)
            {
                ShareNetWork.iscallviewthongtinfriend = false;
                initshowdialoginfofriend();

            }
        }
        #endregion

        // Invite request raised outside this class. It is dropped when another dialog holds the
        // gate; otherwise the friends frame is hidden and the invite dialog opens.
        if (ShareNetWork.iscallsendinvite)
        {
            ShareNetWork.iscallsendinvite = false;
            if (!ShareNetWork.isshowdialogpublic)
            {
                ShareNetWork.isshowdialogpublic = true;
                FrameFriends.SetActive(false);

                // Each room button is switched on once the player's level reaches that room's
                // requirement. This class never switches them off, so they stay on for later
                // opens.
                long lvplayer = ShareNetWork.player.getLevel();
                if (lvplayer >= ShareNetWork.levelrequire[1])//jakatar
                {
                    sinvitejakatar.SetActive(true);
                }

                if (lvplayer >= ShareNetWork.levelrequire[2])//moscow
                {
                    sinvitemoscow.SetActive(true);
                }
                if (lvplayer >= ShareNetWork.levelrequire[3])//lasvegas
                {
                    sinvitelasvegas.SetActive(true);
                }
                if (lvplayer >= ShareNetWork.levelrequire[4])//tokyo
                {
                    sinvitetokyo.SetActive(true);
                }
                if (lvplayer >= ShareNetWork.levelrequire[5])//london
                {
                    sinvitelondon.SetActive(true);
                }
                if (lvplayer >= ShareNetWork.levelrequire[6])// monaco
                {
                    sinvitemonaco.SetActive(true);
                }
                DialogInvite.SetActive(true);
            }
            else
            {
                return;
            }
        }


        if (isinviteofflinefriend)
        {
            // The friend was offline: close the invite dialog, post a push notification with the
            // saved device id and room, and report success.
            isinviteofflinefriend = false;
            closeDialog();
            StartCoroutine(sendofffriend(deviceidofffriend, simpleofffriend));
            callmessage(VN.invitesuccessandwaitforyourfriendaccept);
        }
        if (isinvitesucess)
        {
            // The friend was online: close the dialog and report the invitation as sent.
            isinvitesucess = false;
            closeDialog();
            callmessage(VN.invitesuccessandwaitforyourfriendaccept);
        }
        if (isexceptioninvitefriend)
        {
            // Invite failure text from the server is shown; the invite dialog stays open.
            isexceptioninvitefriend = false;
            callmessage(messexceptioninvite);
        }
    }
    IEnumerator GetTextureOther(string uid, GameObject avatar)
    {
        // Same download as LoadAvatarFriend, except the image is loaded into the texture before
        // the sprite is created.
        WWW www = new WWW("https://graph.facebook.com/" + uid + "/picture?height=145&type=normal&width=145");
        yield return www;
        Texture2D textFbOther = new Texture2D(145, 145, TextureFormat.DXT1, false);
        www.LoadImageIntoTexture(textFbOther);

        UI2DSprite spriteRenderer = avatar.GetComponent<UI2DSprite>();
        spriteRenderer.sprite2D = Sprite.Create(textFbOther, spriteRenderer.sprite2D.rect, new Vector2(0.5f, 0.5f));

    }
    private string getStickImage(int idstick)
    {
        // Linear search of ShareNetWork.arrStick by id. The first match gives the sprite name;
        // with no match the name stays 1.
        string image = "1";
        for (int i = 0; i < ShareNetWork.arrStick.Count; i++)
        {
            if (idstick == ShareNetWork.arrStick[i].id)
            {
                image = ShareNetWork.arrStick[i].image;
                break;
            }
        }

        return image;
    }
    private void callmessage(string mess)
    {
        // Shows a text by setting MessagePublic's text and then raising its flag.
        MessagePublic.tvmessage = mess;
        MessagePublic.iscallmessage = true;
    }

    private string getnamesimpleid(int simpleid)
    {
        // Maps the room index from offlinefriend to the room name sent in the notification.
        // Indexes 0 to 6 have their own names, and any other value gets the last one.
        if (simpleid == 0)
        {
            return "Sydney maria bar";
        }
        else if (simpleid == 1)
        {
            return "Jakarta Volcano";
        }
        else if (simpleid == 2)
        {
            return "Moscow winter club";
        }
        else if (simpleid == 3)
        {
            return "Las Vegas full house";
        }
        else if (simpleid == 4)
        {
            return "Tokyo warrior hall";
        }
        else if (simpleid == 5)
        {
            return "London Pub";
        }
        else if (simpleid == 6)
        {
            return "Monaco Lounge";
        }
        return "ShangHai All In";
    }


    IEnumerator sendofffriend(string deviceidofffriend, int simpleid)
    {
        // Posts the sender's name, the friend's device id and the room name; the response is never
        // read.
        WWWForm post = new WWWForm();
        post.AddField("nguoigui", ShareNetWork.player.name);
        post.AddField("deviceId", deviceidofffriend);
        post.AddField("roomname", getnamesimpleid(simpleid));
        WWW www = new WWW("http://203.0.113.10:8080/WSMobile/webresources/notification/PushNotification", post);
        yield return www;

    }
    #region handler message
    //process message

    public virtual void onlinefriend()
    {
        // The listener callbacks store their payload and raise a flag; all UI work happens later
        // in Update.
        isinvitesucess = true;

    }

    public virtual void offlinefriend(string deviceid, int simple)
    {
        // Saves the device id and room index that sendofffriend needs.
        isinviteofflinefriend = true;
        deviceidofffriend = deviceid;
        simpleofffriend = simple;
    }

    public virtual void exceptioninvitefriend(string mess)
    {
        // Saves the server's failure text for Update to show.
        isexceptioninvitefriend = true;
        messexceptioninvite = mess;
    }
    //doneprofile
    public virtual void doneprofile(int userid, long moneymax, long moneyearn, long bestmoney, long totalball, long achi, int win, int total, int winconsec, int wtour, int ttour, long vip
     ,int numwinvietnam, int numwinchina, int numwinindia, int numwingerman, int numwinamerica)
    {
        // Stores the profile reply; isviewprofile makes the next Update fill the widgets.
        useridview = userid;
        nummoneymax = moneymax;
        nummoneyearn = moneyearn;
        numbestmoney = bestmoney;
        numtotalball = totalball;
        numachievement = achi;
        numwin = win;
        // numtotal is the received total, the divisor of the win rate shown in Update.
        numtotal = total;
        numwinconsec = winconsec;
        isviewprofile = true;
        numwintour = wtour;
        numtotaltour = ttour;
        this.vip = vip;
        // Win counts for modes 0 to 4 become badge counts through
        // ShareNetWork.getsohuyhieumodeplayer; only positive counts light a badge in Update.
        numdanhhieuvietnam = ShareNetWork.getsohuyhieumodeplayer(0, numwinvietnam);
        numdanhhieuchina = ShareNetWork.getsohuyhieumodeplayer(1, numwinchina);
        numdanhhieuindia = ShareNetWork.getsohuyhieumodeplayer(2, numwinindia);
        numdanhhieugerman = ShareNetWork.getsohuyhieumodeplayer(3, numwingerman);
        numdanhhieuamerica = ShareNetWork.getsohuyhieumodeplayer(4, numwinamerica);

    }

    //doneaddfriend
    public virtual void doneaddfriend(string mess)
    {
        // Handles the reply to both add and unfriend requests, since both set this object as the
        // add-friend listener.
        isaddfriend = true;
        messaddfriend = mess;
    }
    #endregion
}
