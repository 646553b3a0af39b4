using UnityEngine;

/// <summary>
/// A check box whose check mark is its child "check".
/// </summary>
[System.Serializable]
public class uiCheckBox : MonoBehaviour
{
	public void setCheck(bool b)
	{
		transform.FindChild("check").gameObject.SetActive(b);
	}
}
