using System.Collections.Generic;
using UnityEngine;

namespace Paraphernalia.Utils
{
	public static class Triangulator
	{
		/// <summary>
		/// Ear clipping in the XZ plane, so y is ignored. Returns a flat list of index triples into
		/// points, or an empty list for fewer than three points.
		/// </summary>
		public static int[] Triangulate(Vector3[] points)
		{
			var indices = new List<int>();

			var n = points.Length;

			if (n < 3)
				return indices.ToArray();

			var V = new int[n];

			// V is ordered by the sign of the area so that every ear test can assume one winding.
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
			var count = 2 * nv;
			var i = 0;
			for (int v = nv - 1; nv > 2;)
			{
				// If 2*nv steps pass without clipping an ear, the polygon is not simple, and only
				// the triangles found so far are returned.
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

					i++;

					for (s = v, t = v + 1; t < nv; s++, t++)
						V[s] = V[t];
					nv--;
					count = 2 * nv;
				}
			}

			// Reversing the list flips the winding of every triangle.
			indices.Reverse();

			return indices.ToArray();
		}


		private static float Area(Vector3[] points)
		{
			var num = points.Length;
			var num2 = 0f;
			var i = num - 1;
			var j = 0;
			while (j < num)
			{
				var vector = points[i];
				var vector2 = points[j];
				num2 += vector.x * vector2.z - vector2.x * vector.z;
				i = j++;
			}

			return num2 * 0.5f;
		}


		private static bool Snip(Vector3[] points, int u, int v, int w, int n, int[] V)
		{
			var point = points[V[u]];
			var point2 = points[V[v]];
			var point3 = points[V[w]];

			// Rejects reflex or near-degenerate corners.
			if (Mathf.Epsilon > (point2.x - point.x) * (point3.z - point.z) -
				(point2.z - point.z) * (point3.x - point.x))
			{
				return false;
			}

			for (var p = 0; p < n; p++)
			{
				if (p == u || p == v || p == w)
					continue;

				var point4 = points[V[p]];
				if (InsideTriangle(point, point2, point3, point4))
				{
					return false;
				}
			}

			return true;
		}


		private static bool InsideTriangle(Vector3 A, Vector3 B, Vector3 C, Vector3 P)
		{
			var num = C.x - B.x;
			var num2 = C.z - B.z;
			var num3 = A.x - C.x;
			var num4 = A.z - C.z;
			var num5 = B.x - A.x;
			var num6 = B.z - A.z;
			var num7 = P.x - A.x;
			var num8 = P.z - A.z;
			var num9 = P.x - B.x;
			var num10 = P.z - B.z;
			var num11 = P.x - C.x;
			var num12 = P.z - C.z;
			var num13 = num * num10 - num2 * num9;
			var num14 = num5 * num8 - num6 * num7;
			var num15 = num3 * num12 - num4 * num11;

			// Edges count as inside, so a point lying on a candidate edge blocks that ear.
			return num13 >= 0f && num15 >= 0f && num14 >= 0f;
		}
	}
}
