using UnityEngine;
using Facebook;

/// <summary>
/// The game's Facebook wrapper. Made with only its owner it signs in and hands the user to the
/// login screen; made with a caption and description it posts them to the feed once signed in.
/// </summary>
public class Face
{
	private MonoBehaviour owner;
	private bool isfeed;
	private string caption, description, picture;

	public Face(MonoBehaviour owner)
	{
		this.owner = owner;
	}

	public Face(MonoBehaviour owner, string caption, string description) : this(owner, true, caption, description, string.Empty)
	{
	}

	public Face(MonoBehaviour owner, bool isfeed, string caption, string description, string picture)
	{
		this.owner = owner;
		this.isfeed = isfeed;
		this.caption = caption;
		this.description = description;
		this.picture = picture;
	}

	public void CallFBInit()
	{
		FB.Init(OnInitComplete);
	}

	private void OnInitComplete()
	{
		FB.Login(LoginCallback);
	}

	private void LoginCallback(bool ok)
	{
		LoginControl login = owner as LoginControl;
		if (isfeed)
		{
			if (ok)
			{
				CallFBFeed(caption, description, picture);
			}
		}
		else if (login != null)
		{
			if (ok)
			{
				login.CallLoginFaceToServer(FB.UserId, FB.UserName);
			}
			else
			{
				login.CallCancelLoginFace();
			}
		}
	}

	public void CallFBFeed(string caption, string description)
	{
		CallFBFeed(caption, description, string.Empty);
	}

	public void CallFBFeed(string caption, string description, string picture)
	{
		if (FB.IsLoggedIn)
		{
			FB.Feed(caption, description, picture);
		}
	}
}
