/*
 * Sizes a plane to fill the main camera's view at a fixed depth and passes mouse releases on it to
 * the play manager. Main finds the managers and camera by object name, then calls alignCalc, which
 * projects screen corners at depth into world space and uses their distances as the plane's x and
 * y scale.
 */
using UnityEngine;

[System.Serializable]
public class uiScenePlayFullScreenControlPlane : MonoBehaviour
{
	public gameManager gameMgr;
	public uiManager uiMgr;
	public Camera mainCam;
	public float depth = 3;
	public Vector3 mainCamLT;
	public Vector3 mainCamRT;
	public Vector3 mainCamRB;
	public Vector3 uiScale;
	public playManager playMgr;
	
	public virtual void alignCalc()
	{
		mainCamLT = mainCam.ScreenToWorldPoint(new Vector3(0, 0, depth));
		mainCamRT = mainCam.ScreenToWorldPoint(new Vector3(Screen.width, 0, depth));
		mainCamRB = mainCam.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, depth));
		
		// Screen (0,0) is the bottom-left corner, so only the distances are used: first to second
		// corner gives the width, second to third gives the height.
		uiScale = new Vector3(Vector3.Distance(mainCamLT, mainCamRT), Vector3.Distance(mainCamRT, mainCamRB), 1);
		int degree = 180;
		Vector3 angles = transform.localEulerAngles;
		//maincam 뒤로, 왼쪽으로 보도록
		// Turning 180 degrees about y makes the plane face back toward the camera.
		angles.y = degree;
		transform.localEulerAngles = angles;
		//depth
		Vector3 pos = transform.localPosition;
		pos.z = depth;
		transform.localPosition = pos;
		transform.localScale = uiScale;
	}
	
	public virtual void OnMouseDown()
	{
	}
	
	public virtual void OnMouseUp()
	{
		// playMgr is assigned in Main only after alignCalc, so a release before Main has run finds
		// it unset.
		playMgr.SendMessage("dropFloorObj");
	}
	
	public void Main()
	{
		gameMgr = (gameManager)GameObject.Find("gameManager").GetComponent("gameManager");
		uiMgr = (uiManager)GameObject.Find("uiManager").GetComponent("uiManager");
		mainCam = (Camera)GameObject.Find("mainCam").GetComponent(typeof(Camera));
		alignCalc();
		playMgr = (playManager)GameObject.Find("playManager").GetComponent("playManager");
	}
	
}
