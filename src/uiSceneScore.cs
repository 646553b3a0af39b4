/*
 * Drives the score screen by toggling the rewarded-ad button, the new-record plane and a
 * short-lived message box. Awake finds gameMgr and btnAd. Main fills tLoader and the remaining
 * children, which rewardCoin, OnEnable and showNewRecord rely on.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class uiSceneScore : MonoBehaviour
{
	public gameManager gameMgr;
	private textLoader tLoader;
	public GameObject btnAd;
	public uiSprite subBox;
	public GameObject coinEffectUI;
	public GameObject newRecordPlane;
	
	public virtual void Awake()
	{
		gameMgr = (gameManager)GameObject.Find("gameManager").GetComponent("gameManager");
		btnAd = (transform.FindChild("btnAd")).gameObject;
	}
	
	public virtual void activeAdBtn( bool b)
	{
		btnAd.active = b;
	}
	
	/// <summary>
	/// The button hides itself before asking gameMgr for the ad, so a second press cannot request
	/// another ad.
	/// </summary>
	public virtual void pushBtnAd()
	{
		btnAd.active = false;
		gameMgr.SendMessage("showRewardedAd", true);
	}
	
	/// <summary>
	/// Coroutine that starts the coin effect, puts text row 10 into both text fields of the sub
	/// box, shows the box for two seconds, then hides it.
	/// </summary>
	public virtual IEnumerator rewardCoin()
	{
		coinEffectUI.SendMessage("active", true);
		string message = tLoader.getText(csvTypes.text, 10);
		subBox.uiText.text = message;
		subBox.uiText.tm.text = message;
		subBox.gameObject.active = true;
		yield return new WaitForSeconds(2);
		subBox.gameObject.active = false;
	}
	
	public virtual void OnEnable()
	{
		// Hides a leftover sub box only when the object is re-enabled on the score scene.
		if ( gameMgr.scene == sceneTypes.score )
		{
			subBox.gameObject.active = false;
		}
	}
	
	public virtual void showNewRecord( bool b)
	{
		newRecordPlane.active = b;
	}
	
	public void Main()
	{
		tLoader = (textLoader)gameMgr.gameObject.GetComponent("textLoader");
		subBox = (uiSprite)(transform.FindChild("subBox0")).GetComponent(typeof(uiSprite));
		coinEffectUI = (transform.FindChild("coinEffectUI")).gameObject;
		newRecordPlane = (transform.FindChild("newRecordPlane")).gameObject;
	}
	
}
