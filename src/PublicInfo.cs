/*
 * Sets up the public info panel once when it starts: it fits the camera's orthographic size to the
 * screen's aspect ratio, fills every heading label with the current language's text from
 * LanguageScene, and then activates the Info object.
 */
using UnityEngine;
using UnityPluginForWindowsPhone;


public class PublicInfo : MonoBehaviour
{
	public GameObject Info;
	public UIRoot uigame;
	public GameObject camInfo;

	public UILabel rank;
	public UILabel totalwinnings;
	public UILabel earnwinnings;
	public UILabel winthebiggest;
	public UILabel tournamentwon;
	public UILabel gamewon;
	public UILabel winpercentage;
	public UILabel winstreak;
	public UILabel ballsintothehole;
	public UILabel newestfriends;
	public UILabel newestachievement;

	// Use this for initialization
	void Start ()
	{
		
		// At a 3:2 screen, scale is 0, nu is 676 and the size is 676 × 3.83 / 614 ≈ 4.22. At 16:9,
		// scale ≈ 0.278, nu = (int)(676 − 102.9) = 573 and the size ≈ 3.57, so wider screens zoom
		// the camera in.
		float scale = ((float)Screen.width / (float)Screen.height) - 1.5f;
		int nu = (int)(676f - scale * 100f / 0.27f);
		camInfo.GetComponent<Camera> ().orthographicSize = nu * 3.83f / 614f;

		rank.text = LanguageScene.rank;
		totalwinnings.text = LanguageScene.totalwinnings;
		earnwinnings.text = LanguageScene.earnwinnings;
		winthebiggest.text = LanguageScene.winthebiggest;
		tournamentwon.text = LanguageScene.tournamentwon;
		gamewon.text = LanguageScene.gamewon;
		winpercentage.text = LanguageScene.winpercentage;
		winstreak.text = LanguageScene.winstreak;
		ballsintothehole.text = LanguageScene.ballsintothehole;
		newestfriends.text = LanguageScene.newestfriends;
		newestachievement.text = LanguageScene.newestachievement;


		Info.SetActive (true);

	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
