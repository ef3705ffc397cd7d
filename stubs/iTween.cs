// Stand-in for the iTween animation plug-in (iTween): MoveTo moves an object's position
// linearly over the given time, driven by UnityHost.Frame.
using System.Collections.Generic;
using UnityEngine;

public static class iTween
{
	class Move
	{
		public GameObject target;
		public Vector3 from, to;
		public float start, duration;
	}

	static readonly List<Move> moves = new List<Move>();

	/// <summary>Moves target to position (world) over time seconds; a newer move of the same
	/// object replaces the older one.</summary>
	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		if (target == null) return;
		moves.RemoveAll(m => m.target == (object)target);
		moves.Add(new Move { target = target, from = target.transform.position, to = position, start = Time.time, duration = time });
	}

	// One step of every move; objects destroyed are dropped, inactive ones wait.
	internal static void RunFrame()
	{
		foreach (Move m in moves.ToArray())
		{
			if (m.target == null) { moves.Remove(m); continue; }
			if (!m.target.activeInHierarchy) continue;
			float t = m.duration <= 0f ? 1f : (Time.time - m.start) / m.duration;
			if (t >= 1f)
			{
				m.target.transform.position = m.to;
				moves.Remove(m);
			}
			else
			{
				m.target.transform.position = Vector3.Lerp(m.from, m.to, t);
			}
		}
	}

	internal static void Clear()
	{
		moves.Clear();
	}
}
