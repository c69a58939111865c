/*
 * Picks uniformly random points inside a polygon built from the points array. Awake triangulates
 * the outline once and caches each triangle with a cumulative area weight, so GetRandomPointInPoly
 * only works after Awake has run. Each draw chooses a triangle with probability proportional to
 * its area, then a uniform point inside it, which makes the result uniform over the whole polygon.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Paraphernalia.Utils;

public class CustomPolygon : MonoBehaviour
{
	public enum GizmoType
	{
		None,
		Wire,
		Solid
	}
	
	/// <summary>
	/// Points are read in order as the polygon's outline, since the triangulator treats consecutive
	/// entries as edges.
	/// </summary>
	public CustomPolygonPoint[] points =
	{
		new CustomPolygonPoint(new Vector3(0f, 0f, -3f)),
		new CustomPolygonPoint(new Vector3(3f, 0f, 2f)),
		new CustomPolygonPoint(new Vector3(-2f, 0f, 2f)),
	};
	
	[SerializeField]
	private bool _showTriangles;
	
	[SerializeField]
	private float _gizmosHeight = 50;
	
	[Range(1, 40)]
	[SerializeField]
	private int _wireTightness = 10;
	
	[SerializeField]
	private Color _gizmoColor = Color.white;
	
	[SerializeField]
	private GizmoType _gizmoType = GizmoType.Wire;
	
	/// <summary>
	/// Each entry's Weight is the running sum of area fractions up to and including that triangle.
	/// </summary>
	private List<Triangle> _triangles;


	private void Awake()
	{
		_triangles = GetWeightedTriangles();
	}


	public Vector3 GetRandomPointInPoly()
	{
		var triangle = GetRandomTriangle();
		return RandomPointInTriangle(triangle);
	}


	private Triangle GetRandomTriangle()
	{
		// Returns the first triangle whose cumulative weight reaches the draw; with areas 2 and 6
		// the weights are 0.25 and 1, so a draw of 0.3 selects the second.
		var randomPoint = UnityEngine.Random.Range(0,  1f);
		
		foreach (var triangle in _triangles)
		{
			if (triangle.Weight >= randomPoint)
			{
				return triangle;
			}
		}

		// Reached when no triangle matches, such as an empty list from fewer than three points;
		// the zero-filled default triangle is returned.
		Debug.LogError("Error!!");
		
		return default;
	}


	private List<Triangle> GetWeightedTriangles()
	{
		var triangles = CreateTrianglesWithoutWeights();
		
		var totalArea = triangles.Sum(x => AreaOfTriangle(x));
		
		var weightedTriangles = new List<Triangle>();
		
		for (var i = 0; i < triangles.Count; i++)
		{
			var triangle = triangles[i];
			
			var area = AreaOfTriangle(triangles[i]);

			var weight = area / totalArea;
			
			if (i > 0)
			{
				weight += weightedTriangles[i - 1].Weight;
			}

			// Triangle is a struct, so Weight is set on the local copy before that copy is added. The
			// last is 1 exactly, so rounding can't leave a draw of 1 without a triangle.
			triangle.Weight = i == triangles.Count - 1 ? 1 : weight;
			
			weightedTriangles.Add(triangle);
		}

		return weightedTriangles;
	}


	float AreaOfTriangle(Triangle triangle)
	{
		var a = Vector3.Distance(triangle.A, triangle.B);
		var b = Vector3.Distance(triangle.B, triangle.C);
		var c = Vector3.Distance(triangle.C, triangle.A);

		// Heron's formula: s is the half-perimeter, and the area follows from the three side
		// lengths alone.
		var s = (a + b + c) / 2;

		return (float) Math.Sqrt(s * (s - a) * (s - b) * (s - c));
	}


	private List<Triangle> CreateTrianglesWithoutWeights()
	{
		var triangleIndices = GetTriangleIndices();
		var triangles = new List<Triangle>();

		// Indices come in threes, one triple per triangle, each pointing into points.
		for (var i = 0; i < triangleIndices.Length; i += 3)
		{
			var pointA = transform.TransformPoint(points[triangleIndices[i]].position);
			var pointB = transform.TransformPoint(points[triangleIndices[i + 1]].position);
			var pointC = transform.TransformPoint(points[triangleIndices[i + 2]].position);

			var triangle = new Triangle
			{
				A = pointA,
				B = pointB,
				C = pointC
			};
			
			triangles.Add(triangle);
		}

		return triangles;
	}


	private Vector3 RandomPointInTriangle(Triangle triangle)
	{
		var r1 = UnityEngine.Random.Range(0f, 1f);
		var r2 = UnityEngine.Random.Range(0f, 1f);

		// A sum below 1 already lies inside the triangle; otherwise reflecting both values folds
		// the other half of the parallelogram back in, keeping the spread uniform, so 0.7 and 0.5
		// become 0.3 and 0.5.
		if (r1 + r2 >= 1)
		{
			r1 = 1 - r1;
			r2 = 1 - r2;
		}

		var edgeAB = triangle.B - triangle.A;
		var edgeAC = triangle.C - triangle.A;

		return triangle.A + r1 * edgeAB + r2 * edgeAC;
	}


	private int[] GetTriangleIndices()
	{
		var pointsWorldPositions = GetPointsWorldPositions();
		
		return Triangulator.Triangulate(pointsWorldPositions);
	}


	private Vector3[] GetPointsWorldPositions()
	{
		var worldPositions = new Vector3[points.Length];

		var platformPosition = transform.position;
		
		for (var i = 0; i < points.Length; i++)
		{
			worldPositions[i] = points[i].position + platformPosition;
		}
		
		return worldPositions;
	}


	private struct Triangle
	{
		public Vector3 A;
		public Vector3 B;
		public Vector3 C;
		public float Weight;
	}
}
