/*
 * Scrolls a renderer's texture offset each frame by a per-second speed, starting from the
 * material's current offset.
 */
using UnityEngine;

[System.Serializable]
public class uvAni : MonoBehaviour
{
	public Vector2 currentUV;
	public Vector2 uvDirection;
	public string texName = "_MainTex";
	public bool shared = true;
	public Material mat;
	
    public void Start ()
	{
		if (shared)
			mat = ((Renderer)GetComponent(typeof(Renderer))).sharedMaterial;
		else 
			mat = ((Renderer)GetComponent(typeof(Renderer))).material;
			
		currentUV = mat.GetTextureOffset (texName);
	}
	
    public void Update ()
	{
		currentUV += uvDirection * Time.deltaTime;
		// Subtracting the floor wraps each component into [0,1): for example, 1.25 becomes 0.25
		// and -0.1 becomes 0.9.
		currentUV.x -= Mathf.Floor (currentUV.x);
		currentUV.y -= Mathf.Floor (currentUV.y);
		mat.SetTextureOffset (texName, currentUV);
	}
}
