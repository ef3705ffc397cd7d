/*
 * Fills the labels of a friends screen with localized text when the component starts. Each label's
 * text is copied from a static string on UnityPluginForWindowsPhone.LanguageScene, so the labels
 * show whatever strings that class holds at that moment.
 */
using UnityEngine;
using UnityPluginForWindowsPhone;

public class FriendsPublic : MonoBehaviour
{
    /// <summary>
    /// Every UILabel field must be assigned in the Inspector, since Start writes to each one.
    /// </summary>
    public UILabel onfriend;
    public UILabel numberhoa;
    public UILabel playernamehoa;
    public UILabel levelhoa;
    public UILabel achievementhoa;
    public UILabel inviteplayhoa;
    public UILabel rank;
    public UILabel totalwinnings;
    public UILabel earnwinnings;
    public UILabel winthebiggest;
    public UILabel tournamentwon;
    public UILabel gamewon;
    public UILabel winpercentage;
    public UILabel winstreak;
    public UILabel ballsintothehole;
    /// <summary>
    /// The labels are filled once, in order. A null label throws and leaves the labels after it
    /// unfilled.
    /// </summary>
    private void Start()
    {
        this.numberhoa.text = UnityPluginForWindowsPhone.LanguageScene.numberhoa;
        this.playernamehoa.text = UnityPluginForWindowsPhone.LanguageScene.playernamehoa;
        this.levelhoa.text = UnityPluginForWindowsPhone.LanguageScene.levelhoa;
        this.achievementhoa.text = UnityPluginForWindowsPhone.LanguageScene.achievementhoa;
        this.inviteplayhoa.text = UnityPluginForWindowsPhone.LanguageScene.inviteplayhoa;
        this.rank.text              = UnityPluginForWindowsPhone.LanguageScene.rank;
        this.totalwinnings.text     = UnityPluginForWindowsPhone.LanguageScene.totalwinnings;
	  	this.earnwinnings.text      = UnityPluginForWindowsPhone.LanguageScene.earnwinnings;
	  	this.winthebiggest.text     = UnityPluginForWindowsPhone.LanguageScene.winthebiggest;
      	this.tournamentwon.text     = UnityPluginForWindowsPhone.LanguageScene.tournamentwon;
      	this.gamewon.text           = UnityPluginForWindowsPhone.LanguageScene.gamewon;
      	this.winpercentage.text     = UnityPluginForWindowsPhone.LanguageScene.winpercentage;
      	this.winstreak.text         = UnityPluginForWindowsPhone.LanguageScene.winstreak;
       	this.ballsintothehole.text   = UnityPluginForWindowsPhone.LanguageScene.ballsintothehole;
        // onfriend is filled from the nofriend string rather than a string of its own name.
        this.onfriend.text = UnityPluginForWindowsPhone.LanguageScene.nofriend;
    }
    private void Update()
    {
    }
}
