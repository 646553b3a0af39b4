using UnityEngine;

/// <summary>
/// The player's progress and settings. fileIO saves and loads it; sound and bgm are 0 (off) or 100
/// (on), hasRemoveAds is 100 once ads are removed, hasMagnet is -1 for the endless magnet.
/// </summary>
[System.Serializable]
public class userData : MonoBehaviour
{
	public int score;
	public int coin;
	public int selectCat;
	public bool[] item = new bool[20];
	public int lang;
	public int sound = 100;
	public int bgm = 100;
	public int hasRemoveAds;
	public int hasMagnet;
	public bool magnetAdWatched;
}
