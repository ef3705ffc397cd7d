// The scenes the host builds, by the names the scripts load; a scene no builder knows loads empty.
using System;
using System.Collections.Generic;
using UnityEngine;
using static SceneBuilder;

public static class Scenes
{
	static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>
	{
		{ "Login", Login },
		{ "Game", MenuScenes.Menu },
		{ "BanBe", MenuScenes.BanBe },
		{ "Inbox", MenuScenes.HopThu },
		{ "Info", MenuScenes.HoSo },
		{ "GamePlayHelpScene", MatchScenes.Help },
		{ "GamePlayLowAIComputerScene", MatchScenes.LowAI },
		{ "GamePlayVirUserComputerScene", MatchScenes.VirUser },
		{ "GamePlayScene", MatchScenes.Online },
		{ "Shop", ShopScenes.Shop },
	};

	public static void Load(string name)
	{
		Program.scene = name;
		Action build;
		if (builders.TryGetValue(name, out build))
		{
			build();
		}
		Activate();
		Console.WriteLine("[scene] " + name + (build == null ? " (empty)" : string.Empty));
	}

	/// <summary>
	/// The message box and the sound player, in every menu scene.
	/// </summary>
	public static void Common()
	{
		GameObject box = Obj("PublicControl");
		Script<PublicControl>(box);
		Hide(box, "DialogMessage");
		GameObject audio = Obj("ListAudio");
		audio.AddComponent<AudioSource>();
		Script<ListAudio>(audio);
	}

	static void Login()
	{
		Common();
		GameObject root = Obj("LoginControl");
		LoginControl lc = Script<LoginControl>(root);
		lc.ackcontrol.AddComponent<ackcontrol>();
		// the Quit and Back buttons call LoginControl's handlers, as the scene file's NGUI buttons do
		lc.sQuit.AddComponent<MenuScenes.Nut>().bam = g => Program.Click("CallQuit");
		lc.sBack.AddComponent<MenuScenes.Nut>().bam = g => Program.Click("CallBack");
		Hide(root, "ackcontrol", "DialogLoginUser", "DialogSignUp", "DialogPlayOffline", "sFrameDialogReconnect",
			"sDialogQuit", "sDialogUpdate", "PanelBaotri", "PanelLoading", "sBack");
	}
}
