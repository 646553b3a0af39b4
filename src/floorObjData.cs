/*
 * Serializable record tying a GameObject to its script, two materials, a Rigidbody and two flags.
 */
using System;

[Serializable]
public class floorObjData
{
	public UnityEngine.GameObject model;
	public floorObjScr scr;
	public UnityEngine.Material mat;
	public UnityEngine.Material ceilingMat;
	public UnityEngine.Rigidbody rb;
	public bool freeze;
	public bool drop;
}
