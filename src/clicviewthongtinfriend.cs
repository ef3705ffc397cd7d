/*
 * Passes one friend's details to ShareNetWork when the object is clicked, then sets
 * iscallviewthongtinfriend. The friend is picked by matching the object's name against each
 * vFriends index.
 */
using System;
using UnityEngine;
using UnityPluginForWindowsPhone;

public class clicviewthongtinfriend : MonoBehaviour
{
    private void Start()
    {
    }
    private void OnClick()
    {
        for (int index = 0; index < ShareNetWork.player.vFriends.Count; ++index)
        {
            // For example, an object named "itembanbe0" selects the first friend. If no name
            // matches, nothing is set.
            if (this.gameObject.name.Equals("itembanbe" + index))
            {
                ShareNetWork.useridviewthongtinfriend = ShareNetWork.player.vFriends[index].userid;
                ShareNetWork.iloginviewthongtinfriend = ShareNetWork.player.vFriends[index].ilogin;
                ShareNetWork.nickviewthongtinfriend = ShareNetWork.player.vFriends[index].nick;
                ShareNetWork.nameviewthongtinfriend = ShareNetWork.player.vFriends[index].name;
                // The level is stored as worked out by getLevel from the friend's xp.
                ShareNetWork.levelviewthongtinfriend = ShareNetWork.getLevel(ShareNetWork.player.vFriends[index].xp);
                ShareNetWork.iscallviewthongtinfriend = true;
                break;
            }
        }
    }
}
