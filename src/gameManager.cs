/*
 * Runs the game's scene state machine. Other code changes scene, directly or through setScene.
 * Update notices the change and starts sceneEvent, which informs uiManager and moves the camera
 * pivot for scenes that have a stored transform. sceneEvent also resets playManager's stage and
 * map, sends the savePlayerPrefs and loadPlayerPrefs messages, and shows or hides ads by
 * SendMessage to this GameObject. The class also counts finished games to pace interstitial ads,
 * applies reward callbacks to userData, and maps the Escape key to a back or quit action for each
 * scene.
 */
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class gameManager : MonoBehaviour
{
    public gameManager gameMgr;
    public playManager playMgr;
    public uiManager uiMgr;
    public userData ud;
    public targetAni mainCamTargetAniScript;
    public targetFov mainCamTargetFovScript;
    public sceneTypes scene;
    public sceneTypes prevScene;
    private Transform tempTransform;
    public Transform mainCamTransform;
    public mainCamTransformData mainCamTransforms;
    public bool tutorial;
    public bool magnetDemo;
    public TextMesh debugTm;
    public bool firstPlay;
    public int interstitialADCount;
    private int interstitialADShowCount;
    public bool enableCoupon;
    public string storeUrl;
    public bool admobChecked;

    public void Awake()
    {
        // Managers are found by GameObject name; if a named object is missing, Find returns null
        // and the GetComponent call on it throws.
        this.gameMgr = (gameManager) GameObject.Find("gameManager").GetComponent("gameManager");
        this.playMgr = (playManager) GameObject.Find("playManager").GetComponent("playManager");
        this.uiMgr = (uiManager) GameObject.Find("uiManager").GetComponent("uiManager");
        this.ud = (userData) this.gameObject.GetComponent("userData");
        this.mainCamTargetAniScript = (targetAni) GameObject.Find("mainCamPivot").GetComponent(typeof (targetAni));
        this.mainCamTargetFovScript = (targetFov) GameObject.Find("mainCam").GetComponent(typeof (targetFov));
    }

    public virtual void interstitialIsNotReady()
    {
        // Setting the count to the show threshold makes the next score scene go past it, so an
        // interstitial is attempted again then: 3 becomes 4, which is at least 3.
        this.interstitialADCount = this.interstitialADShowCount;
    }

    public virtual void rewardCoin()
    {
        // Adds a fixed 2500 coins, then tells uiManager to refresh.
        this.ud.coin = this.ud.coin + 2500;
        this.uiMgr.SendMessage("rewardCoin");
    }

    public virtual void rewardMagnet()
    {
        // hasMagnet holds 1 here and -1 in activeInfinityMagnet, two distinct states stored in
        // userData.
        this.ud.hasMagnet = 1;
        this.ud.magnetAdWatched = true;
        this.uiMgr.SendMessage("closeMagnetWindow");
    }

    public virtual void activeInfinityMagnet()
    {
        this.debugTm.text = this.debugTm.text + "\n무제한 자석 활성.";
        this.ud.hasMagnet = -1;
    }

    public virtual void setRemoveAds()
    {
        this.uiMgr.SendMessage("setRemoveAds");
        // 100 is the value that every check in this class reads as "ads removed"; saving right
        // away keeps it across restarts.
        this.ud.hasRemoveAds = 100;
        this.gameObject.SendMessage("savePlayerPrefs");
    }

    public virtual void newVersion()
    {
        this.uiMgr.SendMessage("newVersion");
    }

    public virtual void setSelfAd(string imgUrl)
    {
        this.uiMgr.SendMessage("setSelfAd", imgUrl);
    }

    public virtual void setCoupon(bool b)
    {
        this.enableCoupon = b;
    }

    public virtual void setStoreUrl(string url)
    {
        this.storeUrl = url;
    }

    public virtual void goPlayStore()
    {
        Application.OpenURL(this.storeUrl);
    }

    public virtual void goFacebook()
    {
        Application.OpenURL("https://social.example/game");
    }

    public virtual IEnumerator sceneEvent()
    {
        // Runs from Update before prevScene is overwritten, so until the first yield prevScene
        // still holds the scene being left.
        this.uiMgr.sceneChangeEvent(this.scene, this.prevScene);
        switch (this.scene)
        {
            case sceneTypes.opening:
                this.tempTransform = this.mainCamTransforms.opening;
                // A duration of 0.01 moves the camera almost at once for opening; the other scenes
                // use 1.
                this.mainCamTargetAniScript.ani(this.tempTransform.localPosition, this.tempTransform.localEulerAngles, this.transform.localScale, 0.01f);
                // Loads, then logs in, then after three seconds switches to intro, which Update
                // turns into the intro event on a later frame. The code after the switch runs only
                // after this wait.
                this.gameObject.SendMessage("loadPlayerPrefs");
                this.gameObject.SendMessage("login");
                this.playMgr.setStage(1);
                yield return new WaitForSeconds(3f);
                this.scene = sceneTypes.intro;
                break;
            case sceneTypes.intro:
                this.tempTransform = this.mainCamTransforms.intro;
                this.mainCamTargetAniScript.ani(this.tempTransform.localPosition, this.tempTransform.localEulerAngles, this.transform.localScale, 1f);
                this.playMgr.currentDistance = 0;
                this.playMgr.setStage(0);
                this.playMgr.resetMap(1);
                // Coming back from cat selection sends alignSelectCat to the select-cat UI.
                if (this.prevScene == sceneTypes.selectCat)
                    this.uiMgr.uiSceneSelectCat.SendMessage("alignSelectCat");
                this.gameObject.SendMessage("bannerHide");
                // With ads removed, the UI is told again each time intro opens, after the banner
                // is hidden.
                if (this.ud.hasRemoveAds == 100)
                {
                    this.uiMgr.SendMessage("setRemoveAds");
                    break;
                }
                break;
            case sceneTypes.rankingBoard:
                this.tempTransform = this.mainCamTransforms.rankingBoard;
                this.mainCamTargetAniScript.ani(this.tempTransform.localPosition, this.tempTransform.localEulerAngles, this.transform.localScale, 1f);
                break;
            case sceneTypes.selectCat:
                this.playMgr.setStage(0);
                this.playMgr.resetMap(1);
                if (this.ud.hasRemoveAds != 100)
                {
                    // The AdMob server check is requested only the first time cat selection opens
                    // without ads removed.
                    if (!this.admobChecked)
                    {
                        this.admobChecked = true;
                        this.gameObject.SendMessage("checkSeverAdMob");
                    }
                    this.gameObject.SendMessage("bannerShow");
                    break;
                }
                break;
            case sceneTypes.play:
                // The run starts at the cat's distance, and the map is rebuilt from that distance
                // truncated to an int.
                this.playMgr.currentDistance = this.playMgr.catDistance;
                this.playMgr.setStage(0);
                this.playMgr.resetMap((int) this.playMgr.catDistance);
                this.debugTm.text = string.Empty;
                // Progress is saved at every run start; then the life-ad counters are cleared and
                // a fresh life ad is requested.
                this.gameObject.SendMessage("savePlayerPrefs");
                this.gameObject.SendMessage("bannerHide");
                this.playMgr.watchLifeAdCount = 0;
                this.playMgr.readyLifeAd = false;
                this.gameObject.SendMessage("lifeAdIsReady");
                break;
            case sceneTypes.score:
                // Only a distance above the stored best updates the score and posts it; in both
                // cases the new-record UI is told and progress is saved.
                if ((double) this.playMgr.currentDistance > (double) this.ud.score)
                {
                    this.ud.score = UnityBuiltins.parseInt(this.playMgr.currentDistance);
                    this.debugTm.text = this.debugTm.text + "\nGPG 점수전송.";
                    this.gameObject.SendMessage("postScore", this.ud.score);
                    this.uiMgr.SendMessage("showNewRecord", true);
                }
                else
                    this.uiMgr.SendMessage("showNewRecord", false);
                this.gameObject.SendMessage("savePlayerPrefs");
                if (this.ud.hasRemoveAds != 100)
                {
                    this.gameObject.SendMessage("bannerShow");
                    // With the show count of 3 set in Main: after the second game the count is 2
                    // and an interstitial is requested; after the third it reaches 3, one is shown
                    // and the count resets to 0.
                    ++this.interstitialADCount;
                    if (this.interstitialADCount == this.interstitialADShowCount - 1)
                    {
                        this.gameObject.SendMessage("RequestInterstitial");
                        break;
                    }
                    if (this.interstitialADCount >= this.interstitialADShowCount)
                    {
                        this.interstitialADCount = 0;
                        this.gameObject.SendMessage("interstitialShow");
                        break;
                    }
                    break;
                }
                break;
            case sceneTypes.setting:
                this.tempTransform = this.mainCamTransforms.setting;
                this.mainCamTargetAniScript.ani(this.tempTransform.localPosition, this.tempTransform.localEulerAngles, this.transform.localScale, 1f);
                break;
        }
        // Sent for every scene change, after any wait above.
        this.playMgr.SendMessage("catSceneMove");
        Debug.Log(this.scene);
    }

    public virtual void setScene(sceneTypes s)
    {
        this.scene = s;
    }

    public virtual void Start()
    {
        Application.targetFrameRate = 144;
        this.mainCamTransform = GameObject.Find("mainCamTransformObj").transform;
        this.mainCamTransforms = new mainCamTransformData();
        // Camera targets are found by child name. A missing child leaves its field null, and the
        // camera move for that scene then throws.
        this.mainCamTransforms.opening = this.mainCamTransform.Find("openingCamTransform");
        this.mainCamTransforms.intro = this.mainCamTransform.Find("introCamTransform");
        this.mainCamTransforms.rankingBoard = this.mainCamTransform.Find("rankingBoardCamTransform");
        this.mainCamTransforms.selectCat = this.mainCamTransform.Find("selectCatCamTransform");
        this.mainCamTransforms.score = this.mainCamTransform.Find("scoreCamTransform");
        this.mainCamTransforms.setting = this.mainCamTransform.Find("settingCamTransform");
    }

    public virtual void Update()
    {
        // A scene change made anywhere during the frame is caught here, and prevScene is updated
        // only after the coroutine has started.
        if (this.prevScene != this.scene)
            this.StartCoroutine(this.sceneEvent());
        this.prevScene = this.scene;
        // Escape acts on key release, and only in the scenes listed; the others ignore it.
        if (!Input.GetKeyUp(KeyCode.Escape))
            return;
        switch (this.scene)
        {
            case sceneTypes.intro:
                Application.Quit();
                break;
            case sceneTypes.selectCat:
                this.scene = sceneTypes.intro;
                break;
            case sceneTypes.play:
                // During play, Escape returns to intro only in tutorial mode and not on a first
                // play.
                if (this.tutorial && !this.firstPlay)
                    this.scene = sceneTypes.intro;
                break;
            case sceneTypes.score:
                this.scene = sceneTypes.intro;
                break;
            case sceneTypes.setting:
                // Settings are saved before leaving so the changes persist.
                this.gameObject.SendMessage("savePlayerPrefs");
                this.scene = sceneTypes.intro;
                break;
        }
    }

    public virtual void Main()
    {
        // Sets the interstitial interval to 3 games and the default store link, which setStoreUrl
        // can replace.
        this.interstitialADShowCount = 3;
        this.storeUrl = "https://play.google.com/store/apps/details?id=com.example.app";
    }
}
