using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using UnityPluginForWindowsPhone;
using Xunit;

// The tests' side of the host: a game server stand-in on free ports of this machine, WWW pointed
// at it, PlayerPrefs in a file of their own, and frames run until something holds.
public class ServerFixture : IDisposable
{
	public GameServer server;

	public ServerFixture()
	{
		TcpListener l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int port = ((IPEndPoint) l.LocalEndpoint).Port;
		TcpListener w = new TcpListener(IPAddress.Loopback, 0);
		w.Start();
		int web = ((IPEndPoint) w.LocalEndpoint).Port;
		l.Stop();
		w.Stop();
		server = new GameServer(port, web);
		server.Start();
		WWW.Redirect = "http://127.0.0.1:" + web;
		ShareNetWork.defIP = "127.0.0.1";
		UnityHost.OnLoadLevel = Scenes.Load;
	}

	public void Dispose()
	{
		server.Stop();
	}
}

[CollectionDefinition("server")]
public class ServerCollection : ICollectionFixture<ServerFixture>
{
}

public static class TestHost
{
	/// <summary>
	/// A new start of the game: no scene, empty PlayerPrefs. The session stays, as the game has
	/// one for its whole run (a second one's timer would still drive the shared flags).
	/// </summary>
	public static void Fresh()
	{
		UnityHost.UnloadScene();
		PlayerPrefs.FilePath = Path.GetTempFileName();
		ShareNetWork.isBackLogin = false;
		ShareNetWork.player = null;
		ShareNetWork.isdoccongxong = false;
		ShareNetWork.baotri = 0;
		Application.isQuit = false;
		PublicControl.tvmessage = string.Empty;
	}

	public static void Load(string scene)
	{
		UnityHost.UnloadScene();
		Scenes.Load(scene);
	}

	/// <summary>
	/// Runs frames until the condition holds, for at most the given seconds.
	/// </summary>
	public static bool Until(Func<bool> dieukien, double seconds = 15)
	{
		DateTime het = DateTime.Now.AddSeconds(seconds);
		while (DateTime.Now < het)
		{
			UnityHost.Frame();
			if (dieukien()) return true;
			Thread.Sleep(10);
		}
		return false;
	}

	public static void Do(params string[] lenh)
	{
		foreach (string l in lenh) Program.Command(l);
	}

	/// <summary>
	/// Login scene up, the server's address read and the session connected.
	/// </summary>
	public static void StartLogin()
	{
		Load("Login");
		Assert.True(Until(() => ShareNetWork.isdoccongxong && ShareNetWork.isConnect && !ShareNetWork.disconnect && !Program.Find("PanelLoading").activeSelf));
	}

	public static bool Message(string text)
	{
		return Until(() => Program.Find("DialogMessage").activeSelf && PublicControl.tvmessage == text);
	}
}
