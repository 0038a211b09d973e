/*
 * Serializable holder for x and z limits, so Unity can show it in the Inspector.
 */
using System;
using UnityEngine;

[Serializable]
public class Done_Boundary 
{
	public float xMin, xMax, zMin, zMax;
}
