/*
 * Hosts the shop at scene level. Start resets sceneshop and arms isrecon, and the two Call methods
 * switch between the gold and jewel panels. Update swaps the shop panel for the reconnect panel
 * when the network drops.
 */
using UnityEngine;
using UnityPluginForWindowsPhone;
public class ShopPublic : MonoBehaviour {
    public static bool isrecon = false;
    public GameObject FrameBuyStick;
    public static int sceneshop = 0;
    public GameObject PanelShop, PanelMuaGold, PanelMuaJewel, PanelRecon;
    float lasttimeudpsyn = 0;
    void Start () {
        sceneshop = 0;
        isrecon = true;
    }
    void OnApplicationPause(bool pauseStatus) {
        // setnullTCP is called on the session whenever the app is paused.
        if (pauseStatus) {
            ShareNetWork.session.setnullTCP();
        }
    }
    public void CallMuaGold() {
        ListAudio.numsound.Add("3");
        PanelShop.SetActive(false);
        FrameBuyStick.SetActive(false);
        PanelMuaJewel.SetActive(false);
        PanelMuaGold.SetActive(true);
    }
    public void CallMuaKimCuong() {
        ListAudio.numsound.Add("3");
        PanelShop.SetActive(false);
        FrameBuyStick.SetActive(false);
        PanelMuaGold.SetActive(false);
        PanelMuaJewel.SetActive(true);
    }
    void Update() {
        // isrecon is cleared here, so the reconnect panel is shown only once for each arming by
        // Start.
        if(ShareNetWork.disconnect && ShareNetWork.player != null && isrecon) {
            isrecon = false;
            PanelShop.SetActive(false);
            PanelRecon.SetActive(true);
        }
    }
}
