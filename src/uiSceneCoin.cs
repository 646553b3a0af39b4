using UnityEngine;

/// <summary>
/// The coin bar: shows userData.coin, at the top or the bottom of the screen.
/// </summary>
[System.Serializable]
public class uiSceneCoin : MonoBehaviour
{
	public userData ud;
	public TextMesh tm;
	// Half the base height of 12.8 panel units, less the bar.
	public float edgeY = 5.9f;

	public void coinTop()
	{
		tm.transform.localPosition = new Vector3(0, edgeY, 0);
	}

	public void coinBottom()
	{
		tm.transform.localPosition = new Vector3(0, -edgeY, 0);
	}

	public void Update()
	{
		tm.text = ud.coin.ToString();
	}

	public void Main()
	{
		ud = (userData)GameObject.Find("gameManager").GetComponent("userData");
		tm = (TextMesh)transform.FindChild("coinText").GetComponent(typeof(TextMesh));
	}
}
