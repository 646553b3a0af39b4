/*
 * Runs the cat selection screen: it shows a cat's stats, tints its materials by ownership and
 * unlocks cats with coins or a code. selectItem reads row i of tLoader.itemArr. For an owned cat
 * it commits the choice to ud and playMgr; otherwise it shows the lock and the price. purchaseItem
 * grants the cat, saves, refreshes the screen through selectItem and checks the owned-count
 * achievements. sendCode passes a matching code to purchaseItem. Start spawns the effect that
 * purchaseItem later finds by name.
 */
using UnityEngine;

[System.Serializable]
public class uiSceneSelectCat : MonoBehaviour
{
	public gameManager gameMgr;
	private textLoader tLoader;
	public playManager playMgr;
	public userData ud;
	public int selectCat;
	public Material catMat;
	public Material catFaceMat;
	public GameObject catScrollList;
	public uiSprite itemText;
	public GameObject lockIcon;
	public GameObject playBtn;
	public GameObject purchaseBtn;
	public GameObject btnCode;
	public GameObject codeInputWindowBgPlane;
	public GameObject codeInputWindow;
	public int catPrice;
	public float catDistance = 0;
	public int catGetCoin = 0;
	public int catTheme = 0;
	public string catGetCode;
	public string catReciveCode;
	public GameObject itemEffect;
	
	public virtual void Awake()
	{
		gameMgr = (gameManager)GameObject.Find("gameManager").GetComponent("gameManager");
		tLoader = (textLoader)gameMgr.gameObject.GetComponent("textLoader");
		playMgr = (playManager)GameObject.Find("playManager").GetComponent("playManager");
		ud = (userData)gameMgr.gameObject.GetComponent("userData");
	}
	
	public virtual void selectItem( int i)
	{
		selectCat = i;
		string str = tLoader.getText(csvTypes.item, i);
		// itemArr row i holds, by column: price, distance, coin rate (100 means 1x), theme and
		// unlock code.
		catPrice = UnityScript.Lang.UnityBuiltins.parseInt(tLoader.itemArr[i,0]);
		catDistance = UnityScript.Lang.UnityBuiltins.parseInt(tLoader.itemArr[i,1]);
		catGetCoin = UnityScript.Lang.UnityBuiltins.parseInt(tLoader.itemArr[i,2]);
		catTheme = UnityScript.Lang.UnityBuiltins.parseInt(tLoader.itemArr[i,3]);
		catGetCode = (string)tLoader.itemArr[i,4];
		// Clears a code entered for the previously selected cat so that purchaseItem cannot reuse
		// it for this one.
		catReciveCode = string.Empty;
		// The distance line is added only for values above 1, placed between text rows 18 and 19.
		if (catDistance > 1)
		{
			str = str + "\n" + tLoader.getText(csvTypes.text, 18) + catDistance + tLoader.getText(csvTypes.text, 19);
		}
		// A non-default coin rate is shown as a multiplier between text rows 20 and 21; for
		// example, 150 is shown as 1.5.
		if (catGetCoin != 100)
		{
			str = str + "\n" + tLoader.getText(csvTypes.text, 20) + (catGetCoin*0.01f) + tLoader.getText(csvTypes.text, 21);
		}
		// For an index past itemLineCount, only selectCat and the description text change.
		if (i < tLoader.itemLineCount)
		{
			catMat.mainTexture = (Texture)Resources.Load("Textures/catTexture" + i, typeof(Texture));
			catFaceMat.mainTexture = (Texture)Resources.Load("Textures/catFace" + i, typeof(Texture));
			Color temp = new Color();
			// An owned cat is committed as soon as it is browsed to: ud.selectCat and the play
			// manager's distance and coin rate are all set.
			if (ud.item[i])
			{
				temp = new Color(1, 1, 1);
				lockIcon.SetActive(false);
				playBtn.SetActive(true);
				purchaseBtn.SetActive(false);
				ud.selectCat = selectCat;
				playMgr.catDistance = catDistance;
				playMgr.catGetCoin = catGetCoin;
				StartCoroutine(playMgr.catSceneMove());
				btnCode.active = false;
			}
			else
			{
				temp = new Color(0, 0, 0);
				// A table price of 0 falls back to 1500*i + 1000*i*i; for example, i = 2 gives
				// 3000 + 4000 = 7000.
				if (catPrice == 0)
				{
					catPrice = 1500*i + 1000*i*i;
				}
				lockIcon.SetActive(true);
				playBtn.SetActive(false);
				purchaseBtn.SetActive(true);
				purchaseBtn.SendMessage("setText", "<color='#5e4040'>         " + catPrice + "</color>");
				// A locked cat passes only its distance; playMgr.catGetCoin and ud.selectCat keep
				// the values of the last owned cat.
				playMgr.catDistance = catDistance;
				StartCoroutine(playMgr.catSceneMove());
				// A code of "0" hides the code button. Any other code shows it only when
				// gameMgr.enableCoupon is set, and otherwise leaves it as it was.
				if (catGetCode != "0")
				{
					if ( gameMgr.enableCoupon )
					{
						btnCode.active = true;
					}
				}
				else
				{
					btnCode.active = false;
				}
			}
			
			catMat.SetColor ("_Color", temp);
			catFaceMat.SetColor ("_Color", temp);
		}
		itemText.uiText.tm.text = str;
	}
	
	public virtual void purchaseItem()
	{
		bool receiving = false;
		// catReciveCode is set only by sendCode after a match, so a matching code grants the cat
		// without spending coins.
		if (catGetCode == catReciveCode)
		{
			receiving = true;
		}
		else
		{
			if (ud.coin >= catPrice)
			{
				ud.coin = ud.coin - (int)(catPrice);
				if (ud.coin < 0)
				{
					ud.coin = 0;
				}
				receiving = true;
			}
		}
		if (receiving == true)
		{
			ud.item[selectCat] = true;
			gameMgr.gameObject.SendMessage("savePlayerPrefs");
			
			// Finds the effect by its clone name, which comes from the prefab that Start
			// instantiated.
			GameObject obj = GameObject.Find("itemEffectUI(Clone)");
			obj.SendMessage("active", true);
			obj.transform.position = lockIcon.transform.position;
			
			catScrollList.SendMessage("applyAllTex");
			// Running selectItem again now that the cat is owned switches the buttons to play and
			// commits the selection.
			selectItem(selectCat);
			int j = 0;
			int i = 0;
			for (;i < ud.item.Length; i++)
			{
				if (ud.item[i])
				{
					j++;
				}
			}
			// Counts owned cats. A count from 10 to 19 sends the 10-cat achievement and 20 or more
			// sends the 20-cat one; the message is sent again on every later purchase.
			if ( j >= 10 && j < 20 )
			{
				gameMgr.SendMessage("unlockAchievement", "ACHIEVEMENT_ID_CATS_10");
			}
			else if ( j >= 20 )
			{
				gameMgr.SendMessage("unlockAchievement", "ACHIEVEMENT_ID_CATS_20");
			}
		}
	}
	
	public virtual void alignSelectCat()
	{
		// Restores the saved selection in the detail view and in the scroll list.
		selectItem(ud.selectCat);
		catScrollList.SendMessage("setSelectItem", ud.selectCat);
		catScrollList.SendMessage("applyAllTex");
	}
	
	public virtual void showCodeInputWindow()
	{
		codeInputWindowBgPlane.active = true;
	}
	
	public virtual void sendCode( string reciveCode)
	{
		// Empty input is ignored. A mismatch tells the code window to show its error state, and a
		// match resets it, closes it and buys the cat.
		if (reciveCode != string.Empty)
		{
			if (catGetCode == reciveCode)
			{
				Debug.Log("코드일치 : " + reciveCode);
				codeInputWindow.SendMessage("resetLcd");
				codeInputWindowBgPlane.active = false;
				catReciveCode = reciveCode;
				purchaseItem ();
			}
			else
			{
				codeInputWindow.SendMessage("errorLcd");
			}
		}
	}
	
	public virtual void Start()
	{
		codeInputWindowBgPlane.active = false;
		// The instance is later found by name in purchaseItem, so exactly this clone name must
		// exist.
		itemEffect = (GameObject)Instantiate(Resources.Load("Prefabs/itemEffectUI"));
		itemEffect.transform.position = lockIcon.transform.position;
	}
	
	public virtual void Update()
	{
	}
	
	public void Main()
	{
		// Start reads lockIcon and codeInputWindowBgPlane, so these lookups must have run before
		// it.
		lockIcon = (transform.FindChild("lockIcon")).gameObject;
        playBtn = (transform.FindChild("playBtn")).gameObject;
        purchaseBtn = (transform.FindChild("purchaseBtn")).gameObject;
        btnCode = (transform.FindChild("btnCode")).gameObject;
        codeInputWindowBgPlane = (transform.FindChild("codeInputWindowBgPlane")).gameObject;
        codeInputWindow = (codeInputWindowBgPlane.transform.FindChild("codeInputWindow")).gameObject;
        catScrollList = (transform.FindChild("catScrollList")).gameObject;
        itemText = (uiSprite)(transform.FindChild("itemText")).GetComponent(typeof(uiSprite));
	}

}
