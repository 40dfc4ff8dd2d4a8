/*
 * Serializable road segment of one type and length multiplier, with hidden next point and forward
 * vectors.
 */
using System;
using UnityEngine;

[Serializable]
public class PathDefiner{
	public enum RoadType{
		Straight,
		CurveLeft,
		CurveRight
	}

	public const int radius = 42;
		public const int forwardLenght = 28;
		public RoadType	type;
		/// <summary>
		/// Straight gives 28 × multiplier; a curve gives a quarter circle of radius 42, about 65.97
		/// at multiplier 1.
		/// </summary>
		public float lenght{
			get{
				if( type == RoadType.Straight	) return forwardLenght * multiplier;
				else return radius * (float)Math.PI / 2f * multiplier;
			}
		}
	
	[HideInInspector]
	public Vector3 nextPoint;
	
	[HideInInspector]
	public Vector3 nextForward;
	
	public int multiplier = 1;
	
	public const int scale = 3;
}
