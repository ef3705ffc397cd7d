/*
 * Runs a loading screen: it scales cameras and the table to a shared size, animates eight ball
 * markers in a loop, and fills the table art, player names, levels, avatars and stake label from
 * ShareNetWork.player. On enable it resets the markers, and if vaoscene is already false it
 * reloads the "Game" level. Update first advances the marker animation. On the first frame where
 * vaoscene is true and vaosceneluon is false, it calls veban and dienthongtin and starts a 3.5
 * second hold. When the hold ends, or at once if vaosceneluon is true, it enables
 * playcontrolscript, disables loadingscript and hides the loading visuals; avatar pictures
 * download in coroutines and are cached in ShareNative's static textures for reuse on later loads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityPluginForWindowsPhone;

public class OfflineVirUserLoadingControl : MonoBehaviour
{
    public Camera maincamera;
    public Camera hitpoincamera;
    public Camera stickcuecamera;
    public GameObject stable;
    /// <summary>
    /// Static, so it keeps its value across instances and scene loads. This class only ever clears
    /// it; when it is true, Update skips the 3.5 second hold and hands over to gameplay on that
    /// frame.
    /// </summary>
    public static bool vaosceneluon = false;
    /// <summary>
    /// -1 means no hold is running; otherwise it holds the Time.time at which dienthongtin ran, and
    /// Update hands over 3.5 seconds later.
    /// </summary>
    private float waitvaoscene = -1;
    /// <summary>
    /// Static and starts true, which lets Update fill the table once. Update then clears it, and a
    /// later OnEnable that sees it false reloads the Game level.
    /// </summary>
    public static bool vaoscene = true;
    public GameObject playcontrolscript;
    public GameObject loadingscript;
    public GameObject ball1;
    public GameObject ball2;
    public GameObject ball3;
    public GameObject ball4;
    public GameObject ball5;
    public GameObject ball6;
    public GameObject ball7;
    public GameObject ball8;
    public GameObject manhinhden;
    public GameObject loadtext;
    /// <summary>
    /// count is the animation clock, advanced every frame and wrapped from above 90 back to 10.
    /// numdisplay is how many of the eight marker steps have fired in the current cycle, from 0 to
    /// 8.
    /// </summary>
    private int count = 0;
    private int numdisplay = 0;
    public GameObject tvNameMaster;
    public GameObject tvNameOther;
    public GameObject tvLevelMaster;
    public GameObject tvLevelOther;
    public GameObject tvTiencuoc;
    public GameObject tvRatio;
    /// <summary>
    /// Nick and level of the local player (msl, mlevel) and of the other player (sll, slevel), plus
    /// the formatted stake, all written by dienthongtin. Being static, they keep their values after
    /// this object is disabled.
    /// </summary>
    public static string msl = "";
    public static string sll = "";
    public static string mlevel = "";
    public static string slevel = "";
    public static string tiencuoc = "";
    public string hostname = "";
    public GameObject table;
    public GameObject stick_bg;
    /// <summary>
    /// veban picks among these atlases and stick backgrounds for the table and stick_bg.
    /// </summary>
    public UIAtlas a1;
    public UIAtlas a2;
    public UIAtlas a3;
    public UIAtlas a4;

    public Sprite st_bg0;
    public Sprite st_bg1;
    public Sprite st_bg2;
    public Sprite st_bg3;
    public Sprite st_bg4;
    public Sprite st_bg5;
    public Sprite st_bg6;
    public Sprite st_bg7;

    public GameObject savataryou;
    public GameObject savatarother;

    /// <summary>
    /// These cameras are resized only by checkaspectratio.
    /// </summary>
    public GameObject size1_camera1;
    public GameObject size1_camera2;
    public GameObject size1_camera3;
    public GameObject size1_camera4;
    public GameObject size1_camera5;
    public GameObject size1_camera6;
    public GameObject size1_camera7;
    public GameObject size8_camera1;
    public GameObject size8_camera2;
    public GameObject size8_camera3;
    public GameObject size8_camera4;

    /// <summary>
    /// Message objects come in on, off and frame sets, and only checkaspectratio repositions them.
    /// </summary>
    public GameObject rulemeson;
    public GameObject rulemesoff;
    public GameObject rulemesframe;
    public GameObject goiymeson0;
    public GameObject goiymesoff0;
    public GameObject goiymesframe0;
    public GameObject goiymeson1;
    public GameObject goiymesoff1;
    public GameObject goiymesframe1;
    public GameObject goiymeson2;
    public GameObject goiymesoff2;
    public GameObject goiymesframe2;

    public static bool lowaspectratio = false;

    /// <summary>
    /// Starts at 7.6, and Start rescales it in proportion to resizecameramain over 8. When
    /// checkaspectratio runs, it overwrites this with a fixed 8.2 or 7.6.
    /// </summary>
    public static float dichgay = 7.6f;

    /// <summary>
    /// Everything is scaled against a base orthographic size of 8. For example, resizecameramain 9
    /// gives the main and hit cameras 9, the stick cue camera 9*1.8/8 = 2.025 and dichgay 8.55, and
    /// it multiplies the stable's x position and x/y scale by 1.125. At 8 the stable is unchanged.
    /// The stable's y and z position and z scale are forced to 0.
    /// </summary>
    void Start()
    {
        maincamera.orthographicSize = ShareNetWork.resizecameramain;
        hitpoincamera.orthographicSize = ShareNetWork.resizecameramain;
        stickcuecamera.orthographicSize = ShareNetWork.resizecameramain*1.8f / 8;
        stable.transform.localPosition = new Vector3(stable.transform.localPosition.x*ShareNetWork.resizecameramain/8, 0, 0);
        stable.transform.localScale = new Vector3(stable.transform.localScale.x * ShareNetWork.resizecameramain/8, stable.transform.localScale.y* ShareNetWork.resizecameramain/8, 0);
        dichgay = ShareNetWork.resizecameramain*7.6f/8;
    }

    /// <summary>
    /// Time.time of the previous Update or of OnEnable, used to measure how long each frame took.
    /// </summary>
    private float lastupdatetime = 0;

    void OnEnable()
    {
        // Starting the timer here makes the first Update measure one frame, not the time the
        // object spent disabled.
        lastupdatetime = Time.time;

        // The markers, the dark overlay and the waiting text are shown before any state check, so
        // the loading visuals appear on every enable.
        ball1.SetActive(true);
        ball2.SetActive(true);
        ball3.SetActive(true);
        ball4.SetActive(true);
        ball5.SetActive(true);
        ball6.SetActive(true);
        ball7.SetActive(true);
        ball8.SetActive(true);
        manhinhden.SetActive(true);
        loadtext.GetComponent<UILabel>().text = VN.xindoidongbo;

        waitvaoscene = -1;
        // vaoscene false means a table was already filled on an earlier pass. In that case the
        // whole Game level is reloaded after freeing unused assets, instead of filling the table
        // again here.
        if (vaoscene == false)
        {
            Resources.UnloadUnusedAssets();
            Application.LoadLevel("Game");
        }
        // Restarts the cycle with every marker at normal size. The animation steps never return a
        // marker to 1; only this reset does.
        count = 0;
        numdisplay = 0;
        ball1.transform.localScale = new Vector3(1, 1, 1);
        ball2.transform.localScale = new Vector3(1, 1, 1);
        ball3.transform.localScale = new Vector3(1, 1, 1);
        ball4.transform.localScale = new Vector3(1, 1, 1);
        ball5.transform.localScale = new Vector3(1, 1, 1);
        ball6.transform.localScale = new Vector3(1, 1, 1);
        ball7.transform.localScale = new Vector3(1, 1, 1);
        ball8.transform.localScale = new Vector3(1, 1, 1);
    }

    void Update()
    {
        // The clock adds 2 when the frame took longer than 0.02 s, and 1 for faster frames or for
        // gaps over 2 s, such as the first frame after a pause. For example, a 0.03 s frame adds 2
        // and a 0.01 s frame adds 1.
        float t = Time.time - lastupdatetime;
        int c = 1;
        if (t > 2) c = 1;
        else if (t > 0.02) c = 2;
        else c = 1;
        count += c;
        // Wrapping to 10 rather than 0 makes the new cycle's first step fire at once. Count 91
        // becomes 10, and the next frame's 11 or 12 passes the count > 10 test with numdisplay 0.
        if (count > 90)
        {
            count = 10;
            numdisplay = 0;
        }

        // Each threshold 10, 20, … 80 fires once per cycle because it also needs numdisplay to
        // match the step. The else-if chain fires at most one step per frame, and since the clock
        // rises by at most 2, no threshold is skipped. Each step enlarges one marker to 1.5 and
        // shrinks the one before it to 1.25, so the highlight moves from ball1 to ball8. The first
        // step shrinks ball8, which was left enlarged by the previous cycle.
        if (count > 80 && numdisplay == 7)
        {
            numdisplay++;
            ball7.transform.localScale = new Vector3(1.25f, 1.25f, 1);
            ball8.transform.localScale = new Vector3(1.5f, 1.5f, 1);
        }
        else if (count > 70 && numdisplay == 6)
        {
            numdisplay++;
            ball6.transform.localScale = new Vector3(1.25f, 1.25f, 1);
            ball7.transform.localScale = new Vector3(1.5f, 1.5f, 1);
        }
        else if (count > 60 && numdisplay == 5)
        {
            numdisplay++;
            ball5.transform.localScale = new Vector3(1.25f, 1.25f, 1);
            ball6.transform.localScale = new Vector3(1.5f, 1.5f, 1);
        }
        else if (count > 50 && numdisplay == 4)
        {
            numdisplay++;
            ball4.transform.localScale = new Vector3(1.25f, 1.25f, 1);
            ball5.transform.localScale = new Vector3(1.5f, 1.5f, 1);
        }
        else if (count > 40 && numdisplay == 3)
        {
            numdisplay++;
            ball3.transform.localScale = new Vector3(1.25f, 1.25f, 1);
            ball4.transform.localScale = new Vector3(1.5f, 1.5f, 1);
        }
        else if (count > 30 && numdisplay == 2)
        {
            numdisplay++;
            ball2.transform.localScale = new Vector3(1.25f, 1.25f, 1);
            ball3.transform.localScale = new Vector3(1.5f, 1.5f, 1);
        }
        else if (count > 20 && numdisplay == 1)
        {
            numdisplay++;
            ball1.transform.localScale = new Vector3(1.25f, 1.25f, 1);
            ball2.transform.localScale = new Vector3(1.5f, 1.5f, 1);
        }
        else if (count > 10 && numdisplay == 0)
        {
            numdisplay++;
            ball8.transform.localScale = new Vector3(1.25f, 1.25f, 1);
            ball1.transform.localScale = new Vector3(1.5f, 1.5f, 1);
        }
        // Runs once per load. Clearing vaoscene right after filling stops the table from being
        // rebuilt next frame, and setting waitvaoscene starts the 3.5 second hold.
        if (vaoscene == true && vaosceneluon == false)
        {
            veban();
            dienthongtin();
            vaoscene = false;
            vaosceneluon = false;
            waitvaoscene = Time.time;
        }
        else if (vaosceneluon == true)
        {
            vaoscene = false;
            vaosceneluon = false;
            playcontrolscript.SetActive(true);
            loadingscript.SetActive(false);
            ball1.SetActive(false);
            ball2.SetActive(false);
            ball3.SetActive(false);
            ball4.SetActive(false);
            ball5.SetActive(false);
            ball6.SetActive(false);
            ball7.SetActive(false);
            ball8.SetActive(false);
            manhinhden.SetActive(false);
            loadtext.GetComponent<UILabel>().text = "";
        }

        // The handover after the hold turns the gameplay object on, turns loadingscript off, hides
        // the markers and overlay and clears the text. Resetting waitvaoscene to -1 stops it from
        // firing again.
        if (waitvaoscene > 0 && Time.time - waitvaoscene > 3.5f)
        {
            waitvaoscene = -1;
            playcontrolscript.SetActive(true);
            loadingscript.SetActive(false);
            ball1.SetActive(false);
            ball2.SetActive(false);
            ball3.SetActive(false);
            ball4.SetActive(false);
            ball5.SetActive(false);
            ball6.SetActive(false);
            ball7.SetActive(false);
            ball8.SetActive(false);
            manhinhden.SetActive(false);
            loadtext.GetComponent<UILabel>().text = "";
        }
        // Recorded at the end so the next frame's gap covers exactly one frame.
        lastupdatetime = Time.time;
    }

    /// <summary>
    /// Entries are matched to the local player by comparing nick with ShareNetWork.player.nick. The
    /// match fills the master labels, taking its level from player.getLevel(). Every other entry
    /// fills the other labels with its own getLevelOther(), so if several entries do not match, the
    /// last one wins.
    /// </summary>
    private void dienthongtin()
    {
        hostname = ShareNetWork.player.nick;
        for (int i = 0; i < ShareNetWork.player.table.Listplayer.Count; i++)
        {
            if (hostname.Equals(ShareNetWork.player.table.Listplayer[i].nick))
            {
                msl = ShareNetWork.player.table.Listplayer[i].nick;
                mlevel = "" + ShareNetWork.player.getLevel();
                // The shown name is the first space-separated word, trimmed. A first word of up to
                // 12 characters shows whole; a longer one is cut to its first 9 characters plus
                // "..".
                if (ShareNetWork.player.table.Listplayer[i].name.Split(' ')[0].Trim().Length <= 12)
                    tvNameMaster.GetComponent<UILabel>().text = ShareNetWork.player.table.Listplayer[i].name.Split(' ')[0].Trim();
                else
                    tvNameMaster.GetComponent<UILabel>().text = ShareNetWork.player.table.Listplayer[i].name.Split(' ')[0].Trim().Substring(0, 9) + "..";

                // Names whose first word is "Khách" override that rule. A second word over 6
                // characters gives the first word, the second word's first 4 characters and "..",
                // with no space; for example "Khách 12345678" shows "Khách1234..". A shorter
                // second word shows the full name unchanged.
                if (ShareNetWork.player.table.Listplayer[i].name.Split(' ').Length > 1)
                {
                    if (ShareNetWork.player.table.Listplayer[i].name.Split(' ')[0].Equals("Khách") && ShareNetWork.player.table.Listplayer[i].name.Split(' ')[1].Length > 6)
                        tvNameMaster.GetComponent<UILabel>().text = ShareNetWork.player.table.Listplayer[i].name.Split(' ')[0] + ShareNetWork.player.table.Listplayer[i].name.Split(' ')[1].Substring(0, 4) + "..";
                    else if (ShareNetWork.player.table.Listplayer[i].name.Split(' ')[0].Equals("Khách") && ShareNetWork.player.table.Listplayer[i].name.Split(' ')[1].Length <= 6)
                        tvNameMaster.GetComponent<UILabel>().text = ShareNetWork.player.table.Listplayer[i].name;
                }

                tvLevelMaster.GetComponent<UILabel>().text = mlevel;
            }
            else
            {
                sll = ShareNetWork.player.table.Listplayer[i].nick;
                slevel = "" + ShareNetWork.player.table.Listplayer[i].getLevelOther();
                if (ShareNetWork.player.table.Listplayer[i].name.Split(' ')[0].Trim().Length <= 12)
                    tvNameOther.GetComponent<UILabel>().text = ShareNetWork.player.table.Listplayer[i].name.Split(' ')[0].Trim();
                else
                    tvNameOther.GetComponent<UILabel>().text = ShareNetWork.player.table.Listplayer[i].name.Split(' ')[0].Trim().Substring(0, 9) + "..";

                // Same naming rules as for the local player's entry above.
                if (ShareNetWork.player.table.Listplayer[i].name.Split(' ').Length > 1)
                {
                    if (ShareNetWork.player.table.Listplayer[i].name.Split(' ')[0].Equals("Khách") && ShareNetWork.player.table.Listplayer[i].name.Split(' ')[1].Length > 6)
                        tvNameOther.GetComponent<UILabel>().text = ShareNetWork.player.table.Listplayer[i].name.Split(' ')[0] + ShareNetWork.player.table.Listplayer[i].name.Split(' ')[1].Substring(0, 4) + "..";
                    else if (ShareNetWork.player.table.Listplayer[i].name.Split(' ')[0].Equals("Khách") && ShareNetWork.player.table.Listplayer[i].name.Split(' ')[1].Length <= 6)
                        tvNameOther.GetComponent<UILabel>().text = ShareNetWork.player.table.Listplayer[i].name;
                }
                tvLevelOther.GetComponent<UILabel>().text = slevel;
            }
        }

        // Expects at least two entries. If entry 0 is not the local player, entry 1 is taken as
        // the local one without checking its nick.
        string uidyou = "", uidother = "";
        int iother = 0, iyou = 0;
        // iyou points at the local player's entry and iother at the opponent's.
        if (ShareNetWork.player.table.Listplayer[0].nick.Equals(hostname))
        {
            uidother = ShareNetWork.player.table.Listplayer[1].nick; uidyou = ShareNetWork.player.table.Listplayer[0].nick; iother = 1; iyou = 0;
        }
        else
        {
            uidother = ShareNetWork.player.table.Listplayer[0].nick; uidyou = ShareNetWork.player.table.Listplayer[1].nick; iother = 0; iyou = 1;
        }
        // Avatars load only for entries whose ilogin is 0. A texture already cached in ShareNative
        // is reused, so no new download happens.
        if (ShareNetWork.player.table.Listplayer[iyou].ilogin == 0)
        {
            if (ShareNative.textFb2 != null)
            {
                GetTexture(savataryou, ShareNative.textFb2);
            }
            else
            {
                StartCoroutine(GetTextureYou(ShareNetWork.player.table.Listplayer[iyou].nick, savataryou));
            }
        }
        if (ShareNetWork.player.table.Listplayer[iother].ilogin == 0)
        {
            if (ShareNative.textFbOther != null)
            {
                GetTexture(savatarother, ShareNative.textFbOther);
            }
            else
            {
                StartCoroutine(GetTextureOther(ShareNetWork.player.table.Listplayer[iother].nick, savatarother));
            }
        }
        // Stakes below 10000 show as the plain number; for example, 9500 shows "9500".
        tiencuoc = "" + ShareNetWork.player.table.money;
        if (ShareNetWork.player.table.money >= 10000 && ShareNetWork.player.table.money < 1000000)
        {
            // The double is converted with the current culture, so the separator may be '.' or
            // ','; both are trimmed below. For example, 25000 gives "25" (length 2), shown as
            // "25K", and 999999 gives "999.999", cut to "999K".
            tiencuoc = ""+ShareNetWork.player.table.money/1000.0;
            if (tiencuoc.Length > 4)
            {
                // Cutting to 3 characters can leave a trailing separator, which is dropped. For
                // example, 10050 gives "10.05", which is cut to "10." and shows "10K"; 1250000
                // gives "1.25", which has length 4 and so stays "1.25M".
                tiencuoc = tiencuoc.Substring(0,3).TrimEnd('.', ',')+"K";
            }
            else
            {
                tiencuoc = tiencuoc + "K";
            }
        }
        else if (ShareNetWork.player.table.money >= 1000000)
        {
            // Millions are shortened the same way. For example, 12345678 gives "12.345678", cut to
            // "12." and trimmed to "12M", and exactly 1000000 gives "1M".
            tiencuoc = "" + ShareNetWork.player.table.money / 1000000.0;
            if (tiencuoc.Length > 4)
            {
                tiencuoc = tiencuoc.Substring(0, 3).TrimEnd('.', ',') + "M";
            }
            else
            {
                tiencuoc = tiencuoc + "M";
            }
        }
        tvTiencuoc.GetComponent<UILabel>().text = tiencuoc;
    }

    /// <summary>
    /// Sets the table sprite, its atlas and the stick background. When player.tourId is negative,
    /// the choice follows table.tourid; otherwise it follows player.tourId. Checks run top to
    /// bottom and the first match wins. For example, tourId -1 with table.tourid 3 gives atlas a2,
    /// "table4" and st_bg3, and so does tourId 2. If nothing matches, the sprites keep what they
    /// showed before.
    /// </summary>
    private void veban()
    {
        if ((ShareNetWork.player.table.tourid == 0 && ShareNetWork.player.tourId < 0) || ShareNetWork.player.tourId == 0)
        {
            table.GetComponent<UISprite>().atlas = a1;
            table.GetComponent<UISprite>().spriteName = "table1";

            stick_bg.GetComponent<SpriteRenderer>().sprite = st_bg0;
        }
        else if ((ShareNetWork.player.table.tourid == 1 && ShareNetWork.player.tourId < 0) || ShareNetWork.player.tourId == 10)
        {
            table.GetComponent<UISprite>().atlas = a1;
            table.GetComponent<UISprite>().spriteName = "table2";

            stick_bg.GetComponent<SpriteRenderer>().sprite = st_bg1;
        }
        else if ((ShareNetWork.player.table.tourid == 2 && ShareNetWork.player.tourId < 0) || ShareNetWork.player.tourId == 1)
        {
            table.GetComponent<UISprite>().atlas = a2;
            table.GetComponent<UISprite>().spriteName = "table3";

            stick_bg.GetComponent<SpriteRenderer>().sprite = st_bg2;
        }
        else if ((ShareNetWork.player.table.tourid == 3 && ShareNetWork.player.tourId < 0) || ShareNetWork.player.tourId == 2)
        {
            table.GetComponent<UISprite>().atlas = a2;
            table.GetComponent<UISprite>().spriteName = "table4";

            stick_bg.GetComponent<SpriteRenderer>().sprite = st_bg3;
        }
        else if ((ShareNetWork.player.table.tourid == 4 && ShareNetWork.player.tourId < 0) || ShareNetWork.player.tourId == 3)
        {
            table.GetComponent<UISprite>().atlas = a3;
            table.GetComponent<UISprite>().spriteName = "table5";

            stick_bg.GetComponent<SpriteRenderer>().sprite = st_bg4;
        }
        else if ((ShareNetWork.player.table.tourid == 5 && ShareNetWork.player.tourId < 0) || ShareNetWork.player.tourId == 10)
        {
            table.GetComponent<UISprite>().atlas = a4;
            table.GetComponent<UISprite>().spriteName = "table7";

            stick_bg.GetComponent<SpriteRenderer>().sprite = st_bg5;
        }
        else if ((ShareNetWork.player.table.tourid == 6 && ShareNetWork.player.tourId < 0) || ShareNetWork.player.tourId == 4)
        {
            table.GetComponent<UISprite>().atlas = a4;
            table.GetComponent<UISprite>().spriteName = "table8";

            stick_bg.GetComponent<SpriteRenderer>().sprite = st_bg6;
        }
    }

    /// <summary>
    /// At aspect 1.51 or below, such as 4:3 (1.33) or 3:2 (1.5), it sets lowaspectratio and fixes
    /// dichgay at 8.2. It also sets the size1 cameras to 1.13 and the size8 cameras to 9, moves the
    /// on objects to y -260 and the off objects to y -350, and copies each frame to its off
    /// position. Wider screens such as 16:9 (1.78) only clear the flag and set dichgay to 7.6;
    /// camera sizes and positions are not restored. Either branch replaces the dichgay value Start
    /// derived.
    /// </summary>
    private void checkaspectratio()
    {
        if(Camera.main.aspect <= 1.51f)
        {
            lowaspectratio = true;
            dichgay = 8.2f;
            size1_camera1.GetComponent<Camera>().orthographicSize = 1.13f;
            size1_camera2.GetComponent<Camera>().orthographicSize = 1.13f;
            size1_camera3.GetComponent<Camera>().orthographicSize = 1.13f;
            size1_camera4.GetComponent<Camera>().orthographicSize = 1.13f;
            size1_camera5.GetComponent<Camera>().orthographicSize = 1.13f;
            size1_camera6.GetComponent<Camera>().orthographicSize = 1.13f;
            size1_camera7.GetComponent<Camera>().orthographicSize = 1.13f;
            size8_camera1.GetComponent<Camera>().orthographicSize = 9f;
            size8_camera2.GetComponent<Camera>().orthographicSize = 9f;
            size8_camera3.GetComponent<Camera>().orthographicSize = 9f;
            size8_camera4.GetComponent<Camera>().orthographicSize = 9f;

            rulemeson.transform.localPosition = new Vector3(rulemeson.transform.localPosition.x, -260, rulemeson.transform.localPosition.z);
            rulemesoff.transform.localPosition = new Vector3(rulemesoff.transform.localPosition.x, -350, rulemesoff.transform.localPosition.z);
            rulemesframe.transform.localPosition = rulemesoff.transform.localPosition;
            goiymeson0.transform.localPosition = new Vector3(goiymeson0.transform.localPosition.x, -260, goiymeson0.transform.localPosition.z);
            goiymesoff0.transform.localPosition = new Vector3(goiymesoff0.transform.localPosition.x, -350, goiymesoff0.transform.localPosition.z);
            goiymesframe0.transform.localPosition = goiymesoff0.transform.localPosition;
            goiymeson1.transform.localPosition = new Vector3(goiymeson1.transform.localPosition.x, -260, goiymeson1.transform.localPosition.z);
            goiymesoff1.transform.localPosition = new Vector3(goiymesoff1.transform.localPosition.x, -350, goiymesoff1.transform.localPosition.z);
            goiymesframe1.transform.localPosition = goiymesoff1.transform.localPosition;
            goiymeson2.transform.localPosition = new Vector3(goiymeson2.transform.localPosition.x, -260, goiymeson2.transform.localPosition.z);
            goiymesoff2.transform.localPosition = new Vector3(goiymesoff2.transform.localPosition.x, -350, goiymesoff2.transform.localPosition.z);
            goiymesframe2.transform.localPosition = goiymesoff2.transform.localPosition;
        }
        else
        {
            lowaspectratio = false;
            dichgay = 7.6f;
        }
    }

    /// <summary>
    /// Replaces the sprite on a's UI2DSprite with one cut from t, using the rect of the sprite it
    /// already holds and a centred pivot. So a must already carry a UI2DSprite whose sprite rect
    /// fits inside t.
    /// </summary>
    void GetTexture(GameObject a, Texture2D t)
    {
        UI2DSprite sprite2d = a.GetComponent<UI2DSprite>();
        sprite2d.sprite2D = UnityEngine.Sprite.Create(t, sprite2d.sprite2D.rect, new Vector2(0.5f, 0.5f));
    }

    /// <summary>
    /// Yielding the WWW resumes the coroutine once the download finishes. On success, the picture
    /// goes into a new texture stored in ShareNative.textFbOther, which dienthongtin checks first
    /// on later loads, and it is then shown on avatar the same way GetTexture does.
    /// </summary>
    private IEnumerator GetTextureOther(string uid, GameObject avatar)
    {
        // The request asks for a 145x145 picture, the same size as the texture created below.
        WWW url = new WWW("https://graph.facebook.com/" + uid + "/picture?height=145&type=normal&width=145");


        yield return url;
        // A failed download caches nothing, so the next loading screen tries again.
        if (url.error != null) yield break;

        ShareNative.textFbOther = new Texture2D(145, 145,TextureFormat.RGB24,false);
        url.LoadImageIntoTexture(ShareNative.textFbOther);

        UI2DSprite sprite2d = avatar.GetComponent<UI2DSprite>();
        sprite2d.sprite2D = UnityEngine.Sprite.Create(ShareNative.textFbOther, sprite2d.sprite2D.rect, new Vector2(0.5f,0.5f));
    }

    /// <summary>
    /// Same flow as GetTextureOther, but for the local player's picture, cached in
    /// ShareNative.textFb2.
    /// </summary>
    private IEnumerator GetTextureYou(string uid, GameObject avatar)
    {
        UnityPluginForWindowsPhone.myDebug.mDebug(1, "vao day load avatar");
        WWW url = new WWW("https://graph.facebook.com/" + uid + "/picture?height=145&type=normal&width=145");

        yield return url;
        // A failed download caches nothing, so the next loading screen tries again.
        if (url.error != null) yield break;

        ShareNative.textFb2 = new Texture2D(145, 145, TextureFormat.RGB24, false);
        url.LoadImageIntoTexture(ShareNative.textFb2);

        UI2DSprite sprite2d = avatar.GetComponent<UI2DSprite>();
        sprite2d.sprite2D = UnityEngine.Sprite.Create(ShareNative.textFb2, sprite2d.sprite2D.rect, new Vector2(0.5f,0.5f));
    }
}
