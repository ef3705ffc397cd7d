// Stand-in for the Unity engine (UnityEngine): Camera — an orthographic camera centred on its
// transform, mapping world points to screen pixels and back over the whole Screen.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		static readonly List<Camera> all = new List<Camera>();

		public bool orthographic = true;
		public float orthographicSize = 5f;

		/// <summary>Viewport rect (0..1); kept for the scripts, not used by the point conversions.</summary>
		public Rect rect = new Rect(0f, 0f, 1f, 1f);

		/// <summary>The enabled camera on an active object tagged "MainCamera", else the first
		/// such camera added; null when there is none.</summary>
		public static Camera main
		{
			get
			{
				Camera first = null;
				foreach (Camera c in all)
				{
					if (!c.isActiveAndEnabled) continue;
					if (c.gameObject.tag == "MainCamera") return c;
					if (first == null) first = c;
				}
				return first;
			}
		}

		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }

		public float aspect { get { return pixelHeight > 0 ? (float)pixelWidth / pixelHeight : 1f; } }

		/// <summary>World to screen pixels (origin bottom-left); z is passed through.</summary>
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			float halfW = Screen.width / 2f, halfH = Screen.height / 2f;
			float x = (p.x - c.x) / (orthographicSize * aspect) * halfW + halfW;
			float y = (p.y - c.y) / orthographicSize * halfH + halfH;
			return new Vector3(x, y, p.z);
		}

		/// <summary>Screen pixels to world, the inverse of WorldToScreenPoint; z is passed through.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			Vector3 c = transform.position;
			float halfW = Screen.width / 2f, halfH = Screen.height / 2f;
			float x = (s.x - halfW) / halfW * (orthographicSize * aspect) + c.x;
			float y = (s.y - halfH) / halfH * orthographicSize + c.y;
			return new Vector3(x, y, s.z);
		}

		internal override void OnAttached(bool byAddComponent) { all.Add(this); }

		internal override void OnDetached() { all.Remove(this); }
	}
}
