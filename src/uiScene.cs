/*
 * Slides one UI panel in and out of the camera view. alignCalc sizes the panel to the visible area
 * and parks it off-screen. show and hide start a 0.5-second targetAni move. Once a hide finishes,
 * Update re-parks the panel and deactivates it.
 */
using UnityEngine;

[System.Serializable]
public class uiScene : MonoBehaviour {
	public uiManager uiMgr;
	public Camera mainCam;
	public targetAni targetAniScript;

	public float depth = 2;
	
	public Vector3 mainCamLT;
	public Vector3 mainCamRT;
	public Vector3 mainCamRB;
	
	public Vector3 uiScale;
	
	public bool visible;
	public bool yAni;
	
	void Main() {
		uiMgr = (uiManager)GameObject.Find("uiManager").GetComponent("uiManager");
		mainCam = (Camera)GameObject.Find("mainCam").GetComponent(typeof(Camera));
		targetAniScript = (targetAni)gameObject.GetComponent(typeof(targetAni));
		alignCalc();
	}
	
	public void alignCalc () {
		// Measures the view's world-space width and height at distance depth from the camera,
		// using three screen corners.
		mainCamLT = mainCam.ScreenToWorldPoint(new Vector3(0,0,depth));
		mainCamRT = mainCam.ScreenToWorldPoint(new Vector3(Screen.width,0,depth));
		mainCamRB = mainCam.ScreenToWorldPoint(new Vector3(Screen.width,Screen.height,depth));
		
		uiScale = new Vector3(Vector3.Distance(mainCamLT,mainCamRT),Vector3.Distance(mainCamRT,mainCamRB),1);
		Vector3 angles = transform.localEulerAngles;
		angles.y = 180;
		transform.localEulerAngles = angles;
		
		Vector3 pos = transform.localPosition;
		pos.z = depth;
		transform.localPosition = pos;
		
		float scale;
		// Sets a scale at which 12.8 local units span the view height. For a view 10 world units
		// tall, the scale is 10 / 1280 · 100 = 0.78125.
		scale = uiScale.y/uiMgr.baseResolusion.y*100;
		transform.localScale = new Vector3(scale,scale,scale);
		
		if(visible != true){
			pos = transform.localPosition;
			if(yAni != true){
				// Hidden panels wait one scaled screen-width to the positive x side, or one
				// screen-height below when yAni is set.
				pos.x = uiMgr.baseResolusion.x * transform.localScale.x / 100 * uiMgr.resMultiply;
			}else{
				pos.y = -uiMgr.baseResolusion.y * transform.localScale.y / 100;
			}
			transform.localPosition = pos;
		}
	}
	
	public void show(){
		// Repeated show calls are ignored while the panel is already visible.
		if(visible != true){
			visible = true;
			targetAniScript.ani(new Vector3(0,0,transform.localPosition.z),transform.localEulerAngles,transform.localScale,0.5f);
		}
	}
	
	public void hide(){
		if(visible == true){
			visible = false;
			
			if(yAni != true){
				// Slides out toward negative x, but Update later moves the panel to the positive
				// side, so the next show enters from there.
				targetAniScript.ani(new Vector3(-uiMgr.baseResolusion.x * transform.localScale.x / 100 * uiMgr.resMultiply,transform.localPosition.y,transform.localPosition.z),transform.localEulerAngles,transform.localScale,0.5f);
			}else{
				targetAniScript.ani(new Vector3(transform.localPosition.x,-uiMgr.baseResolusion.y * transform.localScale.y / 100,transform.localPosition.z),transform.localEulerAngles,transform.localScale,0.5f);
			}
		}
	}
	
	// Use this for initialization
	public void Start () {
	
	}
	
	public void Update () {
		if(visible != true){
			// Only after the slide ends is the panel moved back to its parking spot and
			// deactivated.
			if(targetAniScript.aniEnd){
				Vector3 pos = transform.localPosition;
				if(yAni != true){
					pos.x = uiMgr.baseResolusion.x * transform.localScale.x / 100 * uiMgr.resMultiply;
				}else{
					pos.y = -uiMgr.baseResolusion.y * transform.localScale.y / 100;
				}
				transform.localPosition = pos;
				gameObject.active = false;
			}
		}
	}
	
}
