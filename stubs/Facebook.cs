// Stand-in for the Facebook SDK (namespace Facebook): sign-in and posting are not rebuilt. It signs
// in as the user set for it on this machine (FB_USER_ID and FB_USER_NAME in the environment, or
// FB.UserId / FB.UserName set by a test) and cancels when none is set; a feed post is printed.
using System;

namespace Facebook
{
	public static class FB
	{
		public static string UserId = Environment.GetEnvironmentVariable("FB_USER_ID");
		public static string UserName = Environment.GetEnvironmentVariable("FB_USER_NAME");
		public static bool IsLoggedIn;

		public static void Init(Action onInitComplete)
		{
			onInitComplete();
		}

		public static void Login(Action<bool> callback)
		{
			IsLoggedIn = !string.IsNullOrEmpty(UserId);
			callback(IsLoggedIn);
		}

		public static void Feed(string caption, string description, string picture)
		{
			Console.WriteLine("[FB.Feed] " + UserId + ": " + caption + " | " + description + " | " + picture);
		}
	}
}
