/*
 * Runs a stacking game in which a floor block swings side to side above the last one until it is
 * dropped, with scoring, death, continue and stage changes handled here. Floor blocks are recycled
 * between an inactive pool and an active stack: makeFloorObj takes from the pool, and
 * freezeOldFloor and removeAllFloorObjs return blocks to it. Update moves the swinging block,
 * detects when a dropped block has collided, rewards close landings and spawns the next block.
 * Stage textures switch as distance crosses thresholds and cross-fade over about one second. Main
 * must fill the scene references and texture tables before Start builds the pool.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[System.Serializable]
public class playManager : MonoBehaviour
{
	public gameManager gameMgr;
	public playManager playMgr;
	public userData ud;
	textLoader tLoader;
	
	public GameObject mainCamPivot;
	public targetAni mainCamTargetAniScript;
	public Camera mainCam;
	GameObject smokeEffect;
	GameObject itemEffect;
	
	public GameObject groundColliderObj;
	
	public int floorObjsPoolCount;
	/// <summary>
	/// Active floor blocks in stacking order, oldest at index 0; the last entry is currentFloorObj.
	/// </summary>
	Array floorObjsArr = new Array();
	public GameObject floorObjs;
	/// <summary>
	/// Inactive, hidden blocks waiting for reuse; makeFloorObj pops from the end.
	/// </summary>
	Array floorObjsPoolArr = new Array();
	public GameObject floorObjsPool;
	public floorObjData currentFloorObj;
	public floorObjData prevFloorObj;
	
	/// <summary>
	/// Cycles 0..7; sets each new block's rotation (value*90 degrees) and picks texture offset row
	/// 0 for 0-3 and 0.5 for 4-7.
	/// </summary>
	public int floorTexTypeValue;
	public bool deadStart;
	bool dropSoundTR;
	public int makeFloorPossible;
	/// <summary>
	/// Swing phase kept in [0,1); one full sine cycle per unit.
	/// </summary>
	public float controlLoopValue;
	
	public int stageLevel;
	/// <summary>
	/// Distance thresholds 10, 20, ... 1000 filled in Main; index n is the distance at which stage
	/// n+1 begins.
	/// </summary>
	public Array stageLevelValue = new Array();
	
	Array groundTextures = new Array();
	Array groundTTextures = new Array();
	Array bgTextures = new Array();
	Array floorTextures = new Array();
	Array ceilingTextures = new Array();
	public Material matGround;
	public Material matGroundT;
	public Material matBg;
	/// <summary>
	/// Blend weight of the previous stage texture, 1 right after setStage and falling to 0 in
	/// blendStage.
	/// </summary>
	float stageChangeFloat;
	
	public bool pause;
	
	GameObject bg;
	GameObject ground;
	
	public GameObject cat;
	public catManager catMgr;
	public targetAni catTargetAni;
	
	public float currentTime;
	public float mapResetTime;
	public float catDistance;
	public int catGetCoin;
	public int catTheme;
	public bool catFollowCam;
	
	public float currentDistance;
	public float prevDistance;
		
	public int watchLifeAdCount;
	public bool readyLifeAd;
		
	/// <summary>
	/// Builds one hidden block from the floorObj prefab, caches its script, rigidbody and both
	/// materials, and parks it in the pool.
	/// </summary>
	public floorObjData createFloorObj()
	{
		floorObjData floorObj = null;
		
		floorObj = new floorObjData();
		
		floorObj.model=(GameObject) Instantiate(Resources.Load("Prefabs/floorObj"));
		floorObj.model.SetActive(false);
		floorObj.scr=floorObj.model.AddComponent( typeof (floorObjScr)) as floorObjScr;
		floorObj.rb=floorObj.model.GetComponent( typeof (Rigidbody)) as Rigidbody;
		floorObj.mat=(floorObj.model.GetComponent( typeof (Renderer)) as Renderer).material;
		floorObj.ceilingMat=(floorObj.model.transform.FindChild("floor").gameObject.GetComponent( typeof (Renderer)) as Renderer).material;
		floorObj.model.transform.parent=floorObjsPool.transform;
		
		floorObjsPoolArr.push(floorObj);
		
		return floorObj;
	}
	
	public void makeFloorObj(bool camFollow)
	{
		floorObjData floorObj = null;
		
		// An empty pool gets one new block, which createFloorObj pushes, so the pop below always
		// has an entry.
		if(floorObjsPoolArr.length==0) floorObj=createFloorObj();
		floorObj=floorObjsPoolArr[floorObjsPoolArr.length-1] as floorObjData;
		floorObjsPoolArr.pop();
		floorObj.model.transform.parent=floorObjs.transform;
		// Height is two units per level plus 8.5, so the new block hangs above the stack before it
		// is dropped.
		floorObj.model.transform.position=new Vector3(0,currentDistance*2+8.5f,0);
		floorObj.model.transform.eulerAngles=new Vector3(-90,0,floorTexTypeValue*90);
		floorObj.rb.velocity=new Vector3(0,0,0);
		floorObj.rb.angularVelocity=new Vector3(0,0,0);
		if(floorTexTypeValue>3) floorObj.mat.SetTextureOffset("_MainTex",new Vector2(0,0.5f));
		else floorObj.mat.SetTextureOffset("_MainTex",new Vector2(0,0));
		floorObj.mat.SetFloat("_CatTexAlpha",0);
		floorObj.mat.SetTexture("_MainTex",floorTextures[stageLevel] as Texture);
		floorObj.ceilingMat.SetTexture("_MainTex",ceilingTextures[stageLevel] as Texture);
		floorObj.mat.SetFloat("_SecondTexValue",0);
		floorObj.ceilingMat.SetFloat("_SecondTexValue",0);
		// Starts kinematic and frozen so physics leaves it alone until dropFloorObj releases it.
		floorObj.rb.isKinematic=true;
		floorObj.freeze=true;
		floorObj.model.SetActive(true);
		floorObj.scr.coll=0;
		floorObj.scr.catTexAlpha=0;
		floorObj.drop=false;
		// The id is the block's index in the active stack at the moment it is added.
		floorObj.scr.id=floorObjsArr.length;
		floorObjsArr.push(floorObj);
		currentFloorObj=floorObj;
		if(floorObjsArr.length>1) prevFloorObj= floorObjsArr[floorObjsArr.length-2] as floorObjData;
		else prevFloorObj=currentFloorObj;
		// Horizontal offset is sin(phase*2π)*2, in [-2,2]; e.g. phase 0.25 gives +2, and with the
		// previous block at x=1 the new block sits at x=3.
		float poz = Mathf.Sin(controlLoopValue*Mathf.PI*2)*2;
		Vector3 pos = currentFloorObj.model.transform.position;
		pos.x =poz;
		currentFloorObj.model.transform.position = pos;
		pos.x =currentFloorObj.model.transform.position.x+prevFloorObj.model.transform.position.x;
		currentFloorObj.model.transform.position = pos;
		// Distance counts placed blocks and is raised only after the position uses the old value.
		currentDistance=currentDistance+1;
		achievementCheck(currentDistance);
		// Camera pivot moves to the previous block's x at height currentDistance*2.
		if(camFollow) mainCamTargetAniScript.ani(new Vector3(prevFloorObj.model.transform.position.x,currentDistance*2,0),new Vector3(7.5f,20,0),Vector3.one,1);
		floorTexTypeValue++;
		if(floorTexTypeValue==8) floorTexTypeValue=0;
	}
	
	public void removeFloorObj(floorObjData floorObj)
	{
		floorObj.model.SetActive(false);
		floorObj.model.transform.parent=floorObjsPool.transform;
		floorObjsPoolArr.push(floorObj);
	}
	
	/// <summary>
	/// Returns every active block to the pool and clears the stack; currentFloorObj becomes null
	/// until the next makeFloorObj.
	/// </summary>
	public void removeAllFloorObjs()
	{
		for(int n=0;n<floorObjsArr.length;n++)
		{
			removeFloorObj(floorObjsArr[n] as floorObjData);
		}
		floorObjsArr.clear();
		currentFloorObj=null;
	}
	
	/// <summary>
	/// Prewarms the pool, then spawns the cat and effects; relies on floorObjsPool and
	/// floorObjsPoolCount being set by Main.
	/// </summary>
	public void Start()
	{
		for(int n=0;n<floorObjsPoolCount;n++)
		{
			createFloorObj();
		}
		makeMap();
	}
	
	/// <summary>
	/// Only contact with the ground collider counts as death.
	/// </summary>
	public void deadCheck(GameObject collObj)
	{
		if(collObj==groundColliderObj)
		{
			StartCoroutine(dead());
		}
	}
	
	/// <summary>
	/// The deadStart guard makes repeated ground hits start the death sequence only once.
	/// </summary>
	public IEnumerator dead()
	{
		if(!deadStart)
		{
			deadStart=true;
			// The block that fell is not counted toward distance.
			currentDistance=currentDistance-1;
			StartCoroutine(catMgr.dead());
			gameMgr.SendMessage("playSound",2);
			gameMgr.SendMessage("lifeAdIsReady");
			yield return new WaitForSeconds(1.5f);
			// A continue is offered only if an ad is ready, none has been watched yet, and at
			// least 10 blocks stand; otherwise the score scene follows.
			if(readyLifeAd&&watchLifeAdCount==0&&currentDistance>9)
	        {
				gameMgr.uiMgr.SendMessage("uiContinueShow");
	        }else{
	        	gameMgr.scene=sceneTypes.score;
	        }
        }
	}
	
	/// <summary>
	/// Ignored while the current block has already been dropped, during death, or while paused.
	/// </summary>
	public void dropFloorObj()
	{
		if(!currentFloorObj.drop&&!deadStart&&!pause)
		{
			currentFloorObj.rb.isKinematic=false;
			currentFloorObj.freeze=false;
			currentFloorObj.drop=true;
			catMgr.aniCrossFade("push",0.1f);
			// Alternates between sounds 7 and 6 on successive drops.
			if(dropSoundTR)
        	{
        		gameMgr.SendMessage("playSound",7);
        		dropSoundTR=false;
        	}else{
        		gameMgr.SendMessage("playSound",6);
        		dropSoundTR=true;
        	}
        }
	}
	
	/// <summary>
	/// Keeps the stack at ten blocks: once it exceeds ten, the second block is frozen to serve as
	/// the new base and the oldest is recycled.
	/// </summary>
	public void freezeOldFloor()
	{
		int count=10;
		if(floorObjsArr.length>count)
		{
			floorObjData floorObj = floorObjsArr[1] as floorObjData;
			floorObj.rb.isKinematic=true;
			floorObj.freeze=true;
			removeFloorObj(floorObjsArr[0] as floorObjData);
			floorObjsArr.shift();
		}
	}
	
	/// <summary>
	/// Moves each material's current texture into _SecondTex and loads the new stage into _MainTex
	/// with the second weight at 1, so the old look shows first and blendStage fades it out.
	/// </summary>
	public void setStage(int s)
	{
		stageLevel=s;
		stageChangeFloat=1f;
		matGround.SetTexture("_SecondTex",matGround.GetTexture("_MainTex"));
		matGround.SetTexture("_MainTex",groundTextures[s] as Texture);
		matGroundT.SetTexture("_SecondTex",matGroundT.GetTexture("_MainTex"));
		matGroundT.SetTexture("_MainTex",groundTTextures[s] as Texture);
		matBg.SetTexture("_SecondTex",matBg.GetTexture("_MainTex"));
		matBg.SetTexture("_MainTex",bgTextures[s] as Texture);
		floorObjData floorObj=null;
		for(int n=0;n<floorObjsArr.length;n++)
		{
			floorObj=floorObjsArr[n] as floorObjData;
			floorObj.mat.SetTexture("_SecondTex",floorObj.mat.GetTexture("_MainTex"));
			floorObj.mat.SetTexture("_MainTex",floorTextures[s] as Texture);
			floorObj.ceilingMat.SetTexture("_SecondTex",floorObj.ceilingMat.GetTexture("_MainTex"));
			floorObj.ceilingMat.SetTexture("_MainTex",ceilingTextures[s] as Texture);
		}
		matGround.SetFloat("_SecondTexValue",1);
		matGroundT.SetFloat("_SecondTexValue",1);
		matBg.SetFloat("_SecondTexValue",1);
	}
	
	/// <summary>
	/// Lowers the blend by deltaTime per frame, so a stage change fades in about one second; e.g.
	/// at 60 fps each frame subtracts about 0.017.
	/// </summary>
	public void blendStage()
	{
		if(stageChangeFloat>0)
		{
			stageChangeFloat-=1*Time.deltaTime;
			// Clamped so the last frame writes exactly 0 and later frames skip the work.
			if(stageChangeFloat<0) stageChangeFloat=0;
			matGround.SetFloat("_SecondTexValue",stageChangeFloat);
			matGroundT.SetFloat("_SecondTexValue",stageChangeFloat);
			matBg.SetFloat("_SecondTexValue",stageChangeFloat);
			floorObjData floorObj=null;
			for(int n=0;n<floorObjsArr.length;n++)
			{
				floorObj=floorObjsArr[n] as floorObjData;
				floorObj.mat.SetFloat("_SecondTexValue",stageChangeFloat);
				floorObj.ceilingMat.SetFloat("_SecondTexValue",stageChangeFloat);
			}
		}
	}
	
	/// <summary>
	/// Pausing makes every block kinematic; resuming restores physics only for blocks not marked
	/// freeze, so settled blocks stay fixed.
	/// </summary>
	public void setPause(bool b)
	{
		pause=b;
		floorObjData floorObj=null;
		int n;
		if(pause)
		{
			for(n=0;n<floorObjsArr.length;n++)
			{
				floorObj=floorObjsArr[n] as floorObjData;
				floorObj.rb.isKinematic=true;
			}
		}else{
			for(n=0;n<floorObjsArr.length;n++)
			{
				floorObj=floorObjsArr[n] as floorObjData;
				if(!floorObj.freeze) floorObj.rb.isKinematic=false;
			}
		}
	}
	
	/// <summary>
	/// Tweens the cat, and for some scenes the camera, to a fixed pose per scene; heights in
	/// selectCat and play step two units per catDistance level above 1.
	/// </summary>
	public IEnumerator catSceneMove()
	{
		catFollowCam=false;
		switch(gameMgr.scene)
		{
			case sceneTypes.opening:
			catTargetAni.ani(new Vector3(-6.12f,40.62f,-34.82f),new Vector3(45.16f,149.32f,319),Vector3.one,1);
			break;
			case sceneTypes.intro:
			catTargetAni.ani(new Vector3(-17.1f,6.9f,-31.28f),new Vector3(12.6f,229,7),Vector3.one,1);
			break;
			case sceneTypes.selectCat:
			mainCamTargetAniScript.ani(new Vector3(0,8+(catDistance-1)*2,-19.19f),new Vector3(14.7f,359.434f,0),Vector3.one,1);
			catTargetAni.ani(new Vector3(0.15f,12.6f+(catDistance-1)*2,-32.8f),new Vector3(10.2f,145.3f,355.52f),Vector3.one,1);
			break;
			case sceneTypes.play:
			catTargetAni.ani(new Vector3(-6f,1.7f+(catDistance-1)*2,-13.5f),new Vector3(350,170,10),Vector3.one,1);
			// In play, the cat is tweened for one second before Update starts pinning it to the
			// camera pivot.
			yield return new WaitForSeconds (1);
			catFollowCam=true;
			break;
			case sceneTypes.score:
			// On the score scene the swinging block is hidden.
			currentFloorObj.model.active=false;
			mainCamTargetAniScript.ani(new Vector3(mainCamPivot.transform.position.x,currentDistance*2+3.8f,-10),new Vector3(-10,0,0),Vector3.one,1);
			catTargetAni.ani(new Vector3(mainCamPivot.transform.position.x,currentDistance*2-1,-21.5f),new Vector3(20,180,0),Vector3.one,1);
			break;
			case sceneTypes.setting:
			catTargetAni.ani(new Vector3(-14.9f,2.3f,-90.4f),new Vector3(339.7f,343.4f,7.5f),Vector3.one,1);
			break;
		}
	}
	
	/// <summary>
	/// Spawns the cat with its manager and tween components at the opening pose, plus the smoke and
	/// item effects that Update repositions and reuses.
	/// </summary>
	public void makeMap()
	{
		cat= (GameObject)Instantiate(Resources.Load("Prefabs/cat"));
		cat.name="cat";
		catMgr=cat.AddComponent( typeof (catManager)) as catManager;
		catTargetAni=cat.AddComponent( typeof (targetAni)) as targetAni;
		cat.transform.parent=transform;
		cat.transform.position = new Vector3(-6.12f,40.62f,-34.82f);
		cat.transform.eulerAngles = new Vector3(45.16f,149.32f,319);
		
		smokeEffect= (GameObject)Instantiate(Resources.Load("Prefabs/catSmoke"));
		itemEffect= (GameObject)Instantiate(Resources.Load("Prefabs/itemEffect"));
	}
	
	public void lifeAdIsReady(bool b)
	{
		readyLifeAd=b;
	}
	
	/// <summary>
	/// An argument of 0 ends the run; any other value counts the ad and rebuilds the stack at the
	/// distance reached before death.
	/// </summary>
	public void lifeAdWatched(int i)
	{
		gameMgr.uiMgr.SendMessage("uiContinueHide");
		if(i==0)
		{
			gameMgr.scene=sceneTypes.score;
		}else{
			watchLifeAdCount++;
			resetMap((int)currentDistance);
		}
	}
	
	/// <summary>
	/// Exact float comparison works here because distance only changes by whole steps of 1.
	/// </summary>
	public void achievementCheck(float distance)
	{
		if(distance==10)
		{
			gameMgr.SendMessage("unlockAchievement","ACHIEVEMENT_ID_1");
		}else if(distance==50)
		{
			gameMgr.SendMessage("unlockAchievement","ACHIEVEMENT_ID_2");
		}else if(distance==100)
		{
			gameMgr.SendMessage("unlockAchievement","ACHIEVEMENT_ID_3");
		}
	}
	
	/// <summary>
	/// Rebuilds a settled stack of floorCount blocks at x=0; starting from -1, the blocks land at
	/// heights 0, 2, 4, ... and distance ends at floorCount-1.
	/// </summary>
	public void resetMap(int floorCount)
	{
		removeAllFloorObjs();
		deadStart=false;
		catFollowCam=false;
		currentDistance=-1;
		for(int n=0;n<floorCount;n++)
		{
        	makeFloorObj(false);
        	// drop and coll mark the rebuilt blocks as already landed.
        	currentFloorObj.drop=true;
        	currentFloorObj.scr.coll=1;
        	Vector3 pos = currentFloorObj.model.transform.position;
        	pos.x=0;
        	currentFloorObj.model.transform.position=pos;
        	pos.y=currentDistance*2;
        	currentFloorObj.model.transform.position=pos;
        	freezeOldFloor();
        }
        // Only in play is a new swinging block added, which raises distance to floorCount.
        if(gameMgr.scene==sceneTypes.play)
        {
        	makeFloorObj(true);
        	makeFloorPossible=1;
        }
		catFollowCam=true;
	}
	
	// Update is called once per frame
	public void Update ()
	{
		if(gameMgr.scene==sceneTypes.play&&!pause)
		{
			// Swing speed grows with height: 0.5 cycles per second at distance 0, 1.0 at distance
			// 50.
			controlLoopValue+=Time.deltaTime*(0.5f+currentDistance*0.01f);
			// Keeps only the fractional part so the phase stays in [0,1).
			controlLoopValue-=Mathf.Floor(controlLoopValue);
			makeFloorPossible=0;
			
			if(catFollowCam)
			{
				cat.transform.position = mainCamPivot.transform.position+new Vector3(-6f,-0.3f,-13.5f);
				cat.transform.eulerAngles = new Vector3(350,170,10);
			}
			
			if(floorObjsArr.length>1)
			{
				// A positive coll on the current block means the dropped block has landed, which
				// triggers scoring and the next block.
				if(currentFloorObj.scr.coll>0)
				{
					float dist=Vector2.Distance(new Vector2(currentFloorObj.model.transform.position.x,0),new Vector2(prevFloorObj.model.transform.position.x,0));
					// Horizontal distance under 0.2 from the block below earns catGetCoin coins
					// with the good animation; a wider miss plays the smoke effect.
					if(dist<0.2f)
					{
						ud.coin=ud.coin+catGetCoin;
						gameMgr.SendMessage("playSound",1);
						catMgr.aniCrossFade("good",0.1f);
						itemEffect.transform.position = currentFloorObj.model.transform.position;
						itemEffect.transform.SendMessage("active",true);
					}else{
						gameMgr.SendMessage("playSound",5);
						smokeEffect.transform.position = currentFloorObj.model.transform.position;
						smokeEffect.transform.SendMessage("active",true);
					}
					makeFloorObj(true);
					freezeOldFloor();
				}else if(!currentFloorObj.drop){
					// Same swing formula as makeFloorObj, applied every frame until the block is
					// dropped.
					float poz = Mathf.Sin(controlLoopValue*Mathf.PI*2)*2;
					Vector3 pos = currentFloorObj.model.transform.position;
					pos.x =poz;
					currentFloorObj.model.transform.position = pos;
					pos.x =currentFloorObj.model.transform.position.x+prevFloorObj.model.transform.position.x;
					currentFloorObj.model.transform.position = pos;
					// Space key release drops the block, going through the same guards as any
					// other drop.
					if(Input.GetKeyUp(KeyCode.Space)) dropFloorObj();
				}
			}
		}
		
		// Advances the stage while distance meets the next threshold; e.g. at stage 0 with
		// distance 10, val moves from 10 to 20 and setStage(1) runs.
		if(stageLevel<stageLevelValue.length&&!deadStart)
		{
			int lvl=stageLevel;
			float val=System.Convert.ToSingle(stageLevelValue[lvl]);
			if(lvl<stageLevelValue.length-1) while(currentDistance>=val) val=System.Convert.ToSingle(stageLevelValue[++lvl]);
			if(stageLevel<lvl) setStage(lvl);
		}
		
		blendStage();
	}
	
	/// <summary>
	/// Finds the scene objects by name, creates the floor containers, and fills the threshold and
	/// texture tables; later methods rely on all of these.
	/// </summary>
	public void Main()
	{
		gameMgr=GameObject.Find("gameManager").GetComponent("gameManager") as gameManager;
		playMgr=GameObject.Find("playManager").GetComponent("playManager") as playManager;
		ud=gameMgr.gameObject.GetComponent("userData") as userData;
		tLoader=gameMgr.gameObject.GetComponent("textLoader") as textLoader;
		mainCamPivot=GameObject.Find("mainCamPivot");
		mainCamTargetAniScript=mainCamPivot.GetComponent( typeof (targetAni)) as targetAni;
		mainCam=GameObject.Find("mainCam").GetComponent<Camera>();
		groundColliderObj=GameObject.Find("groundCollider");
		floorObjsPoolCount=5;
		floorObjs=new GameObject();
		floorObjs.name="floorObjs";
		floorObjsPool=new GameObject();
		floorObjsPool.name="floorObjsPool";
		for(int n=0;n<100;n++)
		{
			stageLevelValue.push((n+1)*10);
		}
		// The texture tables hold 100 entries, but only three sets are loaded; entry n reuses set
		// n%3.
		for(int n=0;n<100;n++)
		{
			if(n<3)
			{
				groundTextures.push(Resources.Load("Textures/Levels/ground"+n, typeof (Texture)) as Texture);
				groundTTextures.push(Resources.Load("Textures/Levels/groundT"+n, typeof (Texture)) as Texture);
				bgTextures.push(Resources.Load("Textures/Levels/bg"+n, typeof (Texture)) as Texture);
				floorTextures.push(Resources.Load("Textures/Levels/floor"+n, typeof (Texture)) as Texture);
				ceilingTextures.push(Resources.Load("Textures/Levels/ceiling"+n, typeof (Texture)) as Texture);
			}else{
				int t=n%3;
				groundTextures.push(groundTextures[t]);
				groundTTextures.push(groundTTextures[t]);
				bgTextures.push(bgTextures[t]);
				floorTextures.push(floorTextures[t]);
				ceilingTextures.push(ceilingTextures[t]);
			}
		}
		matGround=(GameObject.Find("ground").GetComponent( typeof (Renderer)) as Renderer).material;
		matGroundT=(GameObject.Find("ground").transform.FindChild("Box003").gameObject.GetComponent( typeof (Renderer)) as Renderer).material;
		matBg=(GameObject.Find("ground").transform.FindChild("bg").gameObject.GetComponent( typeof (Renderer)) as Renderer).material;
		// Shows the stage 0 background before any setStage call.
		matBg.SetTexture("_MainTex",bgTextures[0] as Texture);
		catDistance=1;
		currentDistance=0;
	}
}
