/*
 * Drives the shop's top menu. Each time it is enabled it shows the gold and jewel totals and, if
 * ShareNetWork.iCallShop asks for it, jumps straight to the gold, jewel or stick frame. The open
 * methods share ShareNetWork.isshowdialogpublic as a one-at-a-time gate, which stays set until the
 * opened panel clears it, as MuaKimCuong.initvip does.
 */
using UnityEngine;
using UnityPluginForWindowsPhone;
public class ShopControl : MonoBehaviour {
    public GameObject tvTotalMoney, totalJewel;
    public GameObject FrameMuaGold;
    public GameObject FrameJewel;
    public GameObject FrameBuyStick;
    public GameObject FrameShop;
    void Start () {
        ShareNetWork.iscalldrawiconpublicinvite = true;
    }
    /// <summary>
    /// True only when the menu opened without a routing request; OnDisable then records scene 6, as
    /// it also does when the current scene is 7 or 8.
    /// </summary>
    bool shopscene = false;
    void OnDisable() {
        if (shopscene || ShareNetWork.icurrscene == 8 || ShareNetWork.icurrscene == 7) {
            ShareNetWork.icurrscene = 6;
        }
    }
    void OnEnable() {
        ShopPublic.sceneshop = 0;
        tvTotalMoney.GetComponent<UILabel>().text = string.Empty + ShareNetWork.player.moneys;
        totalJewel.GetComponent<UILabel>().text = string.Empty + ShareNetWork.player.jewel;
        ShareNetWork.isshowdialogpublic = false;
        ListAudio.numsound.Add("100");
        shopscene = true;
        if(ShareNetWork.iCallShop == 1) {
            shopscene = false;
            CallMuaGold();
        } else if(ShareNetWork.iCallShop == 2) {
            shopscene = false;
            CallMuaKimCuong();
        } else if (ShareNetWork.iCallShop == 3) {
            shopscene = false;
            CallShopStick();
        }
    }
    public void CallMuaGold() {
        ListAudio.numsound.Add("3");
        if (ShareNetWork.isshowdialogpublic)
            return;
        ShareNetWork.isshowdialogpublic = true;
        // The frame opens only if its panel is not already active and isdangogameovertattay is
        // false; the gate is set even when nothing opens.
        if (!MuaGoldControl.inmuagold && !ShareNetWork.isdangogameovertattay) {
            FrameShop.SetActive(false);
            FrameBuyStick.SetActive(false);
            FrameMuaGold.SetActive(true);
        }
    }
    public void CallMuaKimCuong() {
        ListAudio.numsound.Add("3");
        if (ShareNetWork.isshowdialogpublic)
            return;
        ShareNetWork.isshowdialogpublic = true;
        if (!MuaKimCuong.inmuagold && !ShareNetWork.isdangogameovertattay) {
            FrameShop.SetActive(false);
            FrameBuyStick.SetActive(false);
            FrameJewel.SetActive(true);
        }
    }
    public void CallShopStick() {
        ListAudio.numsound.Add("3");
        if (ShareNetWork.isshowdialogpublic)
            return;
        ShareNetWork.isshowdialogpublic = true;
        FrameShop.SetActive(false);
        FrameBuyStick.SetActive(true);
    }
    /// <summary>
    /// Escape in Update also calls this; it always frees unused assets and reloads Game with
    /// iGameOver 2.
    /// </summary>
    public void CallBack() {
        ListAudio.numsound.Add("3");
        ShareNetWork.iGameOver = 2;
        Resources.UnloadUnusedAssets();
        AutoFade.LoadLevel("Game", 0.5f, 0.2f, Color.clear);
    }
    void Update() {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            CallBack();
        }
    }
}
