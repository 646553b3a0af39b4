// Stand-in for the sign-in and leaderboard service. No such service can be had here: this component takes
// the game's messages on the gameManager object, keeps the best score and the unlocked achievements in
// memory and prints what it did.
using System.Collections.Generic;
using UnityEngine;

public class signInService : MonoBehaviour
{
	public bool signedIn;
	public int bestScore;
	public List<string> achievements = new List<string>();

	public void login()
	{
		signedIn = true;
		Debug.Log("sign-in: signed in");
	}

	public void postScore(int score)
	{
		if (score > bestScore) bestScore = score;
		Debug.Log("leaderboard: posted " + score + ", best " + bestScore);
	}

	public void unlockAchievement(string id)
	{
		if (achievements.Contains(id)) return;
		achievements.Add(id);
		Debug.Log("achievement: " + id);
	}
}
