/*
 * Starts an invite to one friend, chosen by the clicked object's name, by setting shared fields on
 * ShareNetWork.
 */
using System;
using UnityEngine;
using UnityPluginForWindowsPhone;

public class clickinvitefriend : MonoBehaviour
{
    private void Start()
    {
    }
    private void OnClick()
    {
        for (int index = 0; index < ShareNetWork.player.vFriends.Count; ++index)
        {
            // For example, "sinviteplay2" selects vFriends[2]. If nothing matches, the shared
            // fields are left unchanged.
            if (this.gameObject.name.Equals("sinviteplay" + index))
            {
                ShareNetWork.useridfriendinvite = ShareNetWork.player.vFriends[index].userid;
                ShareNetWork.xpfriendinvite = ShareNetWork.player.vFriends[index].xp;
                ShareNetWork.iscallsendinvite = true;
                break;
            }
        }
    }
}
