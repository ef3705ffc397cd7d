// Stand-in for the Unity engine (UnityEngine): Time (wall clock), Input (set by the host
// through Input.SetMouse / Input.PressKey) and the KeyCode enum.
using System.Collections.Generic;
using System.Diagnostics;

namespace UnityEngine
{
	public static class Time
	{
		static readonly Stopwatch clock = Stopwatch.StartNew();
		internal static float frameTime;
		internal static float frameDelta = 1f / 60f;
		internal static bool inFrame, inFixedStep;
		static float fixedStep = 0.02f;

		/// <summary>Seconds since start on the wall clock; frozen at the frame's start while a frame runs.</summary>
		public static float time { get { return inFrame ? frameTime : realtimeSinceStartup; } }

		public static float realtimeSinceStartup { get { return (float)clock.Elapsed.TotalSeconds; } }

		/// <summary>Seconds since the previous frame (fixedDeltaTime inside FixedUpdate).</summary>
		public static float deltaTime { get { return inFixedStep ? fixedStep : frameDelta; } }

		public static float fixedDeltaTime
		{
			get { return fixedStep; }
			set { fixedStep = value > 0.0001f ? value : 0.0001f; }
		}

		/// <summary>Number of frames run so far by UnityHost.Frame.</summary>
		public static int frameCount { get; internal set; }
	}

	public enum KeyCode
	{
		None = 0,
		Backspace = 8,
		Tab = 9,
		Return = 13,
		Escape = 27,
		Space = 32,
		Menu = 319
	}

	/// <summary>Input as the host sets it. A press or release set between frames shows in the
	/// "Down"/"Up" queries during the next frame only.</summary>
	public static class Input
	{
		static readonly object sync = new object();
		static Vector3 mouse;
		static bool mouseHeld, mouseDown, mouseUp, pendingDown, pendingUp;
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>();

		public static Vector3 mousePosition { get { lock (sync) return mouse; } }

		public static bool GetMouseButton(int button) { lock (sync) return button == 0 && mouseHeld; }
		public static bool GetMouseButtonDown(int button) { lock (sync) return button == 0 && mouseDown; }
		public static bool GetMouseButtonUp(int button) { lock (sync) return button == 0 && mouseUp; }

		public static bool GetKeyDown(KeyCode key) { lock (sync) return keysDown.Contains(key); }

		/// <summary>Host: moves the pointer (screen pixels, origin bottom-left) and sets the left
		/// button; pressing or releasing it makes GetMouseButtonDown/Up true for the next frame.</summary>
		public static void SetMouse(Vector3 position, bool down)
		{
			lock (sync)
			{
				mouse = position;
				if (down && !mouseHeld) pendingDown = true;
				if (!down && mouseHeld) pendingUp = true;
				mouseHeld = down;
			}
		}

		/// <summary>Host: makes GetKeyDown(key) true for the next frame.</summary>
		public static void PressKey(KeyCode key)
		{
			lock (sync) pendingKeys.Add(key);
		}

		internal static void BeginFrame()
		{
			lock (sync)
			{
				mouseDown = pendingDown;
				mouseUp = pendingUp;
				pendingDown = pendingUp = false;
				keysDown.Clear();
				keysDown.UnionWith(pendingKeys);
				pendingKeys.Clear();
			}
		}

		internal static void EndFrame()
		{
			lock (sync)
			{
				mouseDown = mouseUp = false;
				keysDown.Clear();
			}
		}
	}
}
