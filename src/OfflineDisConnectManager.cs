/*
 * Passes out-of-home, disconnect and reconnect events from the session messenger to Unity's frame
 * loop. The callbacks only store the value and raise a receive flag, and Update consumes those
 * flags each frame. Static fields hold match state that other scripts can read. Pausing the app
 * sends message 10 with "True" and drops the UDP link. setrestart asks for the connection flags to
 * be cleared on the next frame.
 */
using UnityEngine;
using UnityPluginForWindowsPhone;
using LitJson;

public class OfflineDisConnectManager : MonoBehaviour, disconnectListener, outhomeListener, reconnectListener
{
    public bool paused = false;
    public static bool playeroutofgame = false;
    public bool isrecv1 = false, isrecv2 = false, isrecv3 = false, isrecv4 = false, isrecv5 = false;
    public static bool outhome = false;

    public bool isrecvdiscon = false;
    public bool disconnect = false;

    public bool isrecvrecon = false;
    public bool reconnect = false;

    public static bool disconnectcase = false;

    public static bool requestconnectcase4 = false;
    public static bool disconnectstate = false;
    /// <summary>
    /// reStart sets this to -1.
    /// </summary>
    public static int firstmove_preserve;

  

    public static string ml;
    public static string sl;
    public static string mlevel;
    public static string slevel;
    public static string tiencuoc;

    public static bool isshootable;
    public static bool isnewshot;
    public static bool penalty = false;
    public static bool penaltyadv = false;

    public static bool selectballforfirstplayer = false;
    public static bool selectballforsecondplayer = false;
    public static bool endgameplayer1 = false, endgameplayer2 = false;
    public static bool isselectball = false;

    public static bool localnewballinhole = false;
    public static bool localball0inhole = false;
    public static bool localball8inhole = false;
    public static bool localsmallballinwall = false;
    public static bool localbigballinwall = false;



    public static int hostplayer;
    public static int firstmove;
    public static int firstmoveadv;
    public static int nbih;
    public static int localballfirsttouch;
    public static int localnumberballinwall;

    public static float xtimeline = 0.0f;


    public static float[] posx;
    public static float[] posy;

    
    
    public static int[] ingame;

    public static int[] localbih;

    public static bool[] smallball;
    public static bool[] bigball;


    public static bool isrestart = false;

    void Start()
    {
        // Flags are cleared before the listeners are registered, so a callback cannot set a flag
        // that is then wiped.
        reStart();
        UnityPluginForWindowsPhone.ShareNetWork.session.itsMessenger.setOutHomeListener(this);
        UnityPluginForWindowsPhone.ShareNetWork.session.itsMessenger.setDisConnectListener(this);
        UnityPluginForWindowsPhone.ShareNetWork.session.itsMessenger.setReConnectListener(this);
    }

    public static void setrestart()
    {
        isrestart = true;
    }

    private void reStart()
    {
        isrecv1 = false;
        isrecv2 = false;
        isrecv3 = false;
        isrecv4 = false;
        isrecv5 = false;

        disconnect = false;
        reconnect = false;

        disconnectstate = false;
        disconnectcase = false;

        requestconnectcase4 = false;
        firstmove_preserve = -1;

        isrestart = false;
    }

    void Update()
    {        

        // setrestart is static and cannot reach instance fields, so the reset is deferred to this
        // frame.
        if (isrestart)
        {
            reStart();
        }

        // The flag is consumed so each callback is handled once; outhome ends up false whatever
        // value doneouthome stored.
        if (isrecv1)
        {
            isrecv1 = false;
            outhome = false;
        }

        // disconnectcase latches true whatever value arrived in disconnect, and only reStart
        // clears it.
        if (isrecvdiscon)
        {
            isrecvdiscon = false;
            disconnectcase = true;

        }

    }
    void OnApplicationPause(bool pauseStatus)
    {
        paused = pauseStatus;
        if (paused)
        {
            
            // The out-of-home message is sent over TCP before the UDP session is nulled.
            synOutHome(true);
            Messenger.isrecv17 = false;
            ShareNetWork.session.setnullUDP();
        }
        else
        {

        }
    }

    public static void synOutHome(bool og)
    {
        Message msg10 = new Message(10);
        // bool concatenated with a string gives "True" or "False".
        UnityPluginForWindowsPhone.myIO.writeString("" + og, msg10);
        ShareNetWork.session.sendMessageTCP(msg10);
    }

    /// <summary>
    /// Messenger callbacks only store state here; Update does the work on the next frame.
    /// </summary>
    public virtual void doneouthome(bool og)
    {
        outhome = og;
        isrecv1 = true;
    }
    public virtual void donedisconnect(bool dcn)
    {
        disconnect = dcn;
        isrecvdiscon = true;
    }
    public virtual void donereconnect(bool drn)
    {
        reconnect = drn;
        isrecvrecon = true;
    }
}
