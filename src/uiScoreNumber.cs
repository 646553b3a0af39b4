using UnityEngine;

/// <summary>
/// The floor count: shown in play and on the score screen, hidden elsewhere. Its child "number"
/// shows playManager.currentDistance.
/// </summary>
[System.Serializable]
public class uiScoreNumber : MonoBehaviour
{
	public playManager playMgr;
	public GameObject number;
	public TextMesh tm;

	public void alignScene(sceneTypes scene)
	{
		number.SetActive(scene == sceneTypes.play || scene == sceneTypes.score);
	}

	public void Update()
	{
		tm.text = playMgr.currentDistance.ToString();
	}

	public void Main()
	{
		playMgr = (playManager)GameObject.Find("playManager").GetComponent("playManager");
		number = transform.FindChild("number").gameObject;
		tm = (TextMesh)number.GetComponent(typeof(TextMesh));
	}
}
