using UnityEngine;

/// <summary>
/// Turns on the game UI at start.
/// </summary>
public class PublicInbox : MonoBehaviour {

	public GameObject uigame;
	
	void Start () {
		float aspet = ((float)Screen.width)/((float)Screen.height) - 1.5f;
		uigame.SetActive(true);
	}
	
	void Update () {
	
	}
}
