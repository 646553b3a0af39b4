using UnityEngine;

/// <summary>
/// The row of cat thumbnails on the select cat screen, one child a cat, 1.5 panel units apart.
/// </summary>
[System.Serializable]
public class catScrollList : MonoBehaviour
{
	public userData ud;
	public float itemSpace = 1.5f;

	public void setSelectItem(int i)
	{
		Vector3 pos = transform.localPosition;
		pos.x = -i * itemSpace;
		transform.localPosition = pos;
	}

	public void applyAllTex()
	{
		for (int i = 0; i < ud.item.Length; i++)
		{
			Material mat = ((Renderer)transform.FindChild("cat" + i).GetComponent(typeof(Renderer))).material;
			mat.mainTexture = (Texture)Resources.Load("Textures/catTexture" + i, typeof(Texture));
			// A locked cat is drawn black, as the big cat is.
			mat.SetColor("_Color", ud.item[i] ? new Color(1, 1, 1) : new Color(0, 0, 0));
		}
	}

	public void Main()
	{
		ud = (userData)GameObject.Find("gameManager").GetComponent("userData");
	}
}
