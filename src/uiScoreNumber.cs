using UnityEngine;

/// <summary>
/// The floor count: shown in play and on the score screen, hidden elsewhere. Its child "number"
/// shows playManager.currentDistance whenever it changes.
/// </summary>
[System.Serializable]
public class uiScoreNumber : MonoBehaviour
{
	public playManager playMgr;
	public GameObject number;
	public TextMesh tm;
	public float shownDistance = -1;

	public void alignScene(sceneTypes scene)
	{
		number.SetActive(scene == sceneTypes.play || scene == sceneTypes.score);
	}

	public void Update()
	{
		if (playMgr.currentDistance != shownDistance)
		{
			shownDistance = playMgr.currentDistance;
			tm.text = shownDistance.ToString();
		}
	}

	public void Main()
	{
		playMgr = (playManager)GameObject.Find("playManager").GetComponent("playManager");
		number = transform.FindChild("number").gameObject;
		tm = (TextMesh)number.GetComponent(typeof(TextMesh));
	}
}
