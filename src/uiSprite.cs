using UnityEngine;

/// <summary>
/// The text of one ui sprite and the TextMesh that shows it.
/// </summary>
[System.Serializable]
public class uiTextClass
{
	public string text;
	public TextMesh tm;
}

[System.Serializable]
public class uiSprite : MonoBehaviour
{
	public uiTextClass uiText;

	public void setText(string s)
	{
		uiText.text = s;
		uiText.tm.text = s;
	}
}
