/*
 * Serializable record pairing a scene object with its text mesh, renderer and score.
 */
using UnityEngine;

[System.Serializable]
public class bestScoreClass
{
	public GameObject obj;
	public TextMesh tm;
	public Renderer rend;
	public int score;
}
