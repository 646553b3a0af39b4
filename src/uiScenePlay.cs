/*
 * Runs the in-game pause overlay and the pause button's visibility. When pausing, setPause renders
 * the main camera once into a RenderTexture. A dark, semi-transparent plane stack shows that
 * frozen frame behind the pause text and the home button. Update shows or hides the pause button
 * when the tutorial, magnet-demo or deadStart flags change.
 */
using UnityEngine;

[System.Serializable]
public class uiScenePlay : MonoBehaviour {
	public gameManager gameMgr;
    public playManager playMgr;

    public bool prevTutorial;
    public bool prevMagnetDemo;
    public bool prevDeadStart;
	public GameObject rttPlane;
	public Renderer rttPlaneRend;
	public GameObject textPause;
	public GameObject btnPause;
	public GameObject btnHome;
	public GameObject iconPause;
	public GameObject iconPlay;
    public Camera mainCam;
	public RenderTexture rt;
	private int rtCount = 8;
		
    public GameObject[] rtP = new GameObject[8];
	
	void Main() {
		gameMgr = (gameManager)GameObject.Find("gameManager").GetComponent("gameManager");
		playMgr = (playManager)GameObject.Find("playManager").GetComponent("playManager");
	
		rttPlane = transform.FindChild("rttPlane").gameObject;
		rttPlaneRend = (Renderer)rttPlane.GetComponent(typeof(Renderer));
		textPause = transform.FindChild("textPause").gameObject;
		
		btnPause = transform.FindChild("btnPause").gameObject;
		btnHome = transform.FindChild("btnHome").gameObject;
		iconPause = btnPause.transform.FindChild("icon13").gameObject;
		iconPlay = btnPause.transform.FindChild("icon1").gameObject;
		
		mainCam = (Camera)GameObject.Find("mainCam").GetComponent(typeof(Camera));
		
		
		// 256x256 texture with a 16-bit depth buffer and 16-bit RGB565 colour. It receives one
		// frame each time the game pauses.
		rt = new RenderTexture(256, 256, 16, RenderTextureFormat.RGB565);
		rttPlaneRend.material.shader = Shader.Find("Custom/unlitColorTransparent");
		// A 0.25 grey tint darkens the frozen frame.
		rttPlaneRend.material.color = new Color(0.25f, 0.25f, 0.25f	, 1);
		rttPlaneRend.material.mainTexture = rt;
		
		// Eight copies are stacked 0.2 units apart in depth, each cloned from the one before.
		// Alpha falls as 1/(i+2), from 0.5 for the first copy to about 0.11 for the eighth.
		for(int i=0;i<rtCount;i++) {
			if(i == 0){
				rtP[i] = Instantiate(rttPlane);
			}else{
				rtP[i] = Instantiate(rtP[i-1]);
			}
			rtP[i].transform.parent = rttPlane.transform;
			rtP[i].transform.localEulerAngles = new Vector3(0,0,0);
			rtP[i].transform.localPosition = new Vector3(0,0,0.2f*i);
			rtP[i].transform.localScale = new Vector3(1,1,1);
			((Renderer)rtP[i].GetComponent(typeof(Renderer))).material.color = new Color(0.25f, 0.25f, 0.25f, 1.0f/(i+2));
		}
		
	}
	
	public void Start () {
		rttPlane.active = false;
		textPause.active = false;
		iconPlay.active = false;
		btnHome.active = false;
	}
	
	/// <summary>
	/// Forcing pause to true makes setPause take its unpause branch. That removes the overlay and
	/// resumes sound before the scene is switched to intro.
	/// </summary>
	public void goHome(){
        playMgr.pause = true;
		setPause();
		gameMgr.scene = sceneTypes.intro;
	}
	
	/// <summary>
	/// Redirects the camera to the texture for one manual render. Resetting targetTexture to null
	/// returns normal rendering to the screen.
	/// </summary>
	public void rtt(){
	  mainCam.targetTexture = rt;
	  mainCam.Render();
	  mainCam.targetTexture = null;
	}
	
	public void setPause(){
		// Outside the play scene, pause toggling is ignored.
		if(gameMgr.scene == sceneTypes.play){
		    if(playMgr.pause == true){
				playMgr.setPause (false);
				rttPlane.active = false;
				textPause.active = false;
				btnHome.active = false;
				gameMgr.SendMessage("soundPause",false);
				
				iconPlay.active = false;
				iconPause.active = true;
		    }else{
				playMgr.setPause (true);
				// The frame is captured before the overlay objects are enabled, so the texture
				// holds only the game view.
				rtt();//Texture Render to texture
				rttPlane.active = true;
				textPause.active = true;
				btnHome.active = true;
				gameMgr.SendMessage("soundPause",true);
				
				iconPlay.active = true;
				iconPause.active = false;
		    }
	    }
	}
	
	void Update () {
		// Visibility is re-evaluated only when a watched flag changes, so nothing here overrides
		// other changes to the button in between.
		if(prevTutorial != gameMgr.tutorial || prevMagnetDemo != gameMgr.magnetDemo){
			if(gameMgr.tutorial == true || gameMgr.magnetDemo == true){
				btnPause.active = false;
			}else{
				btnPause.active = true;
			}
		}
        // This check runs second, so when both kinds of flag change in the same frame, the
        // deadStart result decides the button's state.
        if(prevDeadStart != playMgr.deadStart){
            if(playMgr.deadStart == false){
                btnPause.active = true;
            }else{
                btnPause.active = false;
            }
        }
        prevTutorial = gameMgr.tutorial;
        prevMagnetDemo = gameMgr.magnetDemo;
        prevDeadStart = playMgr.deadStart;
	}
}
