/*
 * Promotion click handler: matches this object's name "sview"+i to vKhuyenMai[i], then sets the
 * Inbox flag for gold or gaydanh images.
 */
using UnityEngine;
using UnityPluginForWindowsPhone;

public class clickkhuyenmai : MonoBehaviour {

	void Start () {
	
	}
	void OnClick(){
		for(int i = 0; i < ShareNetWork.player.vKhuyenMai.Count; i++){
			if(gameObject.name.Equals("sview"+i)){
				if((ShareNetWork.player.vKhuyenMai[i].image.Equals("gold"))){
					Inbox.iscallnapgold = true;
				}else if((ShareNetWork.player.vKhuyenMai[i].image.Equals("gaydanh"))){
					Inbox.iscallmuagay = true;
				}
			}
		}
	}
}
