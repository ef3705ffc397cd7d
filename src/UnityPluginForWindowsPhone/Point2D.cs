/*
 * Holds one mutable pair of double x and y coordinates.
 */
using System;
using UnityEngine;

namespace UnityPluginForWindowsPhone
{
	public class Point2D
	{
		public Double x;
		public Double y;
		
		public Point2D(double x, double y){
			this.x = x;
			this.y = y;
		}
	}
}
