/*
 * Scales the offline scene to ShareNetWork.resizecameramain, treating 8 as the base size: the
 * camera, the stable object's x position and scale and the stick collider's offset are all
 * multiplied by resizecameramain / 8. It also keeps the screen awake and then raises the static
 * initcontrol flag, and on disable it sets ShareNetWork.icurrscene to 3.
 */
using System.Security.Cryptography;
using UnityPluginForWindowsPhone;
using LitJson;
using UnityEngine;

public class OfflineControl : MonoBehaviour
{
    public static bool initcontrol = false;

    public BoxCollider2D stickmovebox;
    public Camera maincamera;
    public GameObject stable;
    // Use this for initialization  
    void Start()
    {
        maincamera.orthographicSize = UnityPluginForWindowsPhone.ShareNetWork.resizecameramain;
        // With resizecameramain at 8 the x position stays unchanged, and at 4 it is halved; y and
        // z are reset to zero.
        stable.transform.localPosition = new Vector3(stable.transform.localPosition.x * UnityPluginForWindowsPhone.ShareNetWork.resizecameramain / 8.0f, 0.0f, 0.0f);
        // The z scale is forced to 0, so the object is flattened.
        stable.transform.localScale = new Vector3(stable.transform.localScale.x * UnityPluginForWindowsPhone.ShareNetWork.resizecameramain / 8.0f, stable.transform.localScale.y * UnityPluginForWindowsPhone.ShareNetWork.resizecameramain / 8.0f, 0.0f);
        float yoffset = UnityPluginForWindowsPhone.ShareNetWork.resizecameramain * 4.768372e-07f / 8.0f;
        stickmovebox.offset = new Vector2(0.0f, yoffset);
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        UnityPluginForWindowsPhone.ShareNetWork.iscalldrawiconpublicinvite = true;
        // Set only after all sizing is done; nothing in this file sets it back to false.
        initcontrol = true;

    }

    void OnDisable()
    {
        UnityPluginForWindowsPhone.ShareNetWork.icurrscene = 3;

    }

}
