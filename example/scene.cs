// Unity's part of the game: the scene, its prefabs and the values set in the inspector, built in code.
// The game's scripts do the rest; art is blank.
using System;
using UnityEngine;

public static class scene
{
	/// <summary>
	/// Each call makes a distinct material, so objects share one only when the same instance is
	/// passed to drawn, as catMat and catFaceMat are.
	/// </summary>
	static Material material(string name) => new Material(Shader.Find("Standard")) { name = name };

	static GameObject make(string name, Transform parent, params Type[] components)
	{
		var go = new GameObject(name);
		go.transform.parent = parent;
		foreach (var t in components) go.AddComponent(t);
		return go;
	}

	/// <summary>
	/// The Renderer is added after the listed components and set through sharedMaterial, and a null
	/// m gives the object a new material named after itself. A later read of Renderer.material
	/// replaces it with a copy, so a shared material stays unchanged for the other objects.
	/// </summary>
	static GameObject drawn(string name, Transform parent, Material m = null, params Type[] components)
	{
		var go = make(name, parent, components);
		go.AddComponent<Renderer>().sharedMaterial = m ?? material(name);
		return go;
	}

	/// <summary>
	/// Points the sprite's text at the TextMesh on the same object, so uiSprite.setText changes
	/// what gets printed.
	/// </summary>
	static uiSprite sprite(string name, Transform parent)
	{
		var go = make(name, parent, typeof(TextMesh), typeof(uiSprite));
		var s = go.GetComponent<uiSprite>();
		s.uiText.tm = go.GetComponent<TextMesh>();
		return s;
	}

	static Transform panel(string name, Transform parent, bool yAni, params Type[] scripts)
	{
		var go = make(name, parent, typeof(uiScene), typeof(targetAni));
		go.GetComponent<uiScene>().yAni = yAni;
		foreach (var t in scripts) go.AddComponent(t);
		return go.transform;
	}

	static GameObject emitter(string name, Transform parent, GameObject particle)
	{
		var go = make(name, parent, typeof(litePartcleEmitter));
		var e = go.GetComponent<litePartcleEmitter>();
		e.orgObj = particle;
		e.createType = createTypes.once;
		e.createParticleCount = 8;
		return go;
	}

	/// <summary>
	/// Resources.Load checks its cache before the disk, so loading this path returns the built
	/// object. Host.Reset empties that cache, and Program.start runs build again after each Reset.
	/// </summary>
	static GameObject prefab(string path, GameObject go)
	{
		Host.RegisterPrefab(path, go);
		return go;
	}

	/// <summary>Builds the scene and registers the prefabs; Host.Load then starts it.</summary>
	public static void build()
	{
		// The particle mesh is a unit quad: four corners from -0.5 to 0.5 in x and y, at z 0.
		var particle = prefab("Prefabs/particle", drawn("particle", null, null, typeof(MeshFilter)));
		particle.GetComponent<MeshFilter>().sharedMesh = new Mesh { vertices = new[] { new Vector3(-0.5f, -0.5f, 0), new Vector3(0.5f, -0.5f, 0), new Vector3(0.5f, 0.5f, 0), new Vector3(-0.5f, 0.5f, 0) } };
		var floor = prefab("Prefabs/floorObj", drawn("floorObj", null, null, typeof(Rigidbody), typeof(BoxCollider)));
		floor.GetComponent<BoxCollider>().size = new Vector3(3, 2, 3);
		drawn("floor", floor.transform);
		Material catMat = material("cat"), catFaceMat = material("catFace");
		var cat = prefab("Prefabs/cat", make("cat", null, typeof(Animation)));
		drawn("Box001", cat.transform, catMat);
		var bone = cat.transform;
		// Each name becomes a child of the one before, so the chain runs cat, Dummy001, Bip001,
		// Pelvis, Spine, Neck, Head, and Plane001 hangs from Bip001 Head.
		foreach (var name in new[] { "Dummy001", "Bip001", "Bip001 Pelvis", "Bip001 Spine", "Bip001 Neck", "Bip001 Head" }) bone = make(name, bone).transform;
		drawn("Plane001", bone, catFaceMat);
		foreach (var name in new[] { "catSmoke", "itemEffect", "itemEffectUI" }) prefab("Prefabs/" + name, emitter(name, null, particle));

		var gm = make("gameManager", null, typeof(gameManager), typeof(userData), typeof(fileIO), typeof(textLoader), typeof(checkServer),
			typeof(soundManager), typeof(adNetwork), typeof(signInService));
		var sound = gm.GetComponent<soundManager>();
		sound.sounds = new AudioClip[8];
		// soundManager.Awake copies bgm into its music source, so these clips must be set here,
		// before Host.Load runs Awake. With no matching file under Resources, each path yields a
		// blank AudioClip named by that path. playSound takes indices 0 to 7.
		for (int i = 0; i < sound.sounds.Length; i++) sound.sounds[i] = (AudioClip)Resources.Load("Sounds/sound" + i, typeof(AudioClip));
		sound.bgm = (AudioClip)Resources.Load("Sounds/bgm", typeof(AudioClip));
		make("playManager", null, typeof(playManager)).GetComponent<playManager>().catGetCoin = 100;
		make("uiManager", null, typeof(uiManager));

		var pivot = make("mainCamPivot", null, typeof(targetAni)).transform;
		// targetFov.Awake looks this object up by the name mainCam, so the name must stay.
		var cam = make("mainCam", pivot, typeof(Camera), typeof(targetFov)).transform;
		cam.localPosition = new Vector3(0, 2, -20);
		var camTransforms = make("mainCamTransformObj", null).transform;
		// Each pair names a child and its height: ("intro", 8) gives introCamTransform at local y
		// 8.
		foreach (var (name, y) in new[] { ("opening", 40f), ("intro", 8f), ("rankingBoard", 12f), ("selectCat", 8f), ("score", 6f), ("setting", 4f) })
			make(name + "CamTransform", camTransforms).transform.localPosition = new Vector3(0, y, 0);
		var ground = drawn("ground", null).transform;
		drawn("Box003", ground);
		drawn("bg", ground, null, typeof(uvAni)).GetComponent<uvAni>().uvDirection = new Vector2(0.02f, 0);
		var groundCollider = make("groundCollider", null, typeof(BoxCollider));
		// The collider is 1 high and centred at y -1.5, so its top face lies at y -1.
		groundCollider.transform.position = new Vector3(0, -1.5f, 0);
		groundCollider.GetComponent<BoxCollider>().size = new Vector3(200, 1, 200);

		// Every panel is a child of the camera, so each one moves with it.
		var intro = panel("uiSceneIntro", cam, false);
		sprite("subBox0", intro);
		make("icon6", intro);
		var play = panel("uiScenePlay", cam, false, typeof(uiScenePlay));
		drawn("rttPlane", play);
		make("textPause", play);
		var pause = make("btnPause", play).transform;
		make("icon13", pause);
		make("icon1", pause);
		make("btnHome", play);
		var score = panel("uiSceneScore", cam, false, typeof(uiSceneScore));
		make("btnAd", score);
		sprite("subBox0", score);
		emitter("coinEffectUI", score, particle);
		make("newRecordPlane", score);
		var select = panel("uiSceneSelectCat", cam, false, typeof(uiSceneSelectCat));
		var selectCat = select.GetComponent<uiSceneSelectCat>();
		selectCat.catMat = catMat;
		selectCat.catFaceMat = catFaceMat;
		make("lockIcon", select);
		make("playBtn", select);
		sprite("purchaseBtn", select);
		make("btnCode", select);
		var codeWindow = make("codeInputWindow", make("codeInputWindowBgPlane", select).transform, typeof(codeInputWindow));
		sprite("lcd", codeWindow.transform);
		var list = make("catScrollList", select, typeof(catScrollList)).transform;
		// There are twenty thumbnails, one per userData.item entry, because applyAllTex looks up
		// cat0 to cat19 by name. Their 1.5 spacing matches itemSpace: setSelectItem(3) moves the
		// list to x -4.5, which puts cat3 at 0.
		for (int i = 0; i < 20; i++) drawn("cat" + i, list).transform.localPosition = new Vector3(i * 1.5f, 0, 0);
		sprite("itemText", select);
		var setting = panel("uiSceneSetting", cam, false, typeof(uiSceneSetting));
		// Each check box gets the child check, which uiCheckBox.setCheck shows or hides.
		foreach (var name in new[] { "soundCheck", "bgmCheck" }) make("check", make(name, setting, typeof(uiCheckBox)).transform);
		sprite("langText", setting);
		sprite("subBox0", setting);
		make("btnRestorePurchases", setting);
		// uiSceneCoin.Main finds its text by the child name coinText, as uiScoreNumber.Main finds
		// number.
		make("coinText", panel("uiSceneCoin", cam, true, typeof(uiSceneCoin)), typeof(TextMesh));
		panel("uiSceneOpening", cam, false);
		panel("uiNewVersion", cam, true);
		panel("uiContinue", cam, true);
		var tutorial = make("uiSceneTutorial", cam, typeof(uiSceneTutorial), typeof(targetFov)).transform;
		sprite("subBox0", tutorial);
		make("adTab", make("purchaseMagnetWindow", tutorial).transform);
		make("uiScenePlayFullScreenControlPlane", cam, typeof(uiScenePlayFullScreenControlPlane));
		make("number", make("uiScoreNumber", cam, typeof(uiScoreNumber)).transform, typeof(TextMesh));
		drawn("selfAd", cam);
		gm.GetComponent<gameManager>().debugTm = make("debugText", cam, typeof(TextMesh)).GetComponent<TextMesh>();
		// This is set here, before Host.Load runs any script's Awake.
		gm.GetComponent<gameManager>().scene = sceneTypes.opening;
		drawn("openingFade", cam, null, typeof(fadeScr));
	}
}
