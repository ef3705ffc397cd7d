/*
 * Copies localized strings from LanguageScene into the shop's labels once at Start, filling the
 * matching labels of the gold and jewel panels with the same text. It then activates the uigame
 * object; Update has no per-frame work.
 */
using UnityEngine;
using UnityPluginForWindowsPhone;
public class RootShop : MonoBehaviour {
    public GameObject uigame;
    public UILabel force, aim, spin;
    public UILabel earnvippointsbuypurchasingdiamondsorgold, earnvippointsbuypurchasingdiamondsorjewel;
    public UILabel youaregold, vippointgold, buygoldsgold, buydiamondgold, freegoldgold;
    public UILabel youarejewel, vippointjewel, buygoldsjewel, buydiamondjewel, freegoldjewel;
    void Start () {
        force.text = LanguageScene.force;
        aim.text = LanguageScene.aim;
        spin.text = LanguageScene.spin;
        earnvippointsbuypurchasingdiamondsorgold.text = LanguageScene.earnvippointsbuypurchasingdiamondsorgold;
        earnvippointsbuypurchasingdiamondsorjewel.text = LanguageScene.earnvippointsbuypurchasingdiamondsorgold;
        youaregold.text = youarejewel.text = LanguageScene.youare;
        vippointgold.text = vippointjewel.text = LanguageScene.vippoint;
        buygoldsgold.text = buygoldsjewel.text = LanguageScene.buygolds;
        buydiamondgold.text = buydiamondjewel.text = LanguageScene.buydiamond;
        freegoldgold.text = freegoldjewel.text = LanguageScene.freegold;
        // uigame is shown only after every label holds its localized text.
        uigame.SetActive(true);
    }
    void Update() {

    }
}
