/*
 * Runs the login screen: it reads server settings over HTTP, connects through ShareNetWork, builds
 * login and register messages with myIO and sends them on the shared session, then loads the next
 * scene. Most listener callbacks just store their results in fields, and Update polls those fields
 * every frame to change the UI or switch scenes. Float timestamps, -1 when idle, drive the
 * debounces, delayed calls and timeouts in Update. State passes to other scenes through static
 * classes and PlayerPrefs. The loading panel relies on Unity calling Awake, then OnEnable, then
 * Start.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityPluginForWindowsPhone;
using System;
using Facebook;
using System.Text;
using LitJson;
using System.Xml.XPath;

/// <summary>
/// Each listener is registered on ShareNetWork.session.itsMessenger just before a login or register
/// message goes out, so replies reach this instance. Apart from the reconnect handlers, the
/// callbacks below only set flags and messages that Update handles on a later frame.
/// </summary>
public class LoginControl : MonoBehaviour, disvaolaiListner, loginListener , updateversionListener , registerListener,reconnectstartgameListener,reconnectstartgamecase2Listener,reconnectstartgamecase4Listener, dangnhaptrungListener
{
    /// <summary>
    /// Scene objects set in the inspector. DisButton and EnableButton toggle the BoxCollider on the
    /// sButton*, sTroGiup, sShare and sQuit objects, so each of those must carry one.
    /// </summary>
    public GameObject DialogLoginUser, ButtonLogin, DialogSignUp,
        LogoPublic,Note, NoteBut, sBack, sQuit, sBotton, sPivotBotton, DialogPlayOffline,
        ackcontrol, sButtonFace, sButtonUser, sButtonQuest, sButtonGoogle, sUserName, sPass, sRUserName,
        sRPass, sRRePass, PanelLoading,sFrameDialogReconnect,sDialogQuit,sTroGiup,sShare,sDialogUpdate,
        PanelBaotri,tvminbaotri, sButtonLogin, sButtonRegister;

    /// <summary>
    /// Filled in Awake from LanguageScene strings.
    /// </summary>
    public UILabel login, accountlogin, passlogin, remembertlogin, inputaccountherelogin, inputpasswordherelogin,
        register, accountregister, passwordregister, retypasswordgegister, inputaccounthereregister,
        inputpasswordhereregister, inputretypasswordhereregister,gamemode,entryfee50;

    /// <summary>
    /// vuagoiquest holds the last CallLoginQuest tap, for a 2-second debounce. timetocallloginquest
    /// holds the start of a server check, after which Update waits just over 1 second before
    /// calling doneaftercallloginquest. -1 means nothing is pending.
    /// </summary>
    private float timetocallloginquest = -1f, vuagoiquest = -1f;
    /// <summary>
    /// Same pair for the Facebook login: a debounce time and a deferred call to
    /// doneaftercallloginface.
    /// </summary>
    private float timetocallloginfacebook = -1f, vuagoiloginfb = -1f;
    /// <summary>
    /// Replaced by the link passed to doneupdateversion and opened by CallYesUpdate.
    /// </summary>
    private string linkupdate = "http://game-site.example/";
    private float logintime = -1f;
    /// <summary>
    /// Time of the last register attempt. CallRegister refuses a new one within 10 seconds of it.
    /// </summary>
    private float last_timeregister = -1f;
    /// <summary>
    /// last_timelogin starts the 23-second login timeout checked in Update. last_timereconnectyes
    /// starts the 20-second wait for a connection after doWWW succeeds.
    /// </summary>
    private float last_timelogin = -1f, last_timereconnectyes = -1f;

    /// <summary>
    /// Loaded from ShareNative prefs by sendInfofromPref and appended to login messages. OnEnable
    /// resets them to -1.
    /// </summary>
    private int tableidloadpref, touridloadpref, idtournamentpref;

    /// <summary>
    /// isreconnectyes waits for the connection after a reconnect. isNote mirrors the loginnote
    /// pref. isbaotri opens the baotri panel once. isvaolaidi and isvaoscenetournamentdi stop
    /// Update from loading the same scene twice.
    /// </summary>
    private bool isreconnectyes = false, isNote = false,isbaotri = false,isvaolaidi = false,isvaoscenetournamentdi = false;
    /// <summary>
    /// The device fields keep "no" unless Start can read SystemInfo. versioncode goes into the
    /// version string of login and register messages. cap and des are the text posted by CallShare.
    /// </summary>
    private string devicename = "no", devicemodel = "no", osname = "no", versioncode = "27", cap = VN.duongcohuyenao, des = VN.gamebiadinhcao;

    /// <summary>
    /// Set by exceptionRegister. Update shows messregisterexception and clears the flag.
    /// </summary>
    private bool isexceptionregister = false;
    /// <summary>
    /// True while the reconnect dialog is open because no session was available. Escape and
    /// CallQuit close that dialog before anything else.
    /// </summary>
    private bool isnotconnected = false;
    /// <summary>
    /// True while the user login dialog is open. Escape then returns through CallBack instead of
    /// opening the quit dialog.
    /// </summary>
    private bool iscallloginuser = false;
    /// <summary>
    /// Set by playwithuservirtual so that the scene load happens in Update.
    /// </summary>
    private bool isplayreconnectvirtualuser = false;

    /// <summary>
    /// Set by doneupdateversion. Update then disables input and shows the update dialog.
    /// </summary>
    private bool isupdateversion = false;
    /// <summary>
    /// Set by exceptionvaolai, or by GetTexture once the avatar is loaded. The success branch in
    /// Update also needs ShareNetWork.player to be non-null.
    /// </summary>
    private bool isLoginSucess = false;
    private bool isLoginException = false;
    /// <summary>
    /// Set by exceptionvaolai for Facebook logins, so the avatar download runs before success is
    /// shown.
    /// </summary>
    private bool isloadAvatar = false;
    /// <summary>
    /// These four record the last login style attempted. falsestylelogin clears all of them before
    /// a caller sets one, and the reconnect branch in Update replays whichever is true.
    /// </summary>
    private bool isLoginFace = false;
    private bool isloginuser = false;
    private bool isregister = false;
    private bool isloginquest = false;
    /// <summary>
    /// Armed in Start when a saved stylelogin exists. Update calls CallAutoLogin once the
    /// connection is live.
    /// </summary>
    private bool issansanglogin = false;
    /// <summary>
    /// True while the loading panel waits for the server settings read in Awake. Update clears it
    /// when they arrive or after 20 seconds.
    /// </summary>
    private bool ischuadocxongcong = false;
    /// <summary>
    /// Set by CallLoginFaceToServer after connectServer succeeds. Update sends the Facebook login
    /// message on the first frame where the session is connected.
    /// </summary>
    private bool isdangnhapfacebook = false;
    private string messExceptionLogin = null;
    private string messLoginSuccess = null;
    /// <summary>
    /// Filled from SystemInfo.deviceUniqueIdentifier in OnEnable and sent in every login and
    /// register message.
    /// </summary>
    private string iddevice;

    private string messregisterexception = null;

    /// <summary>
    /// Start time of auto-login. Update hides the loading panel 12 seconds later.
    /// </summary>
    private float last_autologin = -1f;
    /// <summary>
    /// Start of the 20-second wait for the server settings.
    /// </summary>
    private float last_doccong = -1f;

    public UILabel noconnection, doyouwantexitthegame, upateversion, baotrihethong;

    /// <summary>
    /// JSON asset holding the stick table, parsed in Awake.
    /// </summary>
    TextAsset srcstick;
    /// <summary>
    /// Android current activity. Awake uses it to call getStatusNetWork and getDevicePush.
    /// </summary>
    public AndroidJavaObject jo;
    /// <summary>
    /// Counts controldoWWW runs since the last good read. doWWW is started as a fallback only while
    /// the count is under 3.
    /// </summary>
    int numcheckreadport = 0;

    /// <summary>
    /// Facebook uid and name, kept from CallLoginFaceToServer until Update writes them into the
    /// login message.
    /// </summary>
    private string nickdangnhapface, namedangnhapface;

    /// <summary>
    /// Set by donedangnhaptrung. Update shows messdangnhaptrung and clears the flag.
    /// </summary>
    private bool isdangnhaptrung = false;
    private string messdangnhaptrung = null;

    /// <summary>
    /// Hides all three dialogs so that at most one shows. Callers open the dialog they want right
    /// after this call.
    /// </summary>
    void closedialog()
    {
        sFrameDialogReconnect.SetActive(false);
        sDialogQuit.SetActive(false);
        sDialogUpdate.SetActive(false);
    }

    /// <summary>
    /// Runs once per scene load. It queries the Android activity, loads the cue sprites and the
    /// stick table, applies the music and quality settings, fills the localized labels, and starts
    /// controldoWWW to read the server settings.
    /// </summary>
    void Awake()
    {
        // Needs the Android player. The Java methods are called for their side effects, and
        // nothing they return is read here.
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("getStatusNetWork");
        jo.Call("getDevicePush");
        getstick();
        ListAudio.numsound = new System.Collections.ArrayList();
        // Music defaults to on when the setting is missing. The "100" entry is queued on
        // ListAudio.numsound only when music is on.
        if (PlayerPrefs.GetString("settingmusic", "1").Equals("1"))
        {
            ShareNetWork.isMusic = true;
            ListAudio.numsound.Add("100");
        }
        else {
            ShareNetWork.isMusic = false;
        }

        // SystemInfo.systemMemorySize is in megabytes, so devices under 600 MB get quality level
        // 0.
        if (SystemInfo.systemMemorySize<600)
        {
            QualitySettings.SetQualityLevel(0);
        }
        Screen.fullScreen = true;
        ShareNetWork.oldthongtin = PlayerPrefs.GetString("oldthongtin", "0");
        ShareNetWork.oldkhuyenmai = PlayerPrefs.GetString("oldkhuyenmai", "0");
        // The stick list is built only while ShareNetWork.arrStick is null or empty, so later
        // scene loads skip the parse.
        if (ShareNetWork.arrStick == null || ShareNetWork.arrStick.Count == 0)
        {
            ShareNetWork.arrStick = new List<OStick>();
            srcstick = (TextAsset)Resources.Load("data_stick", typeof(TextAsset));
            JsonData jsons = JsonMapper.ToObject(srcstick.text);
            // Each element of the "stick" array becomes one OStick. The name comes from the key
            // named by ShareNetWork.paramnamelanguage, so each entry needs a name key per
            // language. The numbers are stored as strings, and Convert.ToInt16 throws for values
            // outside the Int16 range.
            for (int i = 0; i < jsons["stick"].Count; i++)
            {
                int id = Convert.ToInt16(jsons["stick"][i]["id"].ToString());
                String name = jsons["stick"][i][ShareNetWork.paramnamelanguage].ToString();
                // money and jewel are parsed as Int32 and then widened to long.
                long money = Convert.ToInt32(jsons["stick"][i]["money"].ToString());
                long jewel = Convert.ToInt32(jsons["stick"][i]["jewel"].ToString());
                string image = jsons["stick"][i]["image"].ToString();
                int sucmanh = Convert.ToInt16(jsons["stick"][i]["sucmanh"].ToString());
                int duongdan = Convert.ToInt16(jsons["stick"][i]["duongdan"].ToString());
                int doxoay = Convert.ToInt16(jsons["stick"][i]["doxoay"].ToString());
                int level = Convert.ToInt16(jsons["stick"][i]["level"].ToString());
                ShareNetWork.arrStick.Add(new OStick(id, name, money, jewel, image, sucmanh, duongdan, doxoay, level));
            }
        }

        noconnection.text = LanguageScene.noconnection;
        doyouwantexitthegame.text = LanguageScene.doyouwantexitthegame;
        upateversion.text = LanguageScene.upateversion;
        baotrihethong.text = LanguageScene.baotrihethong;

        // ischuadocxongcong is decided from the old ShareNetWork.isdoccongxong, before it is reset
        // below. The loading panel therefore blocks input only if the settings were never read,
        // but they are read again in either case.
        ischuadocxongcong = false;

        if (!ShareNetWork.isdoccongxong)
        {
            ischuadocxongcong = true;
            last_doccong = Time.time;
            PanelLoading.SetActive(true);
            DisButton();
            
        }

        login.text = LanguageScene.login;
        accountlogin.text = LanguageScene.account;
        passlogin.text = LanguageScene.password;
        remembertlogin.text = LanguageScene.remembertlogin;

        register.text = LanguageScene.register;
        accountregister.text = LanguageScene.account;
        passwordregister.text = LanguageScene.password;
        retypasswordgegister.text = LanguageScene.retypepass;

        inputaccounthereregister.text = LanguageScene.inputaccounthere;
        inputpasswordhereregister.text = LanguageScene.inputpasswordhere;
        inputretypasswordhereregister.text = LanguageScene.inputpasswordhere;
        //intable scene
        gamemode.text = LanguageScene.gamemode;
        entryfee50.text = LanguageScene.entryfee50;

        //dialog login
        inputaccountherelogin.text = LanguageScene.inputaccounthere;
        inputpasswordherelogin.text = LanguageScene.inputpasswordhere;

        // Both flags are cleared before controldoWWW starts. Readers see the settings as unread
        // until controldoWWW sets isdoccongxong again.
        ShareNetWork.isdoccongxong = false;
        ShareNetWork.isloadcompleteluatchoi = false;
        StartCoroutine(controldoWWW());
    }

    /// <summary>
    /// Loads every sprite under the Resources folder "Cue" into the static table once. Later calls
    /// do nothing while the table is non-null.
    /// </summary>
    public void getstick()
    {
        if (PublicControl.StickTable == null)
        {
            PublicControl.StickTable = Resources.LoadAll<Sprite>("Cue");
        }
    }

    /// <summary>
    /// POSTs for the server settings. The reply is '|'-separated groups of ':'-separated values.
    /// For "h:2000|5:10|..." defIP becomes "h", the port 2000, moneysimple[0] 5000 and
    /// moneysimple[1] 10000. Groups 1 to 3 are multiplied by 1000, while group 4 is copied as is
    /// into numgetluckybox. Each target array must hold at least as many values as its group.
    /// </summary>
    IEnumerator controldoWWW()
    {
        // Until the reply arrives, the port is the last saved value, or 1919 when none was saved.
        ShareNetWork.port = PlayerPrefs.GetInt("_port",1919);
        
        numcheckreadport++;
        string url = "http://203.0.113.10:8082/WSMobile/webresources/ranking/readContent2";
        WWWForm post = new WWWForm();
        // ShareNative.cacheid is incremented before use, and the new value is posted as "id", so
        // each request carries a different id.
        post.AddField("id", ShareNative.cacheid += 1);
        WWW www = new WWW(url,post);
        yield return www;

        if (www != null && www.text != null && !www.text.Equals(string.Empty))
        {
            String data = www.text;
            numcheckreadport = 0;
            ShareNetWork.defIP = data.Split('|')[0].Split(':')[0].Trim();
            ShareNetWork.port = int.Parse(data.Split('|')[0].Split(':')[1]);
            // The port is saved so that the next launch and checkWWWbeforelogin start from it.
            PlayerPrefs.SetInt("_port", ShareNetWork.port);
            for (int i = 0; i < data.Split('|')[1].Split(':').Length; i++)
            {
                ShareNetWork.moneysimple[i] = int.Parse(data.Split('|')[1].Split(':')[i]) * 1000;
            }
            for (int i = 0; i < data.Split('|')[2].Split(':').Length; i++)
            {
                ShareNetWork.moneytour[i] = int.Parse(data.Split('|')[2].Split(':')[i]) * 1000;
            }
            for (int i = 0; i < data.Split('|')[3].Split(':').Length; i++)
            {
                ShareNetWork.moneyresultchungkettour[i] = int.Parse(data.Split('|')[3].Split(':')[i]) * 1000;
            }
            for (int i = 0; i < data.Split('|')[4].Split(':').Length; i++)
            {
                ShareNative.numgetluckybox[i] = int.Parse(data.Split('|')[4].Split(':')[i]);
            }
            // connectServer runs only when ShareNetWork.IsConnected() is true. isdoccongxong is
            // set either way, which ends the loading wait in Update.
            if (ShareNetWork.IsConnected())
            {
                ShareNetWork.connectServer();
            }
            ShareNetWork.isdoccongxong = true;
        }else if (numcheckreadport < 3)
        {
            // On an empty reply doWWW is tried instead. It reads the same settings and then calls
            // connectServer itself.
            StartCoroutine(doWWW());
        }
    }

    /// <summary>
    /// Runs after OnEnable. It clears notification state and reads the device strings. Auto-login
    /// is armed only while ShareNetWork.isBackLogin is false, and Start sets that flag to true at
    /// the end, so later visits to this scene skip auto-login.
    /// </summary>
    void Start()
    {
        Provider.setprovider(provider.CHPlay);
        issansanglogin = false;
        isdangnhaptrung = false;
        isdangnhapfacebook = false;
        last_autologin = -1f;
        ShareNetWork.isshowdialognotification = false;
        ShareNetWork.iscalldrawiconpublicinvite = false;
        ShareNetWork.iscontentdialognotification = string.Empty;
        ShareNetWork.linkdialognotification = string.Empty;
        // If SystemInfo throws, the "no" defaults stay in place.
        try
        {
            devicename = SystemInfo.deviceName;
            devicemodel = SystemInfo.deviceModel;
            osname = SystemInfo.operatingSystem;
        }
        catch (Exception){ }

        // A positive stylelogin was saved by an earlier login. The loading panel blocks input
        // until Update fires CallAutoLogin after connecting, or until 12 seconds pass.
        if (PlayerPrefs.GetInt("stylelogin") > 0 && !ShareNetWork.isBackLogin)
        {
            issansanglogin = true;
            PanelLoading.SetActive(true);
            DisButton();
            last_autologin = Time.time;
        }
        isbaotri = false;
        ShareNetWork.isBackLogin = true;
    }

    void OnDisable()
    {
        ShareNetWork.icurrscene = 1;
    }

    /// <summary>
    /// On pause, the TCP part of the session is dropped through setnullTCP. Resuming does nothing
    /// here.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        if(pauseStatus && ShareNetWork.session != null)
            ShareNetWork.session.setnullTCP();
    }

    /// <summary>
    /// Resets every per-attempt timer and flag, and clears the shot and ball data left in
    /// ShareNetWork by an earlier game. It then restores the form from PlayerPrefs and slides the
    /// bottom bar into place. If ShareNetWork.iSettingLogin was set before returning here, the
    /// matching login starts at once.
    /// </summary>
    void OnEnable()
    {
        timetocallloginquest = vuagoiquest = -1f;
        timetocallloginfacebook = vuagoiloginfb = -1f;
        ShareNetWork.resetpck();
        // Clearing numvaolai and iswaitvaolai keeps Update from reloading GamePlayScene with stale
        // reconnect data.
        if (ShareNetWork.player != null)
        {
            ShareNetWork.player.numvaolai = 0;
            ShareNetWork.player.iswaitvaolai = false;
        }
        ShareNative.textFb2 = null;
        ShareNative.textFbOther = null;
        ShareNetWork.vaoscenetournament = false;

        ShareNetWork.newarc = null;
        ShareNetWork.newpos = null;
        ShareNetWork.reconnewarc = null;
        ShareNetWork.reconnewpos = null;

        ShareNetWork.sposx = null;
        ShareNetWork.sposy = null;
        ShareNetWork.singame = null;
        ShareNetWork.guigoitin5roi = false;
        ShareNetWork.startgamenum = -1;

        Messenger.resetvalue();
        logintime = Time.time;
        last_timereconnectyes = -1f;
        iddevice = SystemInfo.deviceUniqueIdentifier;
        ListAudio.numsound.Add("10");
        ListAudio.volumebackground = 0.5f;
        
        last_timeregister = -1f;
        tableidloadpref = -1;
        touridloadpref = -1;
        idtournamentpref = -1;
        last_timelogin = -1f;
        isreconnectyes = false;

        isLoginSucess = false;
        isupdateversion = false;
        isLoginException = false;


        ShareNetWork.isLogin = false;
        ShareNetWork.isshowinvitefriend = false;
        ShareNetWork.isinvitecommit = false;
        ShareNetWork.isvuacongtieninvite = false;
        ShareNetWork.datainvitefriend = string.Empty;

        ShareNetWork.virtualuser = false;
        ShareNetWork.tourmaster = 0;



        isexceptionregister = false;
        isloadAvatar = false;
        isLoginFace = false;
        isvaolaidi = false;
        isvaoscenetournamentdi = false;

        isloginuser = false;
        isregister = false;
        iscallloginuser = false;

        isnotconnected = false;

        isplayreconnectvirtualuser = false;

        ShareNetWork.iApps = 0;
        ShareNetWork.addxp = 0;

        // This runs before Start, which may show the loading panel again for auto-login.
        PanelLoading.SetActive(false);
        EnableButton();
        // iSettingLogin uses its own numbering: 1 is Facebook, 2 opens the user dialog and 3 is
        // CallLoginQuest. The stylelogin pref uses 1 for Facebook, 2 for quest and 3 for user.
        // iSettingLogin is reset to 0 so the request runs once.
        if (ShareNetWork.isBackLogin && ShareNetWork.iSettingLogin > 0)
        {
            if (ShareNetWork.iSettingLogin == 1)
            {
                CallLoginFace();
            }
            else if (ShareNetWork.iSettingLogin == 2)
            {
                CallDialogLoginUser();
            }
            else if (ShareNetWork.iSettingLogin == 3)
            {
                CallLoginQuest();
            }
            else if (ShareNetWork.iSettingLogin == 4)
            {
            }
            ShareNetWork.iSettingLogin = 0;

        }

        // The offline game count and the money owed for it survive restarts in PlayerPrefs. The
        // money is stored as a string and must parse as an Int32.
        ShareNetWork.numplayofflinenotlogin = PlayerPrefs.GetInt("numplayofflinenotlogin",0);
        ShareNetWork.moneyusingplayoffline = Convert.ToInt32(PlayerPrefs.GetString("moneyusingplayoffline", "0"));

        // loginnote 1 means the credentials are remembered: Note shows, NoteBut hides, and the
        // success branch saves the fields.
        if (PlayerPrefs.GetInt("loginnote") == 1)
        {
            isNote = true;
            Note.SetActive(true);
            NoteBut.SetActive(false);
        }
        else
        {
            Note.SetActive(false);
            NoteBut.SetActive(true);
            isNote = false;
        }

        if (!PlayerPrefs.GetString("loginname").Equals(String.Empty))
        {
            sUserName.GetComponent<UIInput>().value = PlayerPrefs.GetString("loginname");
        }
        if (!PlayerPrefs.GetString("loginpass").Equals(String.Empty))
        {
            sPass.GetComponent<UIInput>().value = PlayerPrefs.GetString("loginpass");
        }
        // Tweens sBotton to sPivotBotton's position over 1 second.
        iTween.MoveTo(sBotton, new Vector3(sPivotBotton.transform.position.x, sPivotBotton.transform.position.y, sPivotBotton.transform.position.z), 1f);
    }

    /// <summary>
    /// Clears every login style flag so that the caller's choice is the only one set. The reconnect
    /// replay in Update depends on that.
    /// </summary>
    void falsestylelogin()
    {
        isloginquest = false;
        isLoginFace = false;
        isloginuser = false;
        isregister = false;
    }

    /// <summary>
    /// Repeats the saved style: 1 is Facebook, 2 is CallLoginQuest, 3 is the stored user and
    /// password. A style-3 save without both stored fields releases the UI. Any other value leaves
    /// the panel to the 12-second timeout in Update.
    /// </summary>
    void CallAutoLogin()
    {
        if (PlayerPrefs.GetInt("stylelogin") == 1)
        {
            CallLoginFace();
        } else if (PlayerPrefs.GetInt("stylelogin") == 2)
        {
            CallLoginQuest();
        } else if (PlayerPrefs.GetInt("stylelogin") == 3)
        {
            if (!PlayerPrefs.GetString("loginname").Equals(String.Empty) && !PlayerPrefs.GetString("loginpass").Equals(String.Empty))
                CallLoginToServer(PlayerPrefs.GetString("loginname"), PlayerPrefs.GetString("loginpass"));
            else
            {
                EnableButton();
                PanelLoading.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Sends a message of type 1 holding only kind byte 1 and the version string, after the
    /// 2-second delay in CallSendMessenger. Without a session it opens the reconnect dialog;
    /// without network it shows an error.
    /// </summary>
    void CallLayCong()
    {
        if (ShareNetWork.IsConnected())
        {
            if (ShareNetWork.session != null && !ShareNetWork.disconnect)
            {
                Messenger.chuanhangoilogin = true;
                Messenger.dangxulygoilogin = false;
                Messenger.luugoi55lai = false;
                Messenger.thoigianluulai55 = -1;
                Message mes = new Message(1);
                myIO.writeByte(1, mes);
                // The version string is the channel's text before its first ':', or the whole
                // channel if it has none, then ':', versioncode, '#' and the build value. For
                // channel "x:y" and versioncode "27" it starts "x:27#".
                myIO.writeString(((ShareNetWork.channel.Split(':').Length > 1) ? ShareNetWork.channel.Split(':')[0] : ShareNetWork.channel) + ":" + versioncode + "#" + channelCode.phienbanbuild, mes);
                StartCoroutine(CallSendMessenger(mes));
            }
            else
            {
                isnotconnected = true;
                PanelLoading.SetActive(false);
                closedialog();
                sFrameDialogReconnect.SetActive(true);
            }
        }
        else
        {
            PublicControl.tvmessage = VN.chuaketnoimangvuilongketnoidesudung;
            PublicControl.iscallmessage = true;
            EnableButton();
            PanelLoading.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // The Facebook login is sent from here rather than from CallLoginFaceToServer, so it waits
        // for a frame where the session is connected and not disconnected. The flag is cleared
        // first so the message goes out once. This branch takes the whole frame, so the timers and
        // flags below wait for the next one.
        if(isdangnhapfacebook && ShareNetWork.isConnect && !ShareNetWork.disconnect)
        {
            isdangnhapfacebook = false;
            Messenger.chuanhangoilogin = true;
            Messenger.dangxulygoilogin = false;
            Messenger.luugoi55lai = false;
            Messenger.thoigianluulai55 = -1;
            Message mes = new Message(1);
            // Kind byte 0 marks the Facebook login. The same device, language, id and push fields
            // follow, then the Facebook uid and name in place of user and password.
            myIO.writeByte(0, mes);
            myIO.writeString(((ShareNetWork.channel.Split(':').Length > 1) ? ShareNetWork.channel.Split(':')[0] : ShareNetWork.channel) + ":" + versioncode + "#" + channelCode.phienbanbuild, mes);
            myIO.writeString("androideng:" + devicename + ":" + devicemodel + ":" + osname, mes);
            myIO.writeString(ShareNetWork.paramlanguage, mes);
            myIO.writeByte(0, mes);
            myIO.writeString(iddevice, mes);
            myIO.writeString(ShareNetWork.devicepush, mes);
            myIO.writeString(nickdangnhapface, mes);
            myIO.writeString(namedangnhapface, mes);
            sendInfofromPref(mes);
            // The listeners are set now, and the send comes 2 seconds later through
            // CallSendMessenger.
            ShareNetWork.session.itsMessenger.setLoginListener(this);
            ackcontrol.SetActive(true);
            ShareNetWork.session.itsMessenger.setUpdateVersionListener(this);
            ShareNetWork.session.itsMessenger.setDisVaoLaiListener(this);
            ShareNetWork.session.itsMessenger.setReConnectStartGameListener(this);
            ShareNetWork.session.itsMessenger.setReConnectStartGameCase4Listener(this);
            ShareNetWork.session.itsMessenger.setReConnectStartGameCase2Listener(this);
            ShareNetWork.session.itsMessenger.setDangNhapTrungListener(this);
            StartCoroutine(CallSendMessenger(mes));
        }
        else
        {
            // Deferred logins: after CallCheckServer starts, Update waits just over 1 second
            // before building the message.
            if(timetocallloginquest > 0 && Time.time - timetocallloginquest > 1f)
            {
                timetocallloginquest = -1f;
                doneaftercallloginquest();
            }
            if(timetocallloginfacebook > 0 && Time.time - timetocallloginfacebook > 1f)
            {
                timetocallloginfacebook = -1f;
                doneaftercallloginface();
            }
            // The server settings have arrived, so the loading panel shown in Awake is released.
            if (ShareNetWork.isdoccongxong && ischuadocxongcong)
            {
                ischuadocxongcong = false;
                PanelLoading.SetActive(false);
                EnableButton();
            }
            // After 20 seconds without settings, the user can act anyway.
            if (Time.time - last_doccong > 20f && !ShareNetWork.isdoccongxong && ischuadocxongcong)
            {
                last_doccong = Time.time;
                ischuadocxongcong = false;
                PanelLoading.SetActive(false);
                EnableButton();
            }
            // Auto-login runs once, and only after the connection is live.
            if (issansanglogin && !ShareNetWork.disconnect && ShareNetWork.isConnect)
            {
                issansanglogin = false;
                CallAutoLogin();
            }
            // Caps the auto-login panel at 12 seconds. It only hides the panel and re-enables
            // input; it does not cancel a request.
            if(last_autologin > 0f && Time.time - last_autologin > 12f)
            {
                last_autologin = -1f;
                PanelLoading.SetActive(false);
                EnableButton();
            }
            // If no connection came within 20 seconds of a reconnect, the dialogs close and input
            // is released.
            if (isreconnectyes && Time.time - last_timereconnectyes > 20f)
            {
                last_timereconnectyes = -1;
                isreconnectyes = false;
                closedialog();
                EnableButton();
                PanelLoading.SetActive(false);
            }

            // After a successful reconnect, this replays the attempt named by the style flags.
            // Registration reads the form fields again, and user login uses the stored name and
            // password.
            if (ShareNetWork.isConnect && isreconnectyes)
            {
                isreconnectyes = false;
                isnotconnected = false;
                sFrameDialogReconnect.SetActive(false);
                PanelLoading.SetActive(false);
                if (isregister)
                {
                    CallRegisterToServer(sRUserName.GetComponent<UIInput>().value.ToString(), sRPass.GetComponent<UIInput>().value.ToString(), sRRePass.GetComponent<UIInput>().value.ToString());
                }
                else if (isLoginFace)
                {
                    CallLoginFace();
                }
                else if (isloginquest)
                {
                    CallLoginQuest();
                }
                else if (isloginuser)
                {
                    if (!PlayerPrefs.GetString("loginname").Equals(String.Empty) && !PlayerPrefs.GetString("loginpass").Equals(String.Empty))
                        CallLoginToServer(PlayerPrefs.GetString("loginname"), PlayerPrefs.GetString("loginpass"));
                    else
                    {
                        EnableButton();
                        PanelLoading.SetActive(false);
                    }
                }
            }
            
            // Login timeout: 23 seconds after a login or register request with no answer. The UI
            // is released, but if the session is marked disconnected, the buttons are disabled
            // again under the reconnect dialog.
            if (last_timelogin > 0 && Time.time - last_timelogin > 23)
            {
                last_timelogin = -1f;
                
                closedialog();
                EnableButton();
                PanelLoading.SetActive(false);
                if (ShareNetWork.disconnect)
                {
                    DisButton();
                    sFrameDialogReconnect.SetActive(true);
                }
                else
                {
                    EnableButton();
                }
            }
            
            // Shown once per scene instance when ShareNetWork.baotri is 1. The buttons stay
            // disabled, and the Escape quit dialog is skipped while baotri holds.
            if (ShareNetWork.baotri == 1 && !isbaotri)
            {
                isbaotri = true;
                DisButton();
                PanelLoading.SetActive(false);
                // The label text is ShareNetWork.timebaotri followed by VN.phutnua.
                tvminbaotri.GetComponent<UILabel>().text = ShareNetWork.timebaotri + VN.phutnua;
                PanelBaotri.SetActive(true);
            }

            // Rejoining a game needs three things: donevaolai must have set iswaitvaolai, a
            // reconnect callback must have set numvaolai and ssl, and ssl must equal this player's
            // nick. isvaolaidi keeps the load to one.
            if (ShareNetWork.player != null && ShareNetWork.player.iswaitvaolai && !isvaolaidi && ShareNetWork.player.numvaolai != 0 && ShareNetWork.ssl != null && ShareNetWork.ssl.Equals(ShareNetWork.player.nick))
            {
                isvaolaidi = true;
                ShareNetWork.isLogin = true;
                // Facebook logins also start the avatar download before the scene changes.
                if (isLoginFace)
                {
                    StartCoroutine(GetTexture(ShareNetWork.player.nick, 128, 128));
                }
                LoadingControl.vaoscene = true;
                LoadingControl.vaosceneluon = true;
                ShareNetWork.timevaogameplay = Time.time;
                AutoFade.LoadLevel("GamePlayScene", 0.5f, .2f, Color.clear);
            }
            else
            {
                // Loads the Tournament scene once while ShareNetWork.vaoscenetournament is true
                // and a player exists.
                if(ShareNetWork.player != null && ShareNetWork.vaoscenetournament && !isvaoscenetournamentdi)
                {
                    isvaoscenetournamentdi = true;
                    AutoFade.LoadLevel("Tournament", 0.5f, .2f, Color.clear);
                }
                else
                {
                    // Game set up by playwithuservirtual. The offline loader flags are set before
                    // the fade starts.
                    if (isplayreconnectvirtualuser)
                    {
                        isplayreconnectvirtualuser = false;
                        ShareNetWork.isLogin = true;

                        OfflineVirUserLoadingControl.vaoscene = true;
                        OfflineVirUserLoadingControl.vaosceneluon = true;
                        AutoFade.LoadLevel("GamePlayVirUserComputerScene", 0.5f, .2f, Color.clear);
                    }
                    else
                    {
                        // From here the flags are checked in order on each frame. A login error
                        // wins over success, and success wins over the avatar step.
                        if (isupdateversion)
                        {
                            isupdateversion = false;
                            PanelLoading.SetActive(false);
                            DisButton();
                            closedialog();
                            sDialogUpdate.SetActive(true);
                        }

                        // A register error also clears the login timeout, so the 23-second reset
                        // does not fire later.
                        if (isexceptionregister)
                        {
                            isexceptionregister = false;
                            last_timelogin = -1f;
                            EnableButton();
                            PublicControl.tvmessage = messregisterexception;
                            PublicControl.iscallmessage = true;
                        }
                        // This also clears isLoginException, so the same frame shows
                        // messdangnhaptrung and no second error.
                        if(isdangnhaptrung)
                        {
                            isLoginException = false;
                            last_timelogin = -1f;
                            isdangnhaptrung = false;
                            EnableButton();
                            PanelLoading.SetActive(false);
                            PublicControl.tvmessage = messdangnhaptrung;
                            PublicControl.iscallmessage = true;
                        }
                        if (isLoginException)
                        {
                            isLoginException = false;
                            last_timelogin = -1f;
                            EnableButton();
                            PanelLoading.SetActive(false);
                            PublicControl.tvmessage = messExceptionLogin;
                            PublicControl.iscallmessage = true;
                        }
                        else if (isLoginSucess && ShareNetWork.player != null)
                        {
                            // Login success. It saves remembered credentials, records stylelogin 3
                            // for user logins and settles the offline debt. It then empties the
                            // forms and leaves for the help scene on the first run, or for the
                            // menu otherwise.
                            sDialogQuit.SetActive(false);
                            if (isNote)
                            {
                                PlayerPrefs.SetString("loginname", sUserName.GetComponent<UIInput>().value.ToString());
                                PlayerPrefs.SetString("loginpass", sPass.GetComponent<UIInput>().value.ToString());
                            }
                            if (isloginuser)
                            {
                                isloginuser = false;
                                PlayerPrefs.SetInt("stylelogin", 3);
                            }

                            // Money used offline is deducted once the server player exists. With
                            // moneys 100 and 150 owed, the result is -50, which is clamped to 0.
                            // The new total goes out as a type 79 message over UDP, and the
                            // offline counters are reset in memory and in PlayerPrefs.
                            if (ShareNetWork.moneyusingplayoffline > 0)
                            {
                                ShareNetWork.player.moneys -= ShareNetWork.moneyusingplayoffline;
                                if (ShareNetWork.player.moneys < 0)
                                    ShareNetWork.player.moneys = 0;

                                Message mes = new Message(79);
                                myIO.writeInt(ShareNetWork.player.userid, mes);
                                myIO.writeLong(ShareNetWork.player.moneys, mes);
                                ShareNetWork.session.sendMessageUDP(mes, 1);

                                ShareNetWork.moneyusingplayoffline = 0;
                                ShareNetWork.numplayofflinenotlogin = 0;
                                PlayerPrefs.SetInt("numplayofflinenotlogin", ShareNetWork.numplayofflinenotlogin);
                                PlayerPrefs.SetString("moneyusingplayoffline", ""+ShareNetWork.moneyusingplayoffline);
                            }
                            sUserName.GetComponent<UIInput>().value = "";
                            sPass.GetComponent<UIInput>().value = "";
                            sRUserName.GetComponent<UIInput>().value = "";
                            sRPass.GetComponent<UIInput>().value = "";
                            sRRePass.GetComponent<UIInput>().value = "";
                            EnableButton();

                            ButtonLogin.SetActive(true);
                            sQuit.SetActive(true);
                            sTroGiup.SetActive(true);
                            DialogLoginUser.SetActive(false);
                            DialogSignUp.SetActive(false);
                            sBack.SetActive(false);

                            isLoginSucess = false;

                            // chaygamelandau is set before the help scene loads, so later logins
                            // go to the menu. goivaomenu is the fallback if the load throws.
                            if(PlayerPrefs.GetInt("chaygamelandau",0) == 0)
                            {
                                try
                                {
                                    PlayerPrefs.SetInt("chaygamelandau", 1);
                                    PanelLoading.SetActive(true);
                                    AutoFade.LoadLevel("GamePlayHelpScene", 0.5f, .2f, Color.clear);
                                }
                                catch (Exception)
                                {
                                    goivaomenu();
                                }
                            }
                            else
                            {
                                goivaomenu();
                            }
                        }
                        else if (isloadAvatar)
                        {
                            // Avatar step for Facebook. GetTexture sets isLoginSucess when done,
                            // and the success branch runs on a later frame.
                            isloadAvatar = false;
                            if (isLoginFace)
                            {
                                StartCoroutine(GetTexture(ShareNetWork.player.nick, 128, 128));
                            }
                        }
                        else
                        {
                            // Escape closes the innermost state first: the reconnect dialog, then
                            // the login or sign-up dialog. Otherwise it opens the quit dialog,
                            // unless baotri is 1.
                            if (Input.GetKeyDown(KeyCode.Escape))
                            {
                                if (isnotconnected)
                                {
                                    isnotconnected = false;
                                    sFrameDialogReconnect.SetActive(false);
                                    EnableButton();
                                }
                                else if (iscallloginuser || isregister)
                                {
                                    iscallloginuser = false;
                                    isregister = false;
                                    CallBack();
                                }
                                else
                                {
                                    if (ShareNetWork.baotri == 1)
                                        return;
                                    DisButton();
                                    closedialog();
                                    sDialogQuit.SetActive(true);
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Queues messLoginSuccess from doneLogin for display through PublicControl, sets
    /// ShareNetWork.iGameOver to 2 and loads the "Game" scene.
    /// </summary>
    void goivaomenu()
    {
        PanelLoading.SetActive(false);
        PublicControl.tvmessage = messLoginSuccess;
        PublicControl.iscallmessage = true;
        ShareNetWork.iGameOver = 2;
        AutoFade.LoadLevel("Game", 0.5f, .2f, Color.clear);
    }

    /// <summary>
    /// Fetches the profile picture for uid from the Facebook Graph API into ShareNative.textFb2.
    /// The texture is created at w by h, but LoadImageIntoTexture resizes it to the downloaded
    /// image. isLoginSucess is set only after this step, so the menu opens with the avatar in
    /// place.
    /// </summary>
    IEnumerator GetTexture(string uid, int w, int h)
    {
        WWW www = new WWW("https://graph.facebook.com/" + uid + "/picture?height=145&type=normal&width=145");
        yield return www;
        ShareNative.textFb2 = new Texture2D(w, h, TextureFormat.RGB24, false);
        www.LoadImageIntoTexture(ShareNative.textFb2);
        isLoginSucess = true;
    }

    /// <summary>
    /// Button handler that sends the user dialog's name and password.
    /// </summary>
    public void CallLogin()
    {
        ListAudio.numsound.Add("3");
        DisButton();
        CallLoginToServer(sUserName.GetComponent<UIInput>().value.ToString(), sPass.GetComponent<UIInput>().value.ToString());
    }
    /// <summary>
    /// Builds a type 1 message with kind byte 1. It carries the version string, device string,
    /// language, a zero byte, device id and push id, then the user id and password, then the four
    /// pref ints. The send comes 2 seconds later, and the 23-second timeout starts now.
    /// </summary>
    public void CallLoginToServer(string uid, string pass)
    {
        ListAudio.numsound.Add("3");
        last_timelogin = Time.time;
        falsestylelogin();
        isloginuser = true;
        DisButton();
        // Without a live session the reconnect dialog opens, where CallYesReconnect can retry.
        // When IsConnected is false, an error message is shown instead.
        if (ShareNetWork.IsConnected())
        {
            if (ShareNetWork.session != null && !ShareNetWork.disconnect)
            {
                PanelLoading.SetActive(true);
                Messenger.chuanhangoilogin = true;
                Messenger.dangxulygoilogin = false;
                Messenger.luugoi55lai = false;
                Messenger.thoigianluulai55 = -1;
                Message mes = new Message(1);
                myIO.writeByte(1, mes);
                myIO.writeString(((ShareNetWork.channel.Split(':').Length > 1) ? ShareNetWork.channel.Split(':')[0] : ShareNetWork.channel) + ":" + versioncode + "#" + channelCode.phienbanbuild, mes);
                myIO.writeString("androideng:" + devicename + ":" + devicemodel + ":" + osname, mes);
                myIO.writeString(ShareNetWork.paramlanguage, mes);
                myIO.writeByte(0, mes);
                myIO.writeString(iddevice, mes);
                myIO.writeString(ShareNetWork.devicepush, mes);
                myIO.writeString(uid, mes);
                myIO.writeString(pass, mes);
                sendInfofromPref(mes);
                ShareNetWork.session.itsMessenger.setLoginListener(this);
                ackcontrol.SetActive(true);
                ShareNetWork.session.itsMessenger.setUpdateVersionListener(this);
                ShareNetWork.session.itsMessenger.setDisVaoLaiListener(this);
                ShareNetWork.session.itsMessenger.setReConnectStartGameListener(this);
                ShareNetWork.session.itsMessenger.setReConnectStartGameCase4Listener(this);
                ShareNetWork.session.itsMessenger.setReConnectStartGameCase2Listener(this);
                ShareNetWork.session.itsMessenger.setDangNhapTrungListener(this);
                StartCoroutine(CallSendMessenger(mes));
            }
            else
            {
                isnotconnected = true;
                PanelLoading.SetActive(false);
                closedialog();
                sFrameDialogReconnect.SetActive(true);
            }
        }
        else
        {
            PublicControl.tvmessage = VN.chuaketnoimangvuilongketnoidesudung;
            PublicControl.iscallmessage = true;
            EnableButton();
            PanelLoading.SetActive(false);
        }
    }

    /// <summary>
    /// Delays the TCP send by 2 seconds. ShareNetWork.session is read when the wait ends, not when
    /// the message was built.
    /// </summary>
    IEnumerator CallSendMessenger(Message message)
    {
        yield return new WaitForSeconds(2f);
        ShareNetWork.session.sendMessageTCP(message);
    }

    /// <summary>
    /// Allows one register attempt per 10 seconds. After an attempt at t=100, a tap at t=105 shows
    /// the wait message and one at t=111 goes through. isregister is set even when throttled, so
    /// Escape and reconnect treat sign-up as active.
    /// </summary>
    public void CallRegister()
    {
        ListAudio.numsound.Add("3");
        falsestylelogin();
        isregister = true;
        if (last_timeregister == -1 || (last_timeregister > 0 && Time.time - last_timeregister > 10))
        {
            last_timeregister = Time.time;
            last_timelogin = Time.time;
            DisButton();
            CallRegisterToServer(sRUserName.GetComponent<UIInput>().value.ToString(), sRPass.GetComponent<UIInput>().value.ToString(), sRRePass.GetComponent<UIInput>().value.ToString());
        }
        else
        {
            EnableButton();
            PublicControl.tvmessage = VN.vuilongthuchienlaithaotacsau10s;
            PublicControl.iscallmessage = true;
        }

    }
    /// <summary>
    /// The type 3 message has no zero byte after the language, adds the repeated password and
    /// carries no pref ints. It is sent at once, without the 2-second delay. It also registers the
    /// register listener so that exceptionRegister can report errors.
    /// </summary>
    public void CallRegisterToServer(string uid, string pass, string repass)
    {
        if (ShareNetWork.IsConnected())
        {
            if (ShareNetWork.session != null && !ShareNetWork.disconnect)
            {
                Message mes = new Message(3);
                myIO.writeByte(0, mes);
                myIO.writeString(((ShareNetWork.channel.Split(':').Length > 1) ? ShareNetWork.channel.Split(':')[0] : ShareNetWork.channel) + ":" + versioncode + "#" + channelCode.phienbanbuild, mes);
                myIO.writeString("androideng:" + devicename + ":" + devicemodel + ":" + osname, mes);
                myIO.writeString(ShareNetWork.paramlanguage, mes);
                myIO.writeString(iddevice, mes);
                myIO.writeString(ShareNetWork.devicepush, mes);
                myIO.writeString(uid, mes);
                myIO.writeString(pass, mes);
                myIO.writeString(repass, mes);
                ShareNetWork.session.itsMessenger.setLoginListener(this);
                ackcontrol.SetActive(true);
                ShareNetWork.session.itsMessenger.setUpdateVersionListener(this);
                ShareNetWork.session.itsMessenger.setRegisterListener(this);
                ShareNetWork.session.itsMessenger.setDisVaoLaiListener(this);
                ShareNetWork.session.itsMessenger.setReConnectStartGameListener(this);
                ShareNetWork.session.itsMessenger.setReConnectStartGameCase4Listener(this);
                ShareNetWork.session.itsMessenger.setReConnectStartGameCase2Listener(this);
                ShareNetWork.session.itsMessenger.setDangNhapTrungListener(this);
                ShareNetWork.session.sendMessageTCP(mes);
            }
            else
            {
                DisButton();
                isnotconnected = true;
                closedialog();
                sFrameDialogReconnect.SetActive(true);
            }
        }
        else
        {
            EnableButton();
            PanelLoading.SetActive(false);
            PublicControl.tvmessage = VN.chuaketnoimangvuilongketnoidesudung;
            PublicControl.iscallmessage = true;
        }
    }

    /// <summary>
    /// Opens the user login dialog and hides the main buttons. iscallloginuser sends Escape and
    /// CallQuit back through CallBack.
    /// </summary>
    public void CallDialogLoginUser()
    {
        ListAudio.numsound.Add("0");
        falsestylelogin();
        iscallloginuser = true;
        DialogLoginUser.SetActive(true);
        ButtonLogin.SetActive(false);
        sBack.SetActive(true);
        sQuit.SetActive(false);
        sTroGiup.SetActive(false);
    }

    /// <summary>
    /// Swaps the login dialog for sign-up. isregister makes Escape return to the main buttons and
    /// makes reconnect replay registration.
    /// </summary>
    public void CallDialogSignUp()
    {
        ListAudio.numsound.Add("0");
        falsestylelogin();
        isregister = true;
        DialogLoginUser.SetActive(false);
        DialogSignUp.SetActive(true);
    }

    /// <summary>
    /// Starts a single host and port read followed by a connect attempt.
    /// </summary>
    public void CallCheckServer()
    {
        StartCoroutine(checkWWWbeforelogin());
    }

    /// <summary>
    /// Reads one "host:port" reply: "h:2000" sets defIP to "h" and the port to 2000, and saves the
    /// port. connectServer is called whether the read worked or not, using whatever host and port
    /// are current.
    /// </summary>
    IEnumerator checkWWWbeforelogin()
    {
        ShareNetWork.port = PlayerPrefs.GetInt("_port",1919);
		string url = "http://203.0.113.10:8080/CollectionServices/readFile.jsp";
		WWW www = new WWW(url);
		yield return www;
		if (www != null && www.text != null && !www.text.Equals(string.Empty))
		{
            ShareNetWork.defIP = www.text.Split(':')[0].Trim();
            ShareNetWork.port = int.Parse(www.text.Split(':')[1]);
            PlayerPrefs.SetInt("_port", ShareNetWork.port);
        }
        if (ShareNetWork.connectServer())
        {
            isnotconnected = false;
        }
    }

    /// <summary>
    /// Ignores taps within 2 seconds of the last one. With a live session it calls
    /// doneaftercallloginface directly. Otherwise it starts a server check, and Update calls
    /// doneaftercallloginface just over 1 second later.
    /// </summary>
    public void CallLoginFace()
    {
        if(vuagoiloginfb > 0 && Time.time - vuagoiloginfb < 2)
        {
            return;
        }
        vuagoiloginfb = Time.time;

        if (ShareNetWork.session != null && !ShareNetWork.disconnect)
        {
            doneaftercallloginface();
        }
        else
        {
            CallCheckServer();
            timetocallloginfacebook = Time.time;
        }
    }

    /// <summary>
    /// Same debounce and deferred call as CallLoginFace, ending in doneaftercallloginquest.
    /// </summary>
    public void CallLoginQuest()
    {
        if (vuagoiquest > 0 && Time.time - vuagoiquest < 2)
        {
            return;
        }
        vuagoiquest = Time.time;

        if (ShareNetWork.session != null && !ShareNetWork.disconnect)
        {
            Debug.Log("nhanh 1");
            doneaftercallloginquest();
        }
        else
        {
            Debug.Log("nhanh 2");
            CallCheckServer();
            timetocallloginquest = Time.time;
        }
    }

    /// <summary>
    /// Sends kind byte 2, which carries no name or password: only the device fields and the pref
    /// ints. stylelogin 2 is saved before any reply arrives. Any exception while building the
    /// message is caught and ignored.
    /// </summary>
    public void doneaftercallloginquest()
    {
        ListAudio.numsound.Add("3");
        last_timelogin = Time.time;
        try
        {
            falsestylelogin();
            isloginquest = true;
            if (ShareNetWork.IsConnected())
            {
                if (ShareNetWork.session != null && !ShareNetWork.disconnect)
                {
                    isLoginFace = false;
                    PlayerPrefs.SetInt("stylelogin", 2);
                    DisButton();
                    PanelLoading.SetActive(true);
                    Messenger.chuanhangoilogin = true;
                    Messenger.dangxulygoilogin = false;
                    Messenger.luugoi55lai = false;
                    Messenger.thoigianluulai55 = -1;
                    Message mes = new Message(1);
                    myIO.writeByte(2, mes);
                    myIO.writeString(((ShareNetWork.channel.Split(':').Length > 1) ? ShareNetWork.channel.Split(':')[0] : ShareNetWork.channel) + ":" + versioncode + "#" + channelCode.phienbanbuild, mes);
                    Debug.Log("channel = " + ((ShareNetWork.channel.Split(':').Length > 1) ? ShareNetWork.channel.Split(':')[0] : ShareNetWork.channel));
                    Debug.Log("versioncode = " + versioncode);
                    myIO.writeString("androideng:" + devicename + ":" + devicemodel + ":" + osname, mes);
                    myIO.writeString(ShareNetWork.paramlanguage, mes);
                    myIO.writeByte(0, mes);
                    myIO.writeString(iddevice, mes);
                    myIO.writeString(ShareNetWork.devicepush, mes);
                    sendInfofromPref(mes);
                    ShareNetWork.session.itsMessenger.setLoginListener(this);
                    ackcontrol.SetActive(true);
                    ShareNetWork.session.itsMessenger.setUpdateVersionListener(this);
                    ShareNetWork.session.itsMessenger.setDisVaoLaiListener(this);
                    ShareNetWork.session.itsMessenger.setReConnectStartGameListener(this);
                    ShareNetWork.session.itsMessenger.setReConnectStartGameCase4Listener(this);
                    ShareNetWork.session.itsMessenger.setReConnectStartGameCase2Listener(this);
                    ShareNetWork.session.itsMessenger.setDangNhapTrungListener(this);
                    StartCoroutine(CallSendMessenger(mes));
                }
                else
                {
                    DisButton();
                    isnotconnected = true;
                    PanelLoading.SetActive(false);
                    closedialog();
                    sFrameDialogReconnect.SetActive(true);
                }
            }
            else
            {
                EnableButton();
                PanelLoading.SetActive(false);
                PublicControl.tvmessage = VN.chuaketnoimangvuilongketnoidesudung;
                PublicControl.iscallmessage = true;
            }
        }
        catch (Exception) { }
    }

    /// <summary>
    /// Button handler for the reconnect dialog; doWWW does the work.
    /// </summary>
    public void CallYesReconnect()
    {
        ListAudio.numsound.Add("3");
        StartCoroutine(doWWW());
    }

    /// <summary>
    /// Repeats the settings read of controldoWWW without the retry counter, then tries
    /// connectServer. On success, isreconnectyes and its timestamp start the wait in Update, which
    /// replays the last login style once ShareNetWork.isConnect is true. On failure,
    /// VN.ketnoithatbai is shown.
    /// </summary>
    IEnumerator doWWW()
    {
        ShareNetWork.port = PlayerPrefs.GetInt("_port",1919);
        
        string url = "http://203.0.113.10:8082/WSMobile/webresources/ranking/readContent2";
        WWWForm post = new WWWForm();
        post.AddField("id", ShareNative.cacheid += 1);
        WWW www = new WWW(url, post);
        yield return www;

        if (www != null && www.text != null && !www.text.Equals(string.Empty))
        {
            String data = www.text;

            ShareNetWork.defIP = data.Split('|')[0].Split(':')[0].Trim();
            ShareNetWork.port = int.Parse(data.Split('|')[0].Split(':')[1]);
            PlayerPrefs.SetInt("_port", ShareNetWork.port);
            for (int i = 0; i < data.Split('|')[1].Split(':').Length; i++)
            {
                ShareNetWork.moneysimple[i] = int.Parse(data.Split('|')[1].Split(':')[i]) * 1000;
            }
            for (int i = 0; i < data.Split('|')[2].Split(':').Length; i++)
            {
                ShareNetWork.moneytour[i] = int.Parse(data.Split('|')[2].Split(':')[i]) * 1000;
            }
            for (int i = 0; i < data.Split('|')[3].Split(':').Length; i++)
            {
                ShareNetWork.moneyresultchungkettour[i] = int.Parse(data.Split('|')[3].Split(':')[i]) * 1000;
            }
            for (int i = 0; i < data.Split('|')[4].Split(':').Length; i++)
            {
                ShareNative.numgetluckybox[i] = int.Parse(data.Split('|')[4].Split(':')[i]);
            }
        }

        if (ShareNetWork.connectServer())
        {
            isreconnectyes = true;
            Debug.Log("ket noi server thanh cong");
            last_timereconnectyes = Time.time;
            isnotconnected = false;
            sFrameDialogReconnect.SetActive(false);
            PanelLoading.SetActive(true);
        }
        else
        {
            PanelLoading.SetActive(false);
            EnableButton();
            PublicControl.tvmessage = VN.ketnoithatbai;
            PublicControl.iscallmessage = true;
        }
    }

    /// <summary>
    /// Closes the reconnect dialog and gives input back without trying again.
    /// </summary>
    public void CallNoReConnect()
    {
        ListAudio.numsound.Add("3");
        isnotconnected = false;
        sFrameDialogReconnect.SetActive(false);
        EnableButton();
    }

    /// <summary>
    /// Saves stylelogin 1 and starts the Facebook SDK through a new Face bound to this controller,
    /// replacing any earlier ShareNative.face. The server message is sent from Update only after
    /// CallLoginFaceToServer has run.
    /// </summary>
    public void doneaftercallloginface()
    {
        ListAudio.numsound.Add("3");
        last_timelogin = Time.time;
        falsestylelogin();
        isLoginFace = true;
        
            if (ShareNetWork.IsConnected())
            {
                if (ShareNetWork.session != null && !ShareNetWork.disconnect)
                {
                    PlayerPrefs.SetInt("stylelogin", 1);
                    DisButton();
                    PanelLoading.SetActive(true);
                    ShareNative.face = new Face(this);
                    ShareNative.face.CallFBInit();
                }
                else
                {
                    DisButton();
                    isnotconnected = true;
                    PanelLoading.SetActive(false);
                    closedialog();
                    sFrameDialogReconnect.SetActive(true);
                }
            }
            else
            {
                EnableButton();
                PanelLoading.SetActive(false);
                PublicControl.tvmessage = VN.chuaketnoimangvuilongketnoidesudung;
                PublicControl.iscallmessage = true;
            }
    }

    /// <summary>
    /// Resets Messenger's login-send fields and opens a connection. On success it only stores uid
    /// and name and sets isdangnhapfacebook, leaving the send to Update.
    /// </summary>
    public void CallLoginFaceToServer(string uid, string name)
    {
        
        Messenger.chuanhangoilogin = true;
        Messenger.dangxulygoilogin = false;
        Messenger.luugoi55lai = false;
        Messenger.thoigianluulai55 = -1;
        if (ShareNetWork.connectServer())
        {
            isdangnhapfacebook = true;
            nickdangnhapface = uid;
            namedangnhapface = name;
            Debug.Log("ket noi server thanh cong");
            // last_timereconnectyes is set but isreconnectyes is not, so the 20-second reconnect
            // timeout does not apply to this path.
            last_timereconnectyes = Time.time;
            isnotconnected = false;
            sFrameDialogReconnect.SetActive(false);
            PanelLoading.SetActive(true);
        }
        else
        {
            PublicControl.tvmessage = VN.ketnoithatbai;
            PublicControl.iscallmessage = true;
            PanelLoading.SetActive(false);
            EnableButton();
        }
    }

    /// <summary>
    /// Turns remembering off and stores loginnote 0, so the success branch stops saving the fields.
    /// </summary>
    public void CallNoteBut()
    {
        ListAudio.numsound.Add("3");
        Note.SetActive(false);
        NoteBut.SetActive(true);
        PlayerPrefs.SetInt("loginnote", 0);
        isNote = false;
    }

    /// <summary>
    /// Turns remembering on and stores loginnote 1, so the next successful login saves the name and
    /// password fields.
    /// </summary>
    public void CallNote()
    {
        ListAudio.numsound.Add("3");
        Note.SetActive(true);
        NoteBut.SetActive(false);
        PlayerPrefs.SetInt("loginnote", 1);
        isNote = true;
    }

    /// <summary>
    /// Returns from the login, sign-up or update dialog to the main buttons and re-enables input.
    /// Only iscallloginuser is cleared here.
    /// </summary>
    private void CallBack()
    {
        ListAudio.numsound.Add("3");
        iscallloginuser = false;
        closedialog();
        EnableButton();

        ButtonLogin.SetActive(true);
        sQuit.SetActive(true);
        sTroGiup.SetActive(true);
        DialogLoginUser.SetActive(false);
        sDialogUpdate.SetActive(false);
        DialogSignUp.SetActive(false);
        sBack.SetActive(false);
    }

    /// <summary>
    /// Follows the same order as the Escape handling in Update, but without the isregister and
    /// baotri checks.
    /// </summary>
    private void CallQuit()
    {
        ListAudio.numsound.Add("3");
        if (isnotconnected)
        {
            isnotconnected = false;
            sFrameDialogReconnect.SetActive(false);
            EnableButton();
        }
        else if (iscallloginuser)
        {
            CallBack();
        }
        else
        {
            DisButton();
            closedialog();
            sDialogQuit.SetActive(true);
        }
    }

    public void CallYes()
    {
        ListAudio.numsound.Add("3");
        Application.Quit();
    }

    /// <summary>
    /// Falls back to a fixed store link only when linkupdate is empty. The app quits right after
    /// opening it.
    /// </summary>
    public void CallYesUpdate()
    {
        ListAudio.numsound.Add("3");
        if (linkupdate.Equals(string.Empty))
        {
            linkupdate = "https://play.google.com/store/apps/details?id=com.zalravan.billiardtourpro";
        }
        Application.OpenURL(linkupdate);
        Application.Quit();
    }

    public void CallNo()
    {
        ListAudio.numsound.Add("3");
        EnableButton();
        sDialogQuit.SetActive(false);
    }

    public void CallNoUpdate()
    {
        ListAudio.numsound.Add("3");
        EnableButton();
        sDialogUpdate.SetActive(false);
    }

    /// <summary>
    /// Stores the server player and copies ShareNetWork.numwin into it if issetnumwintour was set.
    /// shopstick is a ':' list of "id&amp;flag" entries, and the first entry with flag 1 becomes
    /// idstick: "5&amp;0:7&amp;1:9&amp;1" gives 7. This does not set isLoginSucess; that waits for
    /// exceptionvaolai or GetTexture.
    /// </summary>
    public virtual void doneLogin(Player player, string mess)
    {
        ShareNetWork.player = player;
        if (ShareNetWork.issetnumwintour)
        {
            ShareNetWork.issetnumwintour = false;
            ShareNetWork.player.numwin = ShareNetWork.numwin;
        }
        for (int i = 0; i < ShareNetWork.player.shopstick.Split(':').Length; i++)
        {
            if (Convert.ToInt16(player.shopstick.Split(':')[i].Split('&')[1]) == 1)
            {
                try
                {
                    ShareNetWork.player.idstick = Convert.ToInt16(player.shopstick.Split(':')[i].Split('&')[0]);
                }
                catch (Exception)
                {
                }
                break;
            }
        }
        ShareNetWork.isLogin = true;
        messLoginSuccess = mess;
    }

    /// <summary>
    /// Handled in Update, which shows messExceptionLogin and releases the UI.
    /// </summary>
    public virtual void exceptionLogin(string mess)
    {
        isLoginException = true;
        messExceptionLogin = mess;
    }

    /// <summary>
    /// Disables the colliders so the buttons ignore taps while a request is pending; the objects
    /// stay visible.
    /// </summary>
    private void DisButton()
    {
        sButtonFace.GetComponent<BoxCollider>().enabled = false;
        sButtonUser.GetComponent<BoxCollider>().enabled = false;
        sButtonQuest.GetComponent<BoxCollider>().enabled = false;
        sButtonGoogle.GetComponent<BoxCollider>().enabled = false;
        sTroGiup.GetComponent<BoxCollider>().enabled = false;
        sShare.GetComponent<BoxCollider>().enabled = false;
        sQuit.GetComponent<BoxCollider>().enabled = false;
        sButtonLogin.GetComponent<BoxCollider>().enabled = false;
        sButtonRegister.GetComponent<BoxCollider>().enabled = false;
    }
    /// <summary>
    /// Re-enables every collider that DisButton turned off.
    /// </summary>
    private void EnableButton()
    {
        sButtonFace.GetComponent<BoxCollider>().enabled = true;
        sButtonUser.GetComponent<BoxCollider>().enabled = true;
        sButtonQuest.GetComponent<BoxCollider>().enabled = true;
        sButtonGoogle.GetComponent<BoxCollider>().enabled = true;
        sTroGiup.GetComponent<BoxCollider>().enabled = true;
        sShare.GetComponent<BoxCollider>().enabled = true;
        sQuit.GetComponent<BoxCollider>().enabled = true;
        sButtonLogin.GetComponent<BoxCollider>().enabled = true;
        sButtonRegister.GetComponent<BoxCollider>().enabled = true;
    }

    /// <summary>
    /// Hides the loading panel and gives input back when the Facebook step ends without a login.
    /// </summary>
    internal void CallCancelLoginFace()
    {
        PanelLoading.SetActive(false);
        EnableButton();
    }

    /// <summary>
    /// Update loads GamePlayScene only after a reconnect callback has also set numvaolai and ssl.
    /// </summary>
    public virtual void donevaolai()
    {
        ShareNetWork.player.iswaitvaolai = true;
    }

    /// <summary>
    /// Rebuilds the table from the callback values. you and sale are assigned by comparing each
    /// nick with the logged-in nick, so a non-matching player lands in sale.
    /// isplayreconnectvirtualuser defers the scene load to Update.
    /// </summary>
    public virtual void playwithuservirtual(int tourid, int tableid, long money, bool simple, int userid1, String nick1, String name1, long xp1, int login1, int idstick1, long vip1, int userid2, String nick2, String name2, long xp2, int login2, int idstick2, long vip2)
    {
        ShareNetWork.temptable = new Table();
        ShareNetWork.temptable.money = money;
        ShareNetWork.temptable.tableId = tableid;
        ShareNetWork.temptable.tourid = tourid;
        ShareNetWork.temptable.simple = simple;

        ShareNetWork.player.table = ShareNetWork.temptable;
        ShareNetWork.player.table.money = money;

        ShareNetWork.tempplayer1 = new Player(userid1, nick1, name1, xp1, login1, idstick1, vip1);
        ShareNetWork.tempplayer2 = new Player(userid2, nick2, name2, xp2, login2, idstick2, vip2);

        ShareNetWork.player.table.Listplayer.Add(ShareNetWork.tempplayer1);
        ShareNetWork.player.table.Listplayer.Add(ShareNetWork.tempplayer2);

        for (int i = 0; i < ShareNetWork.player.table.Listplayer.Count; i++)
        {
            if (ShareNetWork.player.table.Listplayer[i].nick.Equals(ShareNetWork.player.nick))
            {
                ShareNetWork.player.table.you = ShareNetWork.player.table.Listplayer[i];
            }
            else {
                ShareNetWork.player.table.sale = ShareNetWork.player.table.Listplayer[i];
            }
        }

        ShareNetWork.virtualuser = true;
        isplayreconnectvirtualuser = true;
    }

    /// <summary>
    /// Leads to the success branch: Facebook logins go through the avatar step first, and the
    /// others go straight to success.
    /// </summary>
    public virtual void exceptionvaolai()
    {
        if (isLoginFace)
        {
            isloadAvatar = true;
        }
        else
        {
            isLoginSucess = true;
        }
    }

    /// <summary>
    /// If ssl differs from this player's nick, it clears Messenger.isrecv17 and returns. Otherwise
    /// it stores the turn and shot state in ShareNetWork, rebuilds the table with both players, and
    /// keeps the ball data in reconnewpos and reconnewarc. numvaolai 19, together with
    /// iswaitvaolai, lets Update load GamePlayScene.
    /// </summary>
    public virtual void donereconnectstartgamecase2(string sml, string ssl, string ml, string sl, string tc, bool sishootable, bool sisnewshot, int hostplayerin, float sxtimeline, bool hasshoted, bool spenalty, int sfirstmove, bool spenaltyadv, int sfirstmoveadv, int tourid, int tableid, long money, bool simple, int userid1, String nick1, String name1, long xp1, int login1, int idstick1, int userid2, String nick2, String name2, long xp2, int login2, int idstick2, int isaftershot, double dx, double dy, double dz, double hitx, double hity, double power, double cuex, double cuey, int[] newpos, double[] newarc, long vip1, long vip2)
    {
        if (!ssl.Equals(ShareNetWork.player.nick))
        {
            Messenger.isrecv17 = false;
            return;
        }
        // These three Messenger flags are cleared before the shared state is replaced.
        Messenger.isrecvforshootball = Messenger.isrecvforcallhole = Messenger.isrecvforxinthua = false;
        ShareNetWork.sml = sml;
        ShareNetWork.sl = sl;
        ShareNetWork.ml = ml;
        ShareNetWork.tc = tc;
        ShareNetWork.sishootable = sishootable;
        ShareNetWork.sisnewshot = sisnewshot;
        ShareNetWork.sxtimeline = sxtimeline;
        ShareNetWork.hostplayerin = hostplayerin;

        ShareNetWork.hasshoted = hasshoted;

        ShareNetWork.spenalty = spenalty;
        ShareNetWork.sfirstmove = sfirstmove;
        ShareNetWork.sfirstmoveadv = sfirstmoveadv;
        ShareNetWork.spenaltyadv = spenaltyadv;

        ShareNetWork.temptable = new Table();
        ShareNetWork.temptable.money = money;
        ShareNetWork.temptable.tableId = tableid;
        ShareNetWork.temptable.tourid = tourid;
        ShareNetWork.temptable.simple = simple;

        ShareNetWork.player.table = ShareNetWork.temptable;

        ShareNetWork.tempplayer1 = new Player(userid1, nick1, name1, xp1, login1, idstick1, vip1);
        ShareNetWork.tempplayer2 = new Player(userid2, nick2, name2, xp2, login2, idstick2, vip2);

        ShareNetWork.player.table.Listplayer.Add(ShareNetWork.tempplayer1);
        ShareNetWork.player.table.Listplayer.Add(ShareNetWork.tempplayer2);

        for (int i = 0; i < ShareNetWork.player.table.Listplayer.Count; i++)
        {
            if (ShareNetWork.player.table.Listplayer[i].nick.Equals(ShareNetWork.player.nick))
            {
                ShareNetWork.player.table.you = ShareNetWork.player.table.Listplayer[i];
            }
            else {
                ShareNetWork.player.table.sale = ShareNetWork.player.table.Listplayer[i];
            }
        }

        ShareNetWork.isaftershot = isaftershot;
        ShareNetWork.dx = dx;
        ShareNetWork.dy = dy;
        ShareNetWork.dz = dz;
        ShareNetWork.hitx = hitx;
        ShareNetWork.hity = hity;
        ShareNetWork.power = power;
        ShareNetWork.cuex = cuex;
        ShareNetWork.cuey = cuey;

        ShareNetWork.reconnewpos = newpos;
        ShareNetWork.reconnewarc = newarc;
        ShareNetWork.ssl = ssl;

        ShareNetWork.player.numvaolai = 19;
    }

    public virtual void donereconnectstartgamecase4(String sml, String ssl, String ml, String sl, String tc, bool sishootable, bool sisnewshot, int hostplayerin, float sxtimeline, float[] sposx, float[] sposy, int[] singame, bool[] ssmallball, bool[] sbigball, bool spenalty, int sfirstmove, bool spenaltyadv, int sfirstmoveadv, int snbih, int[] slocalbih, bool sselectballforfirstplayer, bool sselectballforsecondplayer, bool sendgameplayer1, bool sendgameplayer2, bool sisselectball, int slocalballfirsttouch, bool localnewballinhole, bool localball0inhole, bool localball8inhole, int localnumberballinwall, bool localsmallballinwall, bool localbigballinwall, int tourid, int tableid, long money, bool simple, int userid1, String nick1, String name1, long xp1, int login1, int userid2, String nick2, String name2, long xp2, int login2)
    {
    }

    /// <summary>
    /// Uses the same nick check and table rebuild as the case-2 handler, but stores the full ball
    /// layout and the selection and hole state, and sets numvaolai to 17.
    /// </summary>
    public virtual void donereconnectstartgame(String sml, String ssl, String ml, String sl, String tc, bool sishootable, bool sisnewshot, int hostplayerin, float sxtimeline, double[] sposx, double[] sposy, int[] singame, bool[] ssmallball, bool[] sbigball, bool spenalty, int sfirstmove, bool spenaltyadv, int sfirstmoveadv, int snbih, int[] slocalbih, bool sselectballforfirstplayer, bool sselectballforsecondplayer, bool sendgameplayer1, bool sendgameplayer2, bool sisselectball, int slocalballfirsttouch, bool localballfirstcontactinwall, bool localnewballinhole, bool localball0inhole, bool localball8inhole, int localnumberballinwall, bool localsmallballinwall, bool localbigballinwall, bool localselectholehasball, bool localselectholehasbigball, bool localselectholehassmallball, int tourid, int tableid, long money, bool simple, int userid1, String nick1, String name1, long xp1, int login1, int idstick1, int userid2, String nick2, String name2, long xp2, int login2, int idstick2, int isaftershot, double dx, double dy, double dz, double hitx, double hity, double power, double cuex, double cuey, int hshr, bool ishr, long vip1, long vip2)
    {
        if (!ssl.Equals(ShareNetWork.player.nick))
        {
            Messenger.isrecv17 = false;
            return;
        }
        Messenger.isrecvforshootball = Messenger.isrecvforcallhole = Messenger.isrecvforxinthua = false;
        ShareNetWork.sml = sml;
        ShareNetWork.sl = sl;
        ShareNetWork.ml = ml;
        ShareNetWork.tc = tc;
        ShareNetWork.sishootable = sishootable;
        ShareNetWork.sisnewshot = sisnewshot;
        ShareNetWork.sxtimeline = sxtimeline;
        ShareNetWork.hostplayerin = hostplayerin;
        ShareNetWork.sposx = sposx;
        ShareNetWork.sposy = sposy;
        ShareNetWork.singame = singame;
        ShareNetWork.ssmallball = ssmallball;
        ShareNetWork.sbigball = sbigball;

        ShareNetWork.spenalty = spenalty;
        ShareNetWork.sfirstmove = sfirstmove;
        ShareNetWork.sfirstmoveadv = sfirstmoveadv;
        ShareNetWork.spenaltyadv = spenaltyadv;

        ShareNetWork.snbih = snbih;
        ShareNetWork.slocalbih = slocalbih;

        ShareNetWork.sselectballforfirstplayer = sselectballforfirstplayer;
        ShareNetWork.sselectballforsecondplayer = sselectballforsecondplayer;

        ShareNetWork.sendgameplayer1 = sendgameplayer1;
        ShareNetWork.sendgameplayer2 = sendgameplayer2;

        ShareNetWork.sisselectball = sisselectball;
        ShareNetWork.slocalballfirsttouch = slocalballfirsttouch;

        ShareNetWork.localfirstcontactinwall = localballfirstcontactinwall;
        ShareNetWork.localnewballinhole = localnewballinhole;
        ShareNetWork.localball0inhole = localball0inhole;
        ShareNetWork.localball8inhole = localball8inhole;
        ShareNetWork.localnumberballinwall = localnumberballinwall;
        ShareNetWork.localsmallballinwall = localsmallballinwall;
        ShareNetWork.localbigballinwall = localbigballinwall;

        ShareNetWork.localselectholehasball = localselectholehasball;
        ShareNetWork.localselectholehasbigball = localselectholehasbigball;
        ShareNetWork.localselectholehassmallball = localselectholehassmallball;

        ShareNetWork.temptable = new Table();
        ShareNetWork.temptable.money = money;
        ShareNetWork.temptable.tableId = tableid;
        ShareNetWork.temptable.tourid = tourid;
        ShareNetWork.temptable.simple = simple;

        ShareNetWork.player.table = ShareNetWork.temptable;

        ShareNetWork.tempplayer1 = new Player(userid1, nick1, name1, xp1, login1, idstick1, vip1);
        ShareNetWork.tempplayer2 = new Player(userid2, nick2, name2, xp2, login2, idstick2, vip2);

        ShareNetWork.player.table.Listplayer.Add(ShareNetWork.tempplayer1);
        ShareNetWork.player.table.Listplayer.Add(ShareNetWork.tempplayer2);

        for (int i = 0; i < ShareNetWork.player.table.Listplayer.Count; i++)
        {
            if (ShareNetWork.player.table.Listplayer[i].nick.Equals(ShareNetWork.player.nick))
            {
                ShareNetWork.player.table.you = ShareNetWork.player.table.Listplayer[i];
            }
            else {
                ShareNetWork.player.table.sale = ShareNetWork.player.table.Listplayer[i];
            }
        }

        ShareNetWork.isaftershot = isaftershot;
        ShareNetWork.dx = dx;
        ShareNetWork.dy = dy;
        ShareNetWork.dz = dz;
        ShareNetWork.hitx = hitx;
        ShareNetWork.hity = hity;
        ShareNetWork.power = power;
        ShareNetWork.cuex = cuex;
        ShareNetWork.cuey = cuey;
        ShareNetWork.hasselectholerecv = hshr;
        ShareNetWork.isselectholerecv = ishr;
        ShareNetWork.ssl = ssl;

        ShareNetWork.player.numvaolai = 17;
    }

    /// <summary>
    /// Handled in Update, which shows messregisterexception and clears the login timeout.
    /// </summary>
    public virtual void exceptionRegister(string mess)
    {
        isexceptionregister = true;
        messregisterexception = mess;
    }

    /// <summary>
    /// Update opens the dialog, and CallYesUpdate opens this link.
    /// </summary>
    public virtual void doneupdateversion(string link)
    {
        isupdateversion = true;
        linkupdate = link;
    }

    /// <summary>
    /// Update shows messdangnhaptrung and cancels any pending login error.
    /// </summary>
    public virtual void donedangnhaptrung(string mess)
    {
        isdangnhaptrung = true;
        messdangnhaptrung = mess;
    }

    /// <summary>
    /// Appends four ints in a fixed order: tourid, tableid, simple and idtournament, read from the
    /// ShareNative prefs. Login messages carry them after the credentials.
    /// </summary>
    void sendInfofromPref(Message mes)
    {
        touridloadpref = ShareNative.LoadTouridFromPref();
        tableidloadpref = ShareNative.LoadTableidFromPref();
        idtournamentpref = ShareNative.LoadIdTournamentFromPref();

        myIO.writeInt(touridloadpref, mes);
        myIO.writeInt(tableidloadpref, mes);
        myIO.writeInt(ShareNative.LoadSimpleFromPref(), mes);
        myIO.writeInt(idtournamentpref, mes);
    }

    /// <summary>
    /// Opens the offline dialog and blocks the login buttons until CallCloseDialogOffline.
    /// </summary>
    public void CallPlayOffline()
    {
        DisButton();
        DialogPlayOffline.SetActive(true);
    }

    /// <summary>
    /// Allows up to 10 offline games before login. Each adds 50 to the owed money saved in
    /// PlayerPrefs, so 10 games owe 500, deducted at the next successful login. The 11th attempt
    /// shows VN.bancandangnhapdetieptucchoi instead.
    /// </summary>
    public void CallComPlay()
    {
        if (ShareNetWork.numplayofflinenotlogin < 10)
        {
            ShareNetWork.numplayofflinenotlogin++;
            PlayerPrefs.SetInt("numplayofflinenotlogin", ShareNetWork.numplayofflinenotlogin);

            ShareNetWork.moneyusingplayoffline += 50;
            PlayerPrefs.SetString("moneyusingplayoffline", "" + ShareNetWork.moneyusingplayoffline);

            AutoFade.LoadLevel("GamePlayLowAIComputerScene", 0.5f, .2f, Color.clear);
        }
        else
        {
            PublicControl.tvmessage = VN.bancandangnhapdetieptucchoi;
            PublicControl.iscallmessage = true;
        }
    }

    /// <summary>
    /// Same limit and charge as CallComPlay, sharing its counter, but it loads
    /// GamePlayComputerScene.
    /// </summary>
    public void Call2Play()
    {
        if (ShareNetWork.numplayofflinenotlogin < 10)
        {
            ShareNetWork.numplayofflinenotlogin++;
            PlayerPrefs.SetInt("numplayofflinenotlogin", ShareNetWork.numplayofflinenotlogin);

            ShareNetWork.moneyusingplayoffline += 50;
            PlayerPrefs.SetString("moneyusingplayoffline", "" + ShareNetWork.moneyusingplayoffline);

            AutoFade.LoadLevel("GamePlayComputerScene", 0.5f, .2f, Color.clear);
        }
        else
        {
            PublicControl.tvmessage = VN.bancandangnhapdetieptucchoi;
            PublicControl.iscallmessage = true;
        }
    }

    public void CallCloseDialogOffline()
    {
        DialogPlayOffline.SetActive(false);
        EnableButton();
    }

    /// <summary>
    /// Loads the TroGiup scene.
    /// </summary>
    public void CallTroGiup()
    {
        ListAudio.numsound.Add("3");
        AutoFade.LoadLevel("TroGiup", 0.5f, .2f, Color.clear);
    }

    /// <summary>
    /// Reuses an existing Face to post the feed with cap and des. Otherwise it creates one carrying
    /// the share data and initializes it.
    /// </summary>
    public void CallShare()
    {
        ListAudio.numsound.Add("3");
        if (ShareNative.face != null)
        {
            ShareNative.face.CallFBFeed(cap, des, "http://media.example:8086/adicons/banner/quang-cao_shareface.jpg");
        }
        else {
            ShareNative.face = new Face(this, true,cap, des, "http://media.example:8086/adicons/banner/quang-cao_shareface.jpg");
            ShareNative.face.CallFBInit();
        }
    }

}
