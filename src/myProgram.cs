using System;

namespace AssemblyCSharp
{
	/// <summary>
	/// Ball physics of the table. World units: table centred at the origin, x across the long side,
	/// y across the short side, z up; speeds in units/s, spins in rad/s.
	/// </summary>
	public class myProgram
	{
		// table
		public const double HALF_W = 4.0;		// cushion noses at x = ±HALF_W
		public const double HALF_H = 2.0;		// cushion noses at y = ±HALF_H
		public const double R = 0.1;			// ball radius
		public const double POCKET_R = 0.18;	// a ball whose centre comes this near a pocket centre drops
		public const double CORNER_GAP = 0.28;	// cushions stop this far from a corner
		public const double SIDE_GAP = 0.2;		// half the opening of a side pocket
		public const double JAW_LEN = 0.35;		// length of a jaw, from the cushion end outwards
		public const double CUE_X = -2.0;		// cue ball spot (head spot)
		public const double CUE_Y = 0.0;
		public const double RACK_X = 2.0;		// foot spot, the apex ball of the rack
		public const double RACK_Y = 0.0;
		public const double RACK_GAP = 0.0001;	// gap between racked balls

		// motion
		public const double G = 34.3;			// 9.81 m/s^2 with 1 unit = 0.286 m
		public const double MU_TRUOT = 0.2;		// sliding friction
		public const double MU_LAN = 0.04;		// rolling friction
		public const double GIAM_XOAY = 40.0;	// side spin (w.z) slows by this, rad/s^2
		public const double E_BI = 1.0;			// ball against ball
		public const double E_BANG = 0.8;		// ball against cushion, whole speed
		public const double E_MIENG = 0.6;		// ball against jaw
		public const double K_XOAY_BANG = 0.2;	// how much side spin bends a cushion rebound
		public const double V_DUNG = 0.01;		// a rolling ball slower than this stops
		public const double MAX_STEP = 0.02;	// longest move of a ball in one sub-step
		public const double HIT_MAX = 0.6;		// farthest hit point from the ball centre, in radii

		public class vec
		{
			public double x, y, z;
			public vec() {}
			public vec(double x, double y) { this.x = x; this.y = y; }
			public vec(double x, double y, double z) { this.x = x; this.y = y; this.z = z; }
		}

		public class ballinfo
		{
			public vec r = new vec();		// position
			public vec v = new vec();		// velocity
			public vec w = new vec();		// spin; rolling means w.x = -v.y/R, w.y = v.x/R
			public bool in_game = true;
			public int outwallfirstcollision;	// 0, or 1..6: first pocket whose jaw the ball touched or that it fell into
		}

		public class ballset
		{
			public ballinfo[] ball = new ballinfo[16];
			public ballset()
			{
				for(int i=0;i<16;i++)
					ball[i] = new ballinfo();
			}
		}

		public class wallseg
		{
			public vec a, b;
			public double e;				// restitution
			public int pocket;				// 0 for a cushion, 1..6 for a jaw of that pocket
			public wallseg(double ax, double ay, double bx, double by, double e, int pocket)
			{
				a = new vec(ax, ay); b = new vec(bx, by); this.e = e; this.pocket = pocket;
			}
		}

		public class wallset
		{
			public wallseg[] wall;
			public vec[] pocket;			// pocket centres, pocket k+1 at index k; null for the cushions
		}

		public static ballset balls = new ballset();
		public static wallset walls = makewalls();
		public static wallset outwalls = makeoutwalls();

		// rack: apex 1, the 8 in the middle of the third row
		static readonly int[] rack = { 1, 9, 2, 10, 8, 3, 4, 14, 7, 11, 12, 6, 15, 13, 5 };

		static myProgram()
		{
			init();
		}

		/// <summary>Racks the 15 balls for 8-ball and puts the cue ball on its spot, all at rest and in play.</summary>
		public static void init()
		{
			for(int i=0;i<16;i++)
			{
				ballinfo b = balls.ball[i];
				b.v.x = b.v.y = b.v.z = 0;
				b.w.x = b.w.y = b.w.z = 0;
				b.r.z = 0;
				b.in_game = true;
				b.outwallfirstcollision = 0;
			}
			place(0, CUE_X, CUE_Y);
			double d = 2 * R + RACK_GAP;
			int n = 0;
			for(int row=0;row<5;row++)
				for(int j=0;j<=row;j++)
				{
					place(rack[n], RACK_X + row * d * Math.Sqrt(3) / 2, RACK_Y + (j - row / 2.0) * d);
					n++;
				}
		}

		static void place(int i, double x, double y)
		{
			balls.ball[i].r.x = x;
			balls.ball[i].r.y = y;
		}

		/// <summary>
		/// Strikes the cue ball: (dirx, diry) the direction, speed in units/s, hitx/hity the hit point in
		/// radii (hitx &gt; 0 right side, hity &gt; 0 above centre; hity = 0.4 rolls at once, below 0 draws).
		/// </summary>
		public static void cueshot(double dirx, double diry, double speed, double hitx, double hity)
		{
			double l = Math.Sqrt(dirx * dirx + diry * diry);
			if(l == 0)
				return;
			dirx /= l; diry /= l;
			double h = Math.Sqrt(hitx * hitx + hity * hity);
			if(h > HIT_MAX)
			{
				hitx *= HIT_MAX / h; hity *= HIT_MAX / h;
			}
			ballinfo b = balls.ball[0];
			b.v.x = dirx * speed;
			b.v.y = diry * speed;
			// w = (5 / 2R^2) * hit offset x v
			double k = 5 * speed / (2 * R);
			b.w.x = -diry * hity * k;
			b.w.y = dirx * hity * k;
			b.w.z = hitx * k;
		}

		/// <summary>
		/// The ball in play nearest the cue ball; the 8 only when no other is left.
		/// </summary>
		public static int bigan()
		{
			ballinfo c = balls.ball[0];
			int chon = 8;
			double gan = double.MaxValue;
			for (int i = 1; i < 16; i++)
			{
				ballinfo b = balls.ball[i];
				if (i == 8 || !b.in_game)
					continue;
				double d = (b.r.x - c.r.x)*(b.r.x - c.r.x) + (b.r.y - c.r.y)*(b.r.y - c.r.y);
				if (d < gan)
				{
					gan = d;
					chon = i;
				}
			}
			return chon;
		}

		/// <summary>Moves every ball in play by dt seconds. Returns 1 while a ball in play moves, 0 once all rest.</summary>
		public static int proceed_dt(ballset balls, wallset walls, wallset outwalls, double dt)
		{
			ballinfo[] b = balls.ball;
			double vmax = 0;
			for(int i=0;i<b.Length;i++)
				if(b[i].in_game)
					vmax = Math.Max(vmax, len(b[i].v.x, b[i].v.y));
			int steps = (int)Math.Ceiling(vmax * dt / MAX_STEP);
			if(steps < 1) steps = 1;
			if(steps > 100) steps = 100;
			double h = dt / steps;
			for(int s=0;s<steps;s++)
			{
				for(int i=0;i<b.Length;i++)
					if(b[i].in_game)
						friction(b[i], h);
				for(int pass=0;pass<8;pass++)
				{
					bool hit = false;
					for(int i=0;i<b.Length;i++)
					{
						if(!b[i].in_game) continue;
						for(int j=i+1;j<b.Length;j++)
							if(b[j].in_game && ballhit(b[i], b[j], h))
								hit = true;
						// jaws first, so a hit on a cushion end counts as a jaw
						if(outwalls != null && wallhit(b[i], outwalls, h))
							hit = true;
						if(walls != null && wallhit(b[i], walls, h))
							hit = true;
					}
					if(!hit) break;
				}
				for(int i=0;i<b.Length;i++)
					if(b[i].in_game)
						pockethit(b[i], outwalls);
			}
			for(int i=0;i<b.Length;i++)
				if(b[i].in_game && moving(b[i]))
					return 1;
			return 0;
		}

		static double len(double x, double y)
		{
			return Math.Sqrt(x * x + y * y);
		}

		static bool moving(ballinfo b)
		{
			return b.v.x != 0 || b.v.y != 0 || b.w.x != 0 || b.w.y != 0;
		}

		// sliding friction until the contact point stops slipping, then rolling friction
		static void friction(ballinfo b, double h)
		{
			double vx0 = b.v.x, vy0 = b.v.y;
			double rest = h;
			double ux = b.v.x - R * b.w.y, uy = b.v.y + R * b.w.x;
			double u = len(ux, uy);
			if(u > 1e-9)
			{
				double a = MU_TRUOT * G;
				double ts = 2 * u / (7 * a);
				double t = Math.Min(h, ts);
				double ex = ux / u, ey = uy / u;
				b.v.x -= a * ex * t;
				b.v.y -= a * ey * t;
				b.w.x -= 5 * a * ey * t / (2 * R);
				b.w.y += 5 * a * ex * t / (2 * R);
				rest = h - t;
				if(ts <= h)
					roll(b);
			}
			if(rest > 0)
			{
				double sp = len(b.v.x, b.v.y);
				double dv = MU_LAN * G * rest;
				if(sp - dv <= V_DUNG)
				{
					b.v.x = 0; b.v.y = 0;
				}
				else
				{
					b.v.x -= dv * b.v.x / sp;
					b.v.y -= dv * b.v.y / sp;
				}
				roll(b);
			}
			if(b.w.z > 0) b.w.z = Math.Max(0, b.w.z - GIAM_XOAY * h);
			else if(b.w.z < 0) b.w.z = Math.Min(0, b.w.z + GIAM_XOAY * h);
			if(b.v.x == 0 && b.v.y == 0 && b.w.x == 0 && b.w.y == 0)
				b.w.z = 0;
			b.r.x += (vx0 + b.v.x) / 2 * h;
			b.r.y += (vy0 + b.v.y) / 2 * h;
		}

		static void roll(ballinfo b)
		{
			b.w.x = -b.v.y / R;
			b.w.y = b.v.x / R;
		}

		// elastic hit of two equal balls; the pair is stepped back to the touching point first
		static bool ballhit(ballinfo p, ballinfo q, double h)
		{
			double dx = p.r.x - q.r.x, dy = p.r.y - q.r.y;
			double d2 = dx * dx + dy * dy;
			double dd = 2 * R;
			if(d2 >= dd * dd)
				return false;
			double rx = p.v.x - q.v.x, ry = p.v.y - q.v.y;
			double dr = dx * rx + dy * ry;
			bool hit = false;
			if(dr < 0)
			{
				double rr = rx * rx + ry * ry;
				double tau = (dr + Math.Sqrt(dr * dr + rr * (dd * dd - d2))) / rr;
				if(tau > h) tau = h;
				p.r.x -= p.v.x * tau; p.r.y -= p.v.y * tau;
				q.r.x -= q.v.x * tau; q.r.y -= q.v.y * tau;
				dx = p.r.x - q.r.x; dy = p.r.y - q.r.y;
				double d = len(dx, dy);
				if(d > 0)
				{
					double nx = dx / d, ny = dy / d;
					double vn = (p.v.x - q.v.x) * nx + (p.v.y - q.v.y) * ny;
					if(vn < 0)
					{
						double j = -(1 + E_BI) / 2 * vn;
						p.v.x += j * nx; p.v.y += j * ny;
						q.v.x -= j * nx; q.v.y -= j * ny;
						hit = true;
					}
				}
				p.r.x += p.v.x * tau; p.r.y += p.v.y * tau;
				q.r.x += q.v.x * tau; q.r.y += q.v.y * tau;
			}
			// push apart whatever still overlaps
			dx = p.r.x - q.r.x; dy = p.r.y - q.r.y;
			double dl = len(dx, dy);
			if(dl < dd)
			{
				double nx = dl > 0 ? dx / dl : 1, ny = dl > 0 ? dy / dl : 0;
				double m = (dd - dl) / 2;
				p.r.x += nx * m; p.r.y += ny * m;
				q.r.x -= nx * m; q.r.y -= ny * m;
			}
			return hit;
		}

		// reflection off cushions and jaws, mirrored angle, speed times e
		static bool wallhit(ballinfo b, wallset ws, double h)
		{
			bool hit = false;
			for(int k=0;k<ws.wall.Length;k++)
			{
				wallseg s = ws.wall[k];
				double qx, qy;
				closest(s, b.r.x, b.r.y, out qx, out qy);
				double dx = b.r.x - qx, dy = b.r.y - qy;
				double d = len(dx, dy);
				if(d >= R || d == 0)
					continue;
				double nx = dx / d, ny = dy / d;
				double vn = b.v.x * nx + b.v.y * ny;
				if(vn < 0)
				{
					double tau = Math.Min(h, (R - d) / -vn);
					b.r.x -= b.v.x * tau; b.r.y -= b.v.y * tau;
					b.v.x = s.e * (b.v.x - 2 * vn * nx);
					b.v.y = s.e * (b.v.y - 2 * vn * ny);
					// rolling spin mirrored the same way
					double sx = R * b.w.y, sy = -R * b.w.x;
					double sn = sx * nx + sy * ny;
					sx = s.e * (sx - 2 * sn * nx);
					sy = s.e * (sy - 2 * sn * ny);
					b.w.x = -sy / R; b.w.y = sx / R;
					// side spin pushes along the cushion
					double j = K_XOAY_BANG * R * b.w.z;
					b.v.x += j * -ny; b.v.y += j * nx;
					b.w.z *= 1 - 2.5 * K_XOAY_BANG;
					b.r.x += b.v.x * tau; b.r.y += b.v.y * tau;
					if(s.pocket > 0 && b.outwallfirstcollision == 0)
						b.outwallfirstcollision = s.pocket;
					hit = true;
				}
				closest(s, b.r.x, b.r.y, out qx, out qy);
				dx = b.r.x - qx; dy = b.r.y - qy;
				d = len(dx, dy);
				if(d < R && d > 0)
				{
					b.r.x = qx + dx / d * R;
					b.r.y = qy + dy / d * R;
				}
			}
			return hit;
		}

		static void closest(wallseg s, double px, double py, out double qx, out double qy)
		{
			double ex = s.b.x - s.a.x, ey = s.b.y - s.a.y;
			double t = ((px - s.a.x) * ex + (py - s.a.y) * ey) / (ex * ex + ey * ey);
			if(t < 0) t = 0;
			if(t > 1) t = 1;
			qx = s.a.x + t * ex;
			qy = s.a.y + t * ey;
		}

		// the ball drops when its centre comes within POCKET_R of a pocket, or leaves the table
		static void pockethit(ballinfo b, wallset ows)
		{
			vec[] p = ows != null && ows.pocket != null ? ows.pocket : outwalls.pocket;
			int best = -1;
			double bd = double.MaxValue;
			for(int k=0;k<p.Length;k++)
			{
				double d = len(b.r.x - p[k].x, b.r.y - p[k].y);
				if(d < bd) { bd = d; best = k; }
			}
			bool outside = Math.Abs(b.r.x) > HALF_W + R || Math.Abs(b.r.y) > HALF_H + R;
			if(best < 0 || (bd >= POCKET_R && !outside))
				return;
			b.in_game = false;
			b.r.x = p[best].x;
			b.r.y = p[best].y;
			b.v.x = b.v.y = 0;
			b.w.x = b.w.y = b.w.z = 0;
			if(b.outwallfirstcollision == 0)
				b.outwallfirstcollision = best + 1;
		}

		// pockets 1..6: top-left, top-middle, top-right, bottom-left, bottom-middle, bottom-right
		static vec[] pocketcentres()
		{
			return new vec[] {
				new vec(-HALF_W, HALF_H), new vec(0, HALF_H), new vec(HALF_W, HALF_H),
				new vec(-HALF_W, -HALF_H), new vec(0, -HALF_H), new vec(HALF_W, -HALF_H) };
		}

		// the six cushions between the pockets
		static wallset makewalls()
		{
			double A = HALF_W, B = HALF_H, c = CORNER_GAP, g = SIDE_GAP;
			wallset ws = new wallset();
			ws.wall = new wallseg[] {
				new wallseg(-A + c, B, -g, B, E_BANG, 0),
				new wallseg(g, B, A - c, B, E_BANG, 0),
				new wallseg(-A + c, -B, -g, -B, E_BANG, 0),
				new wallseg(g, -B, A - c, -B, E_BANG, 0),
				new wallseg(-A, -B + c, -A, B - c, E_BANG, 0),
				new wallseg(A, -B + c, A, B - c, E_BANG, 0) };
			return ws;
		}

		// two jaws per pocket, from the cushion ends outwards, and the pocket centres
		static wallset makeoutwalls()
		{
			double A = HALF_W, B = HALF_H, c = CORNER_GAP, g = SIDE_GAP;
			double j = JAW_LEN / Math.Sqrt(2);
			wallset ws = new wallset();
			ws.pocket = pocketcentres();
			ws.wall = new wallseg[12];
			int n = 0;
			for(int k=0;k<6;k++)
			{
				double px = ws.pocket[k].x, py = ws.pocket[k].y;
				double sy = Math.Sign(py);
				if(px == 0)
				{
					ws.wall[n++] = new wallseg(-g, sy * B, -g, sy * (B + JAW_LEN), E_MIENG, k + 1);
					ws.wall[n++] = new wallseg(g, sy * B, g, sy * (B + JAW_LEN), E_MIENG, k + 1);
				}
				else
				{
					double sx = Math.Sign(px);
					ws.wall[n++] = new wallseg(sx * (A - c), sy * B, sx * (A - c + j), sy * (B + j), E_MIENG, k + 1);
					ws.wall[n++] = new wallseg(sx * A, sy * (B - c), sx * (A + j), sy * (B - c + j), E_MIENG, k + 1);
				}
			}
			return ws;
		}
	}
}
