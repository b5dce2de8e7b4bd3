/*
 * Serializable min and max X and Y limits, editable in the inspector.
 */
using System;
using UnityEngine;

[Serializable]
public class Boundary
{
	public float xMin, xMax, yMin, yMax;
}
