/*
 * Runs the settings screen: it cycles the language, toggles sound and music, and saves before
 * returning to the intro. Awake gets gameMgr and tLoader. Main gets ud and the child controls and
 * hides the sub box. Each time the object is enabled on the setting scene, loadSetting copies ud's
 * language and volumes into the checkboxes and into gameMgr.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class uiSceneSetting : MonoBehaviour
{
	public gameManager gameMgr;
	private textLoader tLoader;
	private userData ud;
	public GameObject soundCheckBox;
	public GameObject bgmCheckBox;
	public uiSprite langText;
	public uiSprite subBox;
	
	public virtual void Awake()
	{
		gameMgr = (gameManager)GameObject.Find("gameManager").GetComponent("gameManager");
		tLoader = (textLoader)gameMgr.gameObject.GetComponent("textLoader");
	}
	
	/// <summary>
	/// Steps the language by l and wraps around two languages: from 0, an l of -1 gives 1; from 1,
	/// an l of +1 gives 0. The label comes from textArr row 14, in the column of the chosen
	/// language.
	/// </summary>
	public virtual void setLang( int l)
	{
		int temp = tLoader.lang + l;
		int _langNum = 2;
		if (temp < 0)
		{
			temp = _langNum - 1;
		}
		else
		{
			if (temp > _langNum - 1)
			{
				temp = 0;
			}
		}
		tLoader.lang = temp;
		ud.lang = temp;
		langText.uiText.tm.text = tLoader.textArr[14,tLoader.lang];
	}
	
	public virtual void checkSound()
	{
		// Sound is stored as a volume of 0 or 100. Any nonzero value counts as on and toggles to
		// 0.
		if (ud.sound != 0)
		{
			soundCheckBox.SendMessage("setCheck", false);
			ud.sound = 0;
		}
		else
		{
			soundCheckBox.SendMessage("setCheck", true);
			ud.sound = 100;
		}
		gameMgr.SendMessage("setSoundVol", ud.sound);
	}
	
	public virtual void checkBgm()
	{
		// Music follows the same 0-or-100 toggle as sound and sends its volume through setBgmVol.
		if (ud.bgm != 0)
		{
			bgmCheckBox.SendMessage("setCheck", false);
			ud.bgm = 0;
		}
		else
		{
			bgmCheckBox.SendMessage("setCheck", true);
			ud.bgm = 100;
		}
		gameMgr.SendMessage("setBgmVol", ud.bgm);
	}
	
	public virtual void loadSetting()
	{
		langText.uiText.tm.text = tLoader.textArr[14,ud.lang];
		if (ud.sound != 0)
		{
			soundCheckBox.SendMessage("setCheck", true);
		}
		else
		{
			soundCheckBox.SendMessage("setCheck", false);
		}
		gameMgr.SendMessage("setSoundVol", ud.sound);
		if (ud.bgm != 0)
		{
			bgmCheckBox.SendMessage("setCheck", true);
		}
		else
		{
			bgmCheckBox.SendMessage("setCheck", false);
		}
		gameMgr.SendMessage("setBgmVol", ud.bgm);
	}
	
	/// <summary>
	/// Persists ud through gameMgr before leaving for the intro scene.
	/// </summary>
	public virtual void saveSetting()
	{
		gameMgr.SendMessage("savePlayerPrefs");
		gameMgr.SendMessage("setScene", sceneTypes.intro);
	}
	
	/// <summary>
	/// Coroutine that shows text row i in the sub box for two seconds.
	/// </summary>
	public virtual IEnumerator subBoxText( int i)
	{
		subBox.gameObject.active = true;
		subBox.SendMessage("setText", tLoader.getText(csvTypes.text, i));
		yield return new WaitForSeconds(2);
		subBox.gameObject.active = false;
	}
	
	public virtual void Start()
	{
		// The restore-purchases button is hidden on every start.
		GameObject btnRestorePurchases = transform.FindChild("btnRestorePurchases").gameObject;
		btnRestorePurchases.SetActive(false);
	}
	
	public virtual void OnEnable()
	{
		if (gameMgr.scene == sceneTypes.setting)
		{
			loadSetting();
		}
	}
	
	public virtual void Update()
	{
	}
	
	public void Main()
	{
		ud = (userData)gameMgr.gameObject.GetComponent("userData");
		soundCheckBox = (transform.FindChild("soundCheck")).gameObject;
        bgmCheckBox = (transform.FindChild("bgmCheck")).gameObject;
        langText = (uiSprite)(transform.FindChild("langText")).GetComponent(typeof(uiSprite));
        subBox = (uiSprite)(transform.FindChild("subBox0")).GetComponent(typeof(uiSprite));
        subBox.gameObject.active = false;
	}
}
