/*
 * Serializable polygon vertex holding a position and in and out tangent handles, which default to
 * -right and right.
 */
using System;
using UnityEngine;

[Serializable]
public class CustomPolygonPoint
{
	public Vector3 position = Vector3.zero;
	public Vector3 inTangent = -Vector3.right;
	public Vector3 outTangent = Vector3.right;
	
	/// <summary>
	/// Copies each field; Vector3 is a struct, so the new point shares no state with the source,
	/// and a null argument throws.
	/// </summary>
	public CustomPolygonPoint(CustomPolygonPoint platformPoint)
	{
		position = platformPoint.position;
		inTangent = platformPoint.inTangent;
		outTangent = platformPoint.outTangent;	
	}


	public CustomPolygonPoint(Vector3 position)
	{
		this.position = position;
		inTangent = -Vector3.right;
		outTangent = Vector3.right;	
	}
	
	
	public CustomPolygonPoint(Vector3 position, Vector3 inTangent, Vector3 outTangent)
	{
		this.position = position;
		this.inTangent = inTangent;
		this.outTangent = outTangent;	
	}
	

	public CustomPolygonPoint(Vector3 position, Vector3 inTangent, Vector3 outTangent, Color color, float size)
	{
		this.position = position;
		this.inTangent = inTangent;
		this.outTangent = outTangent;
	}
}
