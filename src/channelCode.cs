/// <summary>
/// The build's channel and version, sent with each login.
/// </summary>
public class channelCode
{
	public static string channel = "winphone:1";
	public static string phienbanbuild = "2.7";
	public static string ngaycapnhat = "2014";
	public static string vcode = "27";
}

public enum provider
{
	CHPlay,
	WinPhone
}

/// <summary>
/// The store the build is sold through.
/// </summary>
public class Provider
{
	public static provider current;

	public static void setprovider(provider p)
	{
		current = p;
	}
}

/// <summary>
/// The cheat codes typed into the gift-code boxes, kept on the device.
/// </summary>
public class CheatGame
{
	public static bool ischeatcode;
	public static string smesscheatcode = string.Empty;
}
