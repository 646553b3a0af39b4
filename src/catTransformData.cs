/*
 * Holds six Transform references in one serializable class, with no behavior of its own.
 */
using System;

[Serializable]
public class catTransformData
{
	public UnityEngine.Transform intro;
	public UnityEngine.Transform rankingBoard;
	public UnityEngine.Transform selectCat;
	public UnityEngine.Transform score;
	public UnityEngine.Transform opening;
	public UnityEngine.Transform setting;
}
