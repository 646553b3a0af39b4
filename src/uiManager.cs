/*
 * Switches the game's UI panels on and off as the game moves between scenes, and animates the main
 * camera's viewport between full screen and a letterboxed 720x1280 shape. Main looks up the
 * manager objects, the camera and every panel by name, and the other methods rely on those
 * references. sceneChangeEvent calls uiOn for the new scene and uiOff for the old one. Those calls
 * activate panels and send them show or hide messages. resolusionAlign only records a start and
 * target camera rect, and Update blends between the two each frame.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class uiManager : MonoBehaviour {
		public gameManager gameMgr;
		public userData ud;

		/// <summary>
		/// Reference portrait layout size; its aspect 720/1280 = 0.5625 is what letterboxing and
		/// resMultiply compare the screen against.
		/// </summary>
		public Vector2 baseResolusion = new Vector2(720,1280);
		public Vector2 realResolusion;
		public Camera mainCam;
		public Vector2 setViewPos = new Vector2(0,0);
		public Vector2 setViewRect = new Vector2(1,1);

		public GameObject uiSceneIntro;
		public GameObject uiSceneRankingBoard;
		public GameObject uiSceneSelectCat;
		public GameObject uiScenePlay;
		public GameObject uiScenePlayFullScreenControlPlane;
		public GameObject uiSceneTutorial;
		public GameObject uiSceneScore;
		public GameObject uiSceneCoin;
		public GameObject uiSceneSetting;
		public GameObject uiSceneOpening;
		public GameObject uiNewVersion;
		public GameObject uiContinue;
		public GameObject uiSelfAd;
		public GameObject uiScoreNumber;
		private textLoader tLoader;

		public float resMultiply;

		/// <summary>
		/// Resolves every reference by scene object name, so renaming one of these objects breaks
		/// the lookup. It also sets firstTime so the first letterbox alignment snaps instead of
		/// animating.
		/// </summary>
		void Main() {
			gameMgr = (gameManager)GameObject.Find("gameManager").GetComponent("gameManager");
			ud = (userData)gameMgr.gameObject.GetComponent("userData");
			mainCam = GameObject.Find("mainCam").GetComponent<Camera>();
			tLoader = (textLoader)gameMgr.gameObject.GetComponent("textLoader");
			uiSceneIntro = GameObject.Find("uiSceneIntro");
			uiScenePlay = GameObject.Find("uiScenePlay");
			uiScenePlayFullScreenControlPlane = GameObject.Find("uiScenePlayFullScreenControlPlane");
			uiSceneTutorial = GameObject.Find("uiSceneTutorial");
			uiSceneScore = GameObject.Find("uiSceneScore");
			uiScoreNumber = GameObject.Find("uiScoreNumber");
			uiSceneSelectCat = GameObject.Find("uiSceneSelectCat");
			uiSceneSetting = GameObject.Find("uiSceneSetting");
			uiSceneCoin = GameObject.Find("uiSceneCoin");
			uiSceneOpening = GameObject.Find("uiSceneOpening");
			uiNewVersion = GameObject.Find("uiNewVersion");
			uiContinue = GameObject.Find("uiContinue");
			uiSelfAd = GameObject.Find("selfAd");
			// The self-promotion banner stays hidden until setSelfAd has a texture for it.
			uiSelfAd.active = false;
			firstTime = true;
			// Intro hint box, shown only briefly by introSubBoxText.
			uiSceneIntroSubBox = (uiSprite)uiSceneIntro.transform.FindChild("subBox0").GetComponent(typeof(uiSprite));
			uiSceneIntroSubBox.gameObject.active = false;
		}

		// Use this for initialization
			void Awake () {
				// Screen aspect divided by base aspect, computed once at startup: a 1440x1920
				// screen gives 0.75 / 0.5625 ≈ 1.333. uiScene scales its off-screen parking
				// distance by it.
				resMultiply = (float)Screen.width / (float)Screen.height / (baseResolusion.x/baseResolusion.y);
			}

		/// <summary>
		/// Sends every panel a hide, so all panels start off-screen. uiOff(opening) also starts a
		/// camera animation back to the full-screen rect.
		/// </summary>
		void Start () {
			uiOff(sceneTypes.intro);
			uiOff(sceneTypes.rankingBoard);
			uiOff(sceneTypes.selectCat);
			uiOff(sceneTypes.play);
			uiOff(sceneTypes.score);
			uiOff(sceneTypes.coin);
			uiOff(sceneTypes.setting);
			uiOff(sceneTypes.opening);
		}

		/// <summary>
		/// The new scene's panel is shown before the previous one is hidden, so both slide at the
		/// same time.
		/// </summary>
		public void sceneChangeEvent(sceneTypes scene,sceneTypes prevScene){
			uiOn(scene);
			uiOff(prevScene);
		}

		public void setRemoveAds(){
			uiSceneIntro.transform.FindChild("icon6").gameObject.SetActive(false);
		}

		public uiSprite uiSceneIntroSubBox;

			/// <summary>
			/// Must be started with StartCoroutine. Outside the intro scene it does nothing.
			/// Otherwise it shows text row i from the text table for two seconds.
			/// </summary>
			public IEnumerator introSubBoxText(int i) {
				if(gameMgr.scene == sceneTypes.intro){
					uiSceneIntroSubBox.gameObject.active = true;
					uiSceneIntroSubBox.SendMessage("setText",tLoader.getText(csvTypes.text,i));
					yield return new WaitForSeconds(2);
					uiSceneIntroSubBox.gameObject.active = false;
				}
			}

		/// <summary>
		/// Shared state between resolusionAlign, which sets start, target and start time, and
		/// Update, which interpolates the camera rect over mainCamRectAniSpeed seconds.
		/// </summary>
		public Vector2 mainCamRectStartPos;
		public Vector2 mainCamRectStartScale;
		public Vector2 mainCamRectTargetPos;
		public Vector2 mainCamRectTargetScale;
		public bool mainCamRectAniEnd;
		public float mainCamRectAniStartTime;
		public float mainCamRectAniSpeed = 0.5f;

			//letterBox화면 일 경우 true
			public IEnumerator resolusionAlign (bool letterBox, float delay) {
				// The optional delay lets a panel finish sliding before the camera rect starts to
				// change.
				yield return new WaitForSeconds(delay);
				mainCamRectAniEnd = false;
				mainCamRectAniStartTime = Time.time;
				// Each animation starts from whatever rect the camera has now, so a new call
				// mid-animation continues from the current position.
				mainCamRectStartPos = new Vector2(mainCam.rect.x,mainCam.rect.y);
				mainCamRectStartScale = new Vector2(mainCam.rect.width,mainCam.rect.height);
				if(letterBox == true){
					realResolusion = new Vector2(Screen.width,Screen.height);
					// Screen wider than 0.5625: the width is cut to base aspect / screen aspect.
					// For 1440x1920, 0.5625 / 0.75 = 0.75 wide, centred at x = 0.125. When the
					// aspects are equal, neither branch runs and the previous setViewRect is
					// reused.
					if(realResolusion.x / realResolusion.y > baseResolusion.x / baseResolusion.y){
						setViewRect = new Vector2( realResolusion.x * (baseResolusion.x / baseResolusion.y)/ (realResolusion.x * (realResolusion.x/realResolusion.y)), 1);//카메라섹션의 스케일을 바꾼다.
						setViewPos = new Vector2((1-setViewRect.x)/2,0);
					}if(realResolusion.x / realResolusion.y < baseResolusion.x / baseResolusion.y){
						setViewRect = new Vector2( 1, realResolusion.y * (realResolusion.x/realResolusion.y)  / (realResolusion.y * (baseResolusion.x/baseResolusion.y)));//카메라섹션의 스케일을 바꾼다.
						setViewPos = new Vector2(0,(1-setViewRect.y)/2);
					}
					// The first letterbox request writes the rect straight to the camera and makes
					// start equal target, so Update has nothing visible to animate. Later requests
					// animate.
					if (firstTime != true){
						mainCamRectTargetPos = setViewPos;
						mainCamRectTargetScale = setViewRect;
					}else{
						mainCamRectStartPos = setViewPos;
						mainCamRectStartScale = setViewRect;
						mainCamRectTargetPos = setViewPos;
						mainCamRectTargetScale = setViewRect;
						Rect camRect = mainCam.rect;
						camRect.x = setViewPos.x;
						camRect.y = setViewPos.y;
						camRect.width = setViewRect.x;
						camRect.height = setViewRect.y;
						mainCam.rect = camRect;
						firstTime = false;
					}
				}else{
					// Non-letterbox requests always animate back to the full viewport (0,0,1,1).
					mainCamRectTargetPos = new Vector2(0,0);
					mainCamRectTargetScale = new Vector2(1,1);
				}
			}	

		bool firstTime;

		public void newVersion(){
			uiNewVersion.active = true;
			uiNewVersion.SendMessage("show");
		}

		public void newVersionHide(){
			uiNewVersion.active = true;
			uiNewVersion.SendMessage("hide");
		}

		public void uiContinueShow(){
			uiContinue.active = true;
			uiContinue.SendMessage("show");
		}

		public void uiContinueHide(){
			uiContinue.active = true;
			uiContinue.SendMessage("hide");
		}

		public IEnumerator setSelfAd(string imgUrl){
			if(imgUrl.IndexOf("lastBanacatAd_e") >-1){
				uiSelfAd.active = true;
				uiSelfAd.GetComponent<Renderer>().material.mainTexture = (Texture2D)Resources.Load("Textures/lastBanacatAd_e", typeof(Texture2D));
			}else if(imgUrl.IndexOf("lastBanacatAd_k") >-1){
				uiSelfAd.active = true;
				uiSelfAd.GetComponent<Renderer>().material.mainTexture = (Texture2D)Resources.Load("Textures/lastBanacatAd_k", typeof(Texture2D));
			}else{
				WWW www = new WWW(imgUrl);
				yield return www;
				if(!string.IsNullOrEmpty(www.error)){
					Debug.Log(www.error);
				}else{
					uiSelfAd.active = true;
					uiSelfAd.GetComponent<Renderer>().material.mainTexture = www.texture;
				}
			}
		}

		public void uiSettingMessage(int i){
			uiSceneSetting.SendMessage("subBoxText",i);
		}
		
		public void activeAdBtn(bool b){
			uiSceneScore.SendMessage("activeAdBtn",b);
		}

		public void activeMagnetAdBtn(bool b){
			// A request to show the magnet ad button is turned into a hide once userData records
			// that the ad was already watched.
			if(b == true){
				if(ud.magnetAdWatched == true){
					b = false;
					print("이미 광고봄");
				}
			}
			uiSceneTutorial.SendMessage("activeMagnetAdBtn",b);
		}

		public void rewardCoin(){
			uiSceneScore.SendMessage("rewardCoin");
		}

		public void closeMagnetWindow(){
			uiSceneTutorial.active = true;
			uiSceneTutorial.SendMessage("closePurchaseMagnetWindow");
		}

		public void showNewRecord(bool b){
			uiSceneScore.SendMessage("showNewRecord",b);
		}
		
		// Update is called once per frame
		void Update () {
			// Sine ease-out: progress is sin(elapsed/speed · π/2). At 0.25 s of 0.5 s that is
			// sin(π/4) ≈ 0.71 of the way to the target.
			if(mainCamRectAniEnd == false){
				if(Time.time >= mainCamRectAniStartTime + mainCamRectAniSpeed){
					mainCamRectAniEnd = true;
				}else{
					Vector2 resultPos;
					Vector2 resultRect;
					resultPos = mainCamRectStartPos + (mainCamRectTargetPos - mainCamRectStartPos) * Mathf.Sin(((Time.time-mainCamRectAniStartTime)/mainCamRectAniSpeed)*Mathf.PI/2); 
					resultRect = mainCamRectStartScale + (mainCamRectTargetScale - mainCamRectStartScale) * Mathf.Sin(((Time.time-mainCamRectAniStartTime)/mainCamRectAniSpeed)*Mathf.PI/2); 
					Rect camRect = mainCam.rect;
					camRect.x = resultPos.x;		
					camRect.y = resultPos.y;		
					camRect.width = resultRect.x;		
					camRect.height = resultRect.y;		
					mainCam.rect = camRect;
				}
			}
			// Any change in screen size, for example a rotation, animates the camera back to the
			// full viewport.
			if(prevResolusion != new Vector2(Screen.width,Screen.height)){
				StartCoroutine(resolusionAlign(false,0));
			}
			prevResolusion = new Vector2(Screen.width,Screen.height);
		}
		public Vector2 prevResolusion;

		#region ui이벤트

		/// <summary>
		/// Each panel is activated before it is messaged, because a uiScene panel needs its Update
		/// to run to animate. Update switches the object off only after the hide has finished.
		/// </summary>
		public void uiOn(sceneTypes scene) {
			switch(scene){
				case sceneTypes.opening:
					uiSceneOpening.active = true;
					uiSceneOpening.SendMessage("show");
					break;
				case sceneTypes.intro:
					uiSceneIntro.active = true;
					uiSceneIntro.SendMessage("show");
	
					uiSceneCoin.active = true;
					uiSceneCoin.SendMessage("hide");
					break;
				case sceneTypes.selectCat:
					uiSceneSelectCat.active = true;
					uiSceneSelectCat.SendMessage("show");
	
					uiSceneCoin.active = true;
					uiSceneCoin.SendMessage("show");
					uiSceneCoin.SendMessage("coinTop");
					uiSceneSelectCat.SendMessage("alignSelectCat");
					break;
				case sceneTypes.play:
					uiScenePlay.active = true;
					uiScenePlay.SendMessage("show");
	
					// Tutorial and magnet demo letterbox the camera and show the tutorial panel,
					// with the magnet purchase window off or on. Normal play enables the
					// full-screen touch plane and moves the coin counter to the bottom.
					if(gameMgr.tutorial == true){
						StartCoroutine(resolusionAlign(true,0));
						uiSceneTutorial.active = true;
						uiSceneTutorial.SendMessage("showPurchaseMagnetWindow",false);
						uiSceneTutorial.SendMessage("show");
						uiSceneTutorial.SendMessage("subBoxText",0);
						
						uiSceneCoin.active = true;
						uiSceneCoin.SendMessage("hide");
					}else if(gameMgr.magnetDemo == true){
						StartCoroutine(resolusionAlign(true,0));
						uiSceneTutorial.active = true;
						uiSceneTutorial.SendMessage("showPurchaseMagnetWindow",true);
						uiSceneTutorial.SendMessage("show");
						uiSceneTutorial.SendMessage("subBoxText",0);
						
						gameMgr.SendMessage("magnetAdIsReady");

						uiSceneCoin.active = true;
						uiSceneCoin.SendMessage("hide");
					}else{
						uiScenePlayFullScreenControlPlane.active = true;
						
						uiSceneCoin.active = true;
						uiSceneCoin.SendMessage("show");
						uiSceneCoin.SendMessage("coinBottom");
					}
					break;
				case sceneTypes.score:
					uiSceneScore.active = true;
					uiSceneScore.SendMessage("show");
					
					uiSceneCoin.active = true;
					uiSceneCoin.SendMessage("show");
					uiSceneCoin.SendMessage("coinTop");

					gameMgr.SendMessage("adIsReady");
					break;
				case sceneTypes.setting:
					uiSceneSetting.active = true;
					uiSceneSetting.SendMessage("show");
					break;
				default:
					break;
			}
			// Runs for every scene, including scenes that have no case here.
			uiScoreNumber.SendMessage("alignScene",scene);
		}

		/// <summary>
		/// Hides the panel of the scene being left. Leaving play also ends any tutorial or
		/// magnet-demo mode.
		/// </summary>
		public void uiOff(sceneTypes scene) {
			switch(scene){
				case sceneTypes.opening:
					StartCoroutine(resolusionAlign(false,0));
					uiSceneOpening.active = true;
					uiSceneOpening.SendMessage("hide");
					break;
				case sceneTypes.intro:
					uiSceneIntro.active = true;
					uiSceneIntro.SendMessage("hide");
					break;
				case sceneTypes.selectCat:
					uiSceneSelectCat.active = true;
					uiSceneSelectCat.SendMessage("hide");
	
					break;
				case sceneTypes.play:
					uiScenePlay.active = true;
					uiScenePlay.SendMessage("hide");
	
					// The full-screen rect returns after 0.5 s, the same duration uiScene uses for
					// panel slides. Clearing the flag here means the next entry into play takes
					// the normal branch.
					if(gameMgr.tutorial == true){
						StartCoroutine(resolusionAlign(false,0.5f));
						uiSceneTutorial.active = true;
						uiSceneTutorial.SendMessage("hide");
						gameMgr.tutorial = false;
					}else if(gameMgr.magnetDemo == true){
						StartCoroutine(resolusionAlign(false,0.5f));
						uiSceneTutorial.active = true;
						uiSceneTutorial.SendMessage("hide");
						gameMgr.magnetDemo = false;
					}else{
						// In normal play, the touch plane is switched off directly, with no
						// animation.
						uiScenePlayFullScreenControlPlane.active = false;
					}
					break;
				case sceneTypes.score:
					uiSceneScore.active = true;
					uiSceneScore.SendMessage("hide");
					break;
				case sceneTypes.setting:
					uiSceneSetting.active = true;
					uiSceneSetting.SendMessage("hide");
					break;
				default:
					break;
			}
		}
		#endregion
	}
