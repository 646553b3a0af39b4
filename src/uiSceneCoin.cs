using UnityEngine;

/// <summary>
/// The coin bar: shows userData.coin whenever it changes, at the top or the bottom of the screen.
/// </summary>
[System.Serializable]
public class uiSceneCoin : MonoBehaviour
{
	public userData ud;
	public TextMesh tm;
	public int shownCoin = -1;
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
		if (ud.coin != shownCoin)
		{
			shownCoin = ud.coin;
			tm.text = shownCoin.ToString();
		}
	}

	public void Main()
	{
		ud = (userData)GameObject.Find("gameManager").GetComponent("userData");
		tm = (TextMesh)transform.FindChild("coinText").GetComponent(typeof(TextMesh));
	}
}
