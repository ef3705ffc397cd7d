// Stand-in for the Unity engine's player loop (no Unity counterpart): UnityHost is what a host
// program or a test calls to build scenes and run frames — Frame, Run, UnloadScene, Roots,
// OnLoadLevel, Click, Pause.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace UnityEngine
{
	public static class UnityHost
	{
		static readonly List<GameObject> roots = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Object> pendingDestroy = new List<Object>();
		static string pendingLevel;
		static bool unloading;
		static float lastFrameTime = -1f;
		static float fixedAccumulator;

		/// <summary>Most FixedUpdate steps run in one frame; older backlog is dropped.</summary>
		public const int MaxFixedStepsPerFrame = 5;

		/// <summary>Called by Application.LoadLevel (after the old scene is unloaded) with the
		/// scene name; the host builds that scene here.</summary>
		public static Action<string> OnLoadLevel;

		/// <summary>Called for every exception a script throws from a message or coroutine (the
		/// engine goes on, as Unity does). Default: print it to the console's error stream.</summary>
		public static Action<Exception> OnException = e => Console.Error.WriteLine("[Exception] " + e);

		/// <summary>The root objects of the current scene (a copy, safe to loop over while scripts run).</summary>
		public static IList<GameObject> Roots { get { return roots.ToArray(); } }

		/// <summary>Creates an object kept outside the scene (like a prefab asset): its behaviours
		/// never run and Find does not see it, but Instantiate copies of it join the scene.</summary>
		public static GameObject CreatePrefab(string name)
		{
			return new GameObject(name, false);
		}

		/// <summary>Runs one frame: Starts, due FixedUpdates, Updates, coroutines, iTween moves,
		/// AutoFade, then deferred destroys and level loads; then clears the one-frame Input flags.</summary>
		public static void Frame()
		{
			float now = Time.realtimeSinceStartup;
			float delta = lastFrameTime < 0f ? 1f / 60f : now - lastFrameTime;
			if (delta > 0.3333f) delta = 0.3333f;
			lastFrameTime = now;
			Time.frameTime = now;
			Time.frameDelta = delta;
			Time.frameCount++;
			Time.inFrame = true;
			Input.BeginFrame();
			try
			{
				MonoBehaviour[] list = behaviours.ToArray();
				foreach (MonoBehaviour b in list)
					if (b.IsRunning && !b.started) b.RunStart();

				fixedAccumulator += delta;
				int steps = 0;
				while (fixedAccumulator >= Time.fixedDeltaTime && steps < MaxFixedStepsPerFrame)
				{
					fixedAccumulator -= Time.fixedDeltaTime;
					steps++;
					Time.inFixedStep = true;
					try
					{
						foreach (MonoBehaviour b in list)
							if (b.IsRunning && b.started) b.RunMessage(b.Methods.FixedUpdate);
					}
					finally { Time.inFixedStep = false; }
				}
				if (fixedAccumulator > Time.fixedDeltaTime) fixedAccumulator = Time.fixedDeltaTime;

				foreach (MonoBehaviour b in list)
					if (b.IsRunning && b.started) b.RunMessage(b.Methods.Update);

				Coroutine.RunFrame();
				iTween.RunFrame();
				AutoFade.RunFrame();
				FlushDestroys();
				if (pendingLevel != null)
				{
					string level = pendingLevel;
					pendingLevel = null;
					LoadLevelNow(level);
				}
			}
			finally
			{
				Time.inFrame = false;
				Input.EndFrame();
			}
		}

		/// <summary>Runs frames at about 60 per second in real time for the given seconds.</summary>
		public static void Run(float seconds)
		{
			var watch = Stopwatch.StartNew();
			const double frameSeconds = 1.0 / 60.0;
			double next = 0;
			while (watch.Elapsed.TotalSeconds < seconds)
			{
				Frame();
				next += frameSeconds;
				double wait = next - watch.Elapsed.TotalSeconds;
				if (wait > 0) Thread.Sleep(TimeSpan.FromSeconds(wait));
				else next = watch.Elapsed.TotalSeconds;
			}
		}

		/// <summary>Unloads the current scene: OnDisable (then OnDestroy) on its behaviours,
		/// all coroutines stopped, all its objects destroyed and dropped; a level load or
		/// AutoFade still pending is cancelled.</summary>
		public static void UnloadScene()
		{
			DropScene();
			pendingLevel = null;
			AutoFade.Cancel();
		}

		static void DropScene()
		{
			unloading = true;
			try
			{
				// Scripts may make objects while being disabled; those go too.
				for (int round = 0; roots.Count > 0 && round < 10; round++)
				{
					GameObject[] all = roots.ToArray();
					foreach (GameObject root in all) root.MarkBeingDestroyed();
					foreach (GameObject root in all) root.DestroyNow();
				}
				foreach (GameObject left in roots) left.inSceneRoots = false;
				roots.Clear();
				pendingDestroy.Clear();
				Coroutine.StopEverything();
				iTween.Clear();
				behaviours.RemoveAll(b => b.destroyed || b.gameObject == null || b.gameObject.destroyed);
			}
			finally
			{
				unloading = false;
			}
		}

		/// <summary>Delivers an NGUI click: calls OnClick() on each behaviour of the object.
		/// Returns false (and sends nothing) when the object is not active or its collider is
		/// disabled, as NGUI would not hit it then.</summary>
		public static bool Click(GameObject go)
		{
			if (go == null || !go.activeInHierarchy) return false;
			Collider col = go.GetComponent<Collider>();
			if (col != null && !col.enabled) return false;
			Collider2D col2 = go.GetComponent<Collider2D>();
			if (col2 != null && !col2.enabled) return false;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && !mb.destroyed) mb.RunMessage(mb.Methods.OnClick);
			}
			return true;
		}

		/// <summary>Sends OnApplicationPause(paused) to every active, enabled behaviour.</summary>
		public static void Pause(bool paused)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.IsRunning) b.RunMessage(b.Methods.OnApplicationPause, paused);
		}

		internal static void ReportException(Exception e)
		{
			Action<Exception> handler = OnException;
			if (handler != null) handler(e);
		}

		internal static void AddRoot(GameObject go)
		{
			if (!roots.Contains(go)) roots.Add(go);
			go.inSceneRoots = true;
		}

		internal static void RemoveRoot(GameObject go)
		{
			roots.Remove(go);
			go.inSceneRoots = false;
		}

		internal static void RegisterBehaviour(MonoBehaviour b)
		{
			behaviours.Add(b);
		}

		internal static void RequestDestroy(Object obj)
		{
			if (Time.inFrame)
			{
				if (!pendingDestroy.Contains(obj)) pendingDestroy.Add(obj);
			}
			else
			{
				DestroyNow(obj);
			}
		}

		static void FlushDestroys()
		{
			while (pendingDestroy.Count > 0)
			{
				Object[] batch = pendingDestroy.ToArray();
				pendingDestroy.Clear();
				foreach (Object o in batch) DestroyNow(o);
			}
			behaviours.RemoveAll(b => b.destroyed);
		}

		static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			if (go != null) { go.DestroyNow(); return; }
			Component c = obj as Component;
			if (c is Transform) { c.gameObject.DestroyNow(); return; }
			if (c != null && c.gameObject != null) { c.gameObject.RemoveComponentNow(c); return; }
			obj.destroyed = true;
		}

		// Application.LoadLevel: inside a frame the load happens at the frame's end (as Unity).
		internal static void RequestLoadLevel(string level)
		{
			if (Time.inFrame || unloading) pendingLevel = level;
			else LoadLevelNow(level);
		}

		static void LoadLevelNow(string level)
		{
			DropScene();
			Application.loadedLevelName = level;
			Action<string> handler = OnLoadLevel;
			if (handler != null) handler(level);
		}
	}
}
