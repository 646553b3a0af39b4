using UnityEngine;

/// <summary>
/// Loads the text and item tables from Resources when it wakes. Text rows hold one column per
/// language; item rows hold price, start floor, coin rate, theme and redeem code, then a name and a
/// line for each language.
/// </summary>
[System.Serializable]
public class textLoader : MonoBehaviour
{
	public int lang;
	public string[,] textArr;
	public string[,] itemArr;
	public int itemLineCount;

	public void Awake()
	{
		// The saved language is known before checkServer reads it for the house ad.
		lang = PlayerPrefs.GetInt("lang");
		textArr = load("text");
		itemArr = load("item");
		itemLineCount = itemArr.GetLength(0);
	}

	string[,] load(string file)
	{
		string[] lines = ((TextAsset)Resources.Load(file, typeof(TextAsset))).text.Replace("\r", "").TrimEnd('\n').Split('\n');
		string[,] arr = new string[lines.Length, lines[0].Split(',').Length];
		for (int row = 0; row < lines.Length; row++)
		{
			string[] cells = lines[row].Split(',');
			for (int col = 0; col < cells.Length; col++) arr[row, col] = cells[col];
		}
		return arr;
	}

	public string getText(csvTypes type, int i)
	{
		if (type == csvTypes.item) return itemArr[i, 5 + lang * 2] + "\n" + itemArr[i, 6 + lang * 2];
		return textArr[i, lang];
	}

	public int getLangCode()
	{
		return lang;
	}

	public void setLang(int l)
	{
		lang = l;
	}
}
