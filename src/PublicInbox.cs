/*
 * Activates the assigned uigame object when the scene starts; Update does nothing.
 */
using UnityEngine;

public class PublicInbox : MonoBehaviour {

	public GameObject uigame;
	
	void Start () {
		uigame.SetActive(true);
	}
	
	void Update () {
	
	}
}
