using System;
using UnityEngine;

namespace OfflineVirUserAssemblyCSharp
{
	/// <summary>
	/// Geometry of the scene against a virtual user: screen points to the stick camera's world,
	/// and the aim.
	/// </summary>
	public class vmath
	{
		public const double M_PI = Math.PI;

		/// <summary>
		/// A screen point in the stick camera's world, where the stick's limits are.
		/// </summary>
		public static Vector3 get3Dposfrom2D(Vector3 pos)
		{
			GameObject cam = OfflineVirUserStick.stickcamera;
			if (cam == null)
				cam = GameObject.Find("/Total/OnlyStick/StickCamera");
			return cam.GetComponent<Camera>().ScreenToWorldPoint(pos);
		}

		/// <summary>
		/// Unit vector from the cue ball towards the cue for the aim alpha: (sin, -cos). The cue sits
		/// that way from the ball and the shot goes the other way.
		/// </summary>
		public static Vector3 dirShot(double alpha)
		{
			return new Vector3((float)Math.Sin(alpha), -(float)Math.Cos(alpha), 0f);
		}
	}
}
