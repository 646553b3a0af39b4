/*
 * Drives the tutorial overlay: the hint text, the magnet purchase window, and showing or hiding
 * the view by animating the camera field of view. alignCalc places the object at depth in front of
 * the camera and scales it from the view height. show and hide animate only when visible changes,
 * and Update deactivates the object once it is hidden and the animation has ended. tutorialEnd
 * shows the closing hint, then switches scene.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class uiSceneTutorial : MonoBehaviour
{
	public gameManager gameMgr;
	public playManager playMgr;
	private textLoader tLoader;
	public uiManager uiMgr;
	public Camera mainCam;
	public targetFov targetFovScript;
	public float depth = 2;
	public Vector3 mainCamLT;
	public Vector3 mainCamRT;
	public Vector3 mainCamRB;
	public Vector3 uiScale;
	public bool visible;
	public uiSprite subBox;
	public GameObject purchaseMagnetWindow;
	public GameObject adTab;
	
	public virtual void showPurchaseMagnetWindow( bool b )
	{
		purchaseMagnetWindow.active = b;
	}
	
	/// <summary>
	/// Closing the window moves the game to cat selection and resets the run distance to 0.
	/// </summary>
	public virtual void closePurchaseMagnetWindow()
	{
		purchaseMagnetWindow.active = false;
		gameMgr.scene = sceneTypes.selectCat;
		playMgr.currentDistance = 0;
	}
	
	public virtual void activeMagnetAdBtn( bool b )
	{
		adTab.active = b;
	}
	
	public virtual void subBoxText( int i)
	{
		// Hint i maps to text row i+4. An i of 0 sets row 4 and then hides the box; an i of 5 also
		// unlocks the tutorial achievement.
		string message = tLoader.getText(csvTypes.text, i+4);
		subBox.uiText.text = message;
		subBox.uiText.tm.text = message;
		if (i != 0)
		{
			subBox.gameObject.active = true;
			if ( i == 5 )
			{
				gameMgr.gameObject.SendMessage("unlockAchievement", "ACHIEVEMENT_ID_TUTORIAL");
			}
		}
		else
		{
			subBox.gameObject.active = false;
		}
	}
	
	/// <summary>
	/// Waits 3 s, shows hint 5 for 3.5 s and hides it. It then goes to selectCat on first play,
	/// clearing firstPlay so that later runs go to intro.
	/// </summary>
	public virtual IEnumerator tutorialEnd()
	{
		yield return new WaitForSeconds(3);
		subBoxText(5);
		yield return new WaitForSeconds(3.5f);
		subBoxText(0);
		if ( gameMgr.firstPlay )
		{
			gameMgr.scene = sceneTypes.selectCat;
			gameMgr.firstPlay = false;
		}
		else
		{
			gameMgr.scene = sceneTypes.intro;
		}
		playMgr.currentDistance = 0;
	}
	
	public virtual void alignCalc()
	{
		mainCamLT = mainCam.ScreenToWorldPoint(new Vector3(0, 0, depth));
		mainCamRT = mainCam.ScreenToWorldPoint(new Vector3(Screen.width, 0, depth));
		mainCamRB = mainCam.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, depth));
		uiScale = new Vector3(Vector3.Distance(mainCamLT, mainCamRT), Vector3.Distance(mainCamRT, mainCamRB), 1);
		float size;
		int degree = 180;
		Vector3 angles = transform.localEulerAngles;
		//maincam 뒤로, 왼쪽으로 보도록
		angles.y = degree;
		transform.localEulerAngles = angles;
		//depth
		Vector3 pos = transform.localPosition;
		pos.z = depth;
		transform.localPosition = pos;
		// Uniform scale is the view height in world units per 100 base-resolution pixels; for
		// example, a height of 2 with a base y of 1000 gives 0.2.
		size = uiScale.y / uiMgr.baseResolusion.y * 100;
		transform.localScale = new Vector3(size, size, size);
		// Starts hidden, so Update deactivates the object once targetFov reports aniEnd, unless
		// show is called first.
		visible = false;
	}
	
	public virtual void show()
	{
		if (visible == false)
		{
			visible = true;
			// show widens the field of view to 68 over 0.5 s; hide returns it to 55.
			targetFovScript.fovAni(68, 0.5f);
		}
	}
	
	public virtual void hide()
	{
		if (visible == true)
		{
			visible = false;
			targetFovScript.fovAni(55, 0.5f);
		}
	}
	
	public virtual void playerTurnHide( bool b )
	{
		// true narrows the view to 55 in 0.25 s and enables the full-screen control plane; false
		// restores 68 and disables it. Neither branch changes visible.
		if ( b == true )
		{
			targetFovScript.fovAni(55, 0.25f);
			uiMgr.uiScenePlayFullScreenControlPlane.active = true;
		}
		else
		{
			targetFovScript.fovAni(68, 0.5f);
			uiMgr.uiScenePlayFullScreenControlPlane.active = false;
		}
	}
	
	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
		// Deactivating from here relies on targetFov setting aniEnd once its animation finishes.
		if (!visible && targetFovScript.aniEnd)
		{
			gameObject.active = false;
		}
	}
	
	public void Main()
	{
		// alignCalc needs uiMgr and mainCam, so it runs only after these lookups.
		gameMgr = (gameManager)GameObject.Find("gameManager").GetComponent("gameManager");
		playMgr = (playManager)GameObject.Find("playManager").GetComponent("playManager");
		tLoader = (textLoader)gameMgr.gameObject.GetComponent("textLoader");
		uiMgr = (uiManager)GameObject.Find("uiManager").GetComponent("uiManager");
		mainCam = (Camera)GameObject.Find("mainCam").GetComponent(typeof(Camera));
		targetFovScript = (targetFov)gameObject.GetComponent(typeof(targetFov));
		subBox = (uiSprite)(transform.FindChild("subBox0")).GetComponent(typeof(uiSprite));
		purchaseMagnetWindow = (transform.FindChild("purchaseMagnetWindow")).gameObject;
		adTab = (purchaseMagnetWindow.transform.FindChild("adTab")).gameObject;
		alignCalc();
	}
	
}
