// The host program: it plays Unity's part for the game scripts. It builds each scene the scripts
// load, runs about 60 frames a second and passes on what the user types:
//   click NAME        OnClick to the object NAME, or the method NAME (public or not) of the scene's scripts
//   type NAME TEXT    TEXT into the input NAME
//   key Escape        a key press
//   press X Y | drag X Y | release X Y   the mouse at a screen point
//   wait N            N seconds of frames
//   pause 1 | pause 0 OnApplicationPause(true / false) to the scripts
//   show              the scene, its active objects with their texts and sprites, the message box
//   quit
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Threading;
using UnityEngine;

public static class Program
{
	public static string scene;

	public static int Main(string[] args)
	{
		UnityHost.OnLoadLevel = Scenes.Load;
		// The server's address before readContent2 gives it: a setting, this machine by default.
		UnityPluginForWindowsPhone.ShareNetWork.defIP = Environment.GetEnvironmentVariable("GAME_SERVER_HOST") ?? "127.0.0.1";
		Scenes.Load("Login");
		BlockingCollection<string> lines = new BlockingCollection<string>();
		new Thread(() =>
		{
			string l;
			while ((l = Console.ReadLine()) != null) lines.Add(l);
			lines.Add("quit");
		}) { IsBackground = true }.Start();
		while (!Application.isQuit)
		{
			string line;
			if (lines.TryTake(out line, 16))
			{
				// a command that throws is printed and the host goes on, as Unity logs a handler's exception
				try
				{
					if (!Command(line.Trim())) break;
				}
				catch (Exception e)
				{
					Console.Error.WriteLine("[Exception] " + (e is TargetInvocationException && e.InnerException != null ? e.InnerException : e));
				}
			}
			UnityHost.Frame();
		}
		return 0;
	}

	/// <summary>
	/// Carries out one typed command; false for quit.
	/// </summary>
	public static bool Command(string line)
	{
		string[] w = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return true;
		switch (w[0])
		{
			case "quit":
				return false;
			case "click":
				Click(w[1]);
				break;
			case "type":
				GameObject o = Find(w[1]);
				if (o == null)
				{
					Console.WriteLine("? no " + w[1]);
					break;
				}
				o.GetComponent<UIInput>().value = w.Length > 2 ? w[2] : string.Empty;
				break;
			case "key":
				Input.PressKey((KeyCode) Enum.Parse(typeof(KeyCode), w[1]));
				break;
			case "press":
			case "drag":
			case "release":
				string[] xy = line.Split(' ');
				Vector3 p = new Vector3(float.Parse(xy[1], CultureInfo.InvariantCulture), float.Parse(xy[2], CultureInfo.InvariantCulture), 0f);
				Input.SetMouse(p, w[0] != "release");
				UnityHost.Frame();
				break;
			case "pause":
				UnityHost.Pause(w[1] == "1");
				break;
			case "wait":
				UnityHost.Run(float.Parse(w[1], CultureInfo.InvariantCulture));
				break;
			case "show":
				Console.Write(Show());
				break;
			default:
				Console.WriteLine("? " + line);
				break;
		}
		return true;
	}

	/// <summary>
	/// An object of the scene by name, active or not, searched through every root.
	/// </summary>
	public static GameObject Find(string name)
	{
		foreach (GameObject r in UnityHost.Roots)
		{
			GameObject go = Find(r, name);
			if (go != null) return go;
		}
		return null;
	}

	static GameObject Find(GameObject go, string name)
	{
		if (go.name == name) return go;
		for (int i = 0; i < go.transform.childCount; i++)
		{
			GameObject c = Find(go.transform.GetChild(i).gameObject, name);
			if (c != null) return c;
		}
		return null;
	}

	/// <summary>
	/// As an NGUI button: OnClick to the object, else the scripts' method of that name, public or not.
	/// </summary>
	public static void Click(string name)
	{
		GameObject go = Find(name);
		if (go != null && go.activeInHierarchy)
		{
			UnityHost.Click(go);
			return;
		}
		foreach (GameObject r in UnityHost.Roots)
		{
			foreach (MonoBehaviour b in r.GetComponentsInChildren<MonoBehaviour>())
			{
				MethodInfo m = b.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null);
				if (m != null && b.gameObject.activeInHierarchy)
				{
					m.Invoke(b, null);
					return;
				}
			}
		}
		Console.WriteLine("? no " + name);
	}

	public static string Show()
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder("[scene " + scene + "]\n");
		foreach (GameObject r in UnityHost.Roots) Show(r, 0, sb);
		if (PublicControl.tvmessage != null && Find("DialogMessage") != null && Find("DialogMessage").activeInHierarchy)
		{
			sb.Append("[message] " + PublicControl.tvmessage + "\n");
		}
		return sb.ToString();
	}

	static void Show(GameObject go, int depth, System.Text.StringBuilder sb)
	{
		if (!go.activeSelf) return;
		sb.Append(new string(' ', depth * 2) + go.name);
		UILabel l = go.GetComponent<UILabel>();
		if (l != null && !string.IsNullOrEmpty(l.text)) sb.Append(" \"" + l.text + "\"");
		UISprite s = go.GetComponent<UISprite>();
		if (s != null && !string.IsNullOrEmpty(s.spriteName)) sb.Append(" [" + s.spriteName + "]");
		UIInput i = go.GetComponent<UIInput>();
		if (i != null && !string.IsNullOrEmpty(i.value)) sb.Append(" <" + i.value + ">");
		if (go.GetComponent<SpriteRenderer>() != null) sb.Append(string.Format(CultureInfo.InvariantCulture, " @({0:0.00}, {1:0.00})", go.transform.position.x, go.transform.position.y));
		sb.Append("\n");
		for (int k = 0; k < go.transform.childCount; k++) Show(go.transform.GetChild(k).gameObject, depth + 1, sb);
	}
}
