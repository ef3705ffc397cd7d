// Stand-in for the Unity engine (UnityEngine): MonoBehaviour with Unity's message lifecycle
// (Awake, OnEnable, Start, Update, FixedUpdate, OnDisable, OnDestroy, OnApplicationPause, OnClick)
// found by reflection, and coroutines (yield null, WaitForSeconds, WWW, nested IEnumerator/Coroutine).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, onEnableCalled, started, beingRemoved, destroyCalled;
		LifecycleMethods methodCache;

		internal LifecycleMethods Methods
		{
			get
			{
				if (methodCache == null) methodCache = LifecycleMethods.For(GetType());
				return methodCache;
			}
		}

		// Brings Awake/OnEnable/OnDisable in line with the object's activation and this
		// behaviour's enabled flag; coroutines stop when the object is no longer active.
		internal void RefreshLifecycle()
		{
			if (destroyed) return;
			bool active = IsLive();
			if (active && !awoken)
			{
				awoken = true;
				RunMessage(Methods.Awake);
				active = IsLive();
			}
			bool run = active && enabled;
			if (run && !onEnableCalled)
			{
				onEnableCalled = true;
				RunMessage(Methods.OnEnable);
			}
			else if (!run && onEnableCalled)
			{
				onEnableCalled = false;
				RunMessage(Methods.OnDisable);
			}
			if (!IsLive()) Coroutine.StopAll(this);
		}

		bool IsLive()
		{
			return !destroyed && !beingRemoved && gameObject != null && gameObject.activeInHierarchy;
		}

		internal bool IsRunning { get { return awoken && onEnableCalled && !destroyed; } }

		internal override void OnEnabledChanged() { RefreshLifecycle(); }

		internal void CallOnDestroy()
		{
			if (destroyCalled) return;
			destroyCalled = true;
			if (awoken) RunMessage(Methods.OnDestroy);
			Coroutine.StopAll(this);
		}

		internal void RunStart()
		{
			started = true;
			IEnumerator routine = RunMessage(Methods.Start) as IEnumerator;
			if (routine != null) StartCoroutine(routine);
		}

		internal object RunMessage(MethodInfo method, params object[] args)
		{
			if (method == null) return null;
			try
			{
				return method.Invoke(this, args);
			}
			catch (TargetInvocationException e)
			{
				UnityHost.ReportException(e.InnerException ?? e);
				return null;
			}
		}

		internal override Component CloneFor(GameObject newOwner)
		{
			MonoBehaviour copy = (MonoBehaviour)base.CloneFor(newOwner);
			copy.awoken = copy.onEnableCalled = copy.started = copy.beingRemoved = copy.destroyCalled = false;
			return copy;
		}

		/// <summary>Starts a coroutine: it runs at once up to its first yield, then from frame to frame.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null) throw new ArgumentNullException("routine");
			if (!IsLive())
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			return Coroutine.Start(this, routine);
		}

		public void StopAllCoroutines()
		{
			Coroutine.StopAll(this);
		}
	}

	// Cached lookup of the Unity messages a behaviour type defines (public or private, inherited too).
	internal sealed class LifecycleMethods
	{
		public MethodInfo Awake, OnEnable, Start, Update, FixedUpdate, OnDisable, OnDestroy, OnApplicationPause, OnClick;

		static readonly Dictionary<Type, LifecycleMethods> cache = new Dictionary<Type, LifecycleMethods>();

		public static LifecycleMethods For(Type type)
		{
			lock (cache)
			{
				LifecycleMethods m;
				if (cache.TryGetValue(type, out m)) return m;
				m = new LifecycleMethods();
				m.Awake = Find(type, "Awake");
				m.OnEnable = Find(type, "OnEnable");
				m.Start = Find(type, "Start");
				m.Update = Find(type, "Update");
				m.FixedUpdate = Find(type, "FixedUpdate");
				m.OnDisable = Find(type, "OnDisable");
				m.OnDestroy = Find(type, "OnDestroy");
				m.OnClick = Find(type, "OnClick");
				m.OnApplicationPause = Find(type, "OnApplicationPause", typeof(bool));
				cache[type] = m;
				return m;
			}
		}

		static MethodInfo Find(Type type, string name, params Type[] parameters)
		{
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(name, flags, null, parameters, null);
				if (m != null) return m;
			}
			return null;
		}
	}

	public class YieldInstruction { }

	/// <summary>Suspends a coroutine until Time.time has advanced by the given seconds.</summary>
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>A running coroutine; yielding one waits until it has finished.</summary>
	public sealed class Coroutine : YieldInstruction
	{
		static readonly List<Coroutine> running = new List<Coroutine>();

		readonly MonoBehaviour owner;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		object waitingOn;
		float resumeAt;
		int lastStepFrame = -1;
		internal bool done;

		Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			stack.Push(routine);
		}

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
		{
			var c = new Coroutine(owner, routine);
			running.Add(c);
			c.Step();
			return c;
		}

		internal static void StopAll(MonoBehaviour owner)
		{
			foreach (Coroutine c in running)
				if (c.owner == (object)owner) c.done = true;
		}

		internal static void StopEverything()
		{
			foreach (Coroutine c in running) c.done = true;
			running.Clear();
		}

		// Resumes every coroutine whose wait is over (each at most once per frame).
		internal static void RunFrame()
		{
			foreach (Coroutine c in running.ToArray())
			{
				if (c.done || c.lastStepFrame == Time.frameCount) continue;
				if (c.Ready()) c.Step();
			}
			running.RemoveAll(c => c.done);
		}

		bool Ready()
		{
			if (waitingOn == null) return true;
			if (waitingOn is WaitForSeconds) return Time.time >= resumeAt;
			WWW www = waitingOn as WWW;
			if (www != null) return www.isDone;
			Coroutine other = waitingOn as Coroutine;
			if (other != null) return other.done;
			return true;
		}

		void Step()
		{
			lastStepFrame = Time.frameCount;
			while (!done)
			{
				IEnumerator top = stack.Peek();
				bool moved;
				try
				{
					moved = top.MoveNext();
				}
				catch (Exception e)
				{
					done = true;
					UnityHost.ReportException(e);
					return;
				}
				if (done) return;   // stopped from inside its own step
				if (!moved)
				{
					stack.Pop();
					if (stack.Count == 0) done = true;
					continue;
				}
				object y = top.Current;
				IEnumerator nested = y as IEnumerator;
				if (nested != null)
				{
					stack.Push(nested);
					continue;
				}
				waitingOn = y;
				WaitForSeconds wait = y as WaitForSeconds;
				if (wait != null) resumeAt = Time.time + wait.seconds;
				return;
			}
		}
	}
}
