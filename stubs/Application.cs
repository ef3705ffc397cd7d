// Stand-in for the Unity engine (UnityEngine): Application, Screen, SleepTimeout, SystemInfo,
// QualitySettings and Debug, answering as a desktop process would.
using System;
using System.Runtime.InteropServices;

namespace UnityEngine
{
	public static class Application
	{
		/// <summary>Name of the scene last loaded through LoadLevel.</summary>
		public static string loadedLevelName { get; internal set; } = "";

		/// <summary>Set by Quit(); the host reads it to stop.</summary>
		public static bool isQuit;

		/// <summary>Unloads the current scene and has the host build the named one
		/// (UnityHost.OnLoadLevel); inside a frame this happens at the frame's end.</summary>
		public static void LoadLevel(string name)
		{
			UnityHost.RequestLoadLevel(name);
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("[Application.OpenURL] " + url);
		}

		public static void Quit()
		{
			Console.WriteLine("[Application.Quit]");
			isQuit = true;
		}
	}

	public static class Screen
	{
		public static int width = 800;
		public static int height = 480;
		public static int sleepTimeout = SleepTimeout.SystemSetting;
		public static bool fullScreen;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class SystemInfo
	{
		/// <summary>Stable per machine: env UNITY_DEVICE_ID, else "device-" + machine name.</summary>
		public static string deviceUniqueIdentifier
		{
			get
			{
				string env = Environment.GetEnvironmentVariable("UNITY_DEVICE_ID");
				return string.IsNullOrEmpty(env) ? "device-" + Environment.MachineName : env;
			}
		}

		public static string deviceName { get { return Environment.MachineName; } }

		public static string deviceModel { get { return "Desktop (" + RuntimeInformation.OSArchitecture + ")"; } }

		public static string operatingSystem { get { return RuntimeInformation.OSDescription; } }

		/// <summary>Memory in megabytes.</summary>
		public static int systemMemorySize
		{
			get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); }
		}
	}

	public static class QualitySettings
	{
		public static void SetQualityLevel(int index) { }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }

		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
	}
}
