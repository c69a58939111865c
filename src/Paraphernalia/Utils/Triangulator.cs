/*
 * Ear-clipping triangulation of a polygon on the XZ plane, ignoring y. Triangulate orders the
 * vertices by signed area, then repeatedly cuts off a convex corner whose triangle holds no other
 * remaining vertex, dropping that corner's middle vertex each time. When every cut succeeds, n
 * points give n - 2 triangles as index triples into the input array.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Paraphernalia.Utils
{
	public static class Triangulator
	{
		public static int[] Triangulate(Vector3[] points)
		{
			var indices = new List<int>();

			var n = points.Length;

			if (n < 3)
				return indices.ToArray();

			var V = new int[n];

			// The shoelace sign picks the order so V always runs with positive signed area, which
			// the convexity test in Snip relies on.
			if (Area(points) > 0)
			{
				for (var v = 0; v < n; v++)
					V[v] = v;
			}
			else
			{
				for (var v = 0; v < n; v++)
					V[v] = (n - 1) - v;
			}

			var nv = n;
			// If 2 * nv tries pass without finding an ear, the triangles found so far are returned
			// as they are, without the final reversal.
			var count = 2 * nv;
			for (int v = nv - 1; nv > 2;)
			{
				if ((count--) <= 0)
					return indices.ToArray();

				int u = v;
				if (nv <= u)
					u = 0;
				v = u + 1;
				if (nv <= v)
					v = 0;
				int w = v + 1;
				if (nv <= w)
					w = 0;

				if (Snip(points, u, v, w, nv, V))
				{
					int a, b, c, s, t;
					a = V[u];
					b = V[v];
					c = V[w];

					indices.Add(a);
					indices.Add(b);
					indices.Add(c);

					for (s = v, t = v + 1; t < nv; s++, t++)
						V[s] = V[t];
					nv--;
					count = 2 * nv;
				}
			}

			// Reversing the whole list puts triangles last-first and each triple as c, b, a, which
			// flips their winding.
			indices.Reverse();

			return indices.ToArray();
		}


		private static float Area(Vector3[] points)
		{
			var n = points.Length;
			var doubleArea = 0f;
			var i = n - 1;
			var j = 0;
			while (j < n)
			{
				var previous = points[i];
				var current = points[j];
				doubleArea += previous.x * current.z - current.x * previous.z;
				i = j++;
			}

			return doubleArea * 0.5f;
		}


		private static bool Snip(Vector3[] points, int u, int v, int w, int n, int[] V)
		{
			var a = points[V[u]];
			var b = points[V[v]];
			var c = points[V[w]];

			// Rejects a corner whose cross product is below Epsilon, meaning it is reflex or
			// collinear.
			if (Mathf.Epsilon > (b.x - a.x) * (c.z - a.z) -
				(b.z - a.z) * (c.x - a.x))
			{
				return false;
			}

			for (var p = 0; p < n; p++)
			{
				if (p == u || p == v || p == w)
					continue;

				var other = points[V[p]];
				if (InsideTriangle(a, b, c, other))
				{
					return false;
				}
			}

			return true;
		}


		private static bool InsideTriangle(Vector3 A, Vector3 B, Vector3 C, Vector3 P)
		{
			var ax = C.x - B.x;
			var az = C.z - B.z;
			var bx = A.x - C.x;
			var bz = A.z - C.z;
			var cx = B.x - A.x;
			var cz = B.z - A.z;
			var apx = P.x - A.x;
			var apz = P.z - A.z;
			var bpx = P.x - B.x;
			var bpz = P.z - B.z;
			var cpx = P.x - C.x;
			var cpz = P.z - C.z;
			var aCrossBp = ax * bpz - az * bpx;
			var cCrossAp = cx * apz - cz * apx;
			var bCrossCp = bx * cpz - bz * cpx;

			// Points exactly on an edge count as inside, so a vertex touching a candidate ear also
			// blocks it.
			return aCrossBp >= 0f && bCrossCp >= 0f && cCrossAp >= 0f;
		}
	}
}
