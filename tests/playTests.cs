/*
 * Plays launches, runs, deaths and score screens through the game helper and checks the scene,
 * saved values and the printed sound, animation and leaderboard lines. drop sets the swing phase
 * before the drop: phase 0 lands exactly on the floor below, while 0.25 lands two units off, so
 * the floor tips off. Each landed floor sits 2 units above the one below, and currentDistance
 * counts landed floors plus one. Tests that relaunch with game.start(game.save) read back what the
 * run saved.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class playTests
{
	[Fact]
	public void launchShowsTheOpeningThenIntroAfterThreeSecondsOnAFirstPlay()
	{
		// Waiting 2.9 instead of the default 4 catches the opening scene before it moves on.
		var shown = game.start(firstWait: "wait 2.9");
		Assert.Equal(sceneTypes.opening, game.gm.scene);
		Assert.Contains("sign-in: signed in", shown);
		Assert.True(game.gm.firstPlay);
		// Another 0.2 seconds passes the three-second mark, so intro is the last line printed.
		Assert.Equal("intro", game.run("wait 0.2").Trim().Split('\n')[^1]);
		Assert.False(game.find("openingFade"));
	}

	[Fact]
	public void aSaveAndALoadGiveTheSameProgressBack()
	{
		game.start();
		game.ud.coin = 1234;
		game.ud.score = 56;
		game.ud.selectCat = 3;
		game.ud.item[3] = true;
		game.ud.lang = 1;
		game.ud.sound = 0;
		game.ud.hasRemoveAds = 100;
		// savePlayerPrefs writes PlayerPrefs.txt in the save folder, and the relaunch below reads
		// it back.
		game.run("send gameManager savePlayerPrefs");
		var shown = game.start(game.save);
		Assert.False(game.gm.firstPlay);
		// bgm was never changed, so it comes back at 100.
		Assert.Equal((1234, 56, 3, 1, 0, 100, 100), (game.ud.coin, game.ud.score, game.ud.selectCat, game.ud.lang, game.ud.sound, game.ud.bgm, game.ud.hasRemoveAds));
		Assert.True(game.ud.item[3]);
		Assert.False(game.ud.item[2]);
		Assert.Equal(1, game.get<textLoader>("gameManager").lang);
		Assert.Contains("[sound] volume 0", shown);
		Assert.False(game.find("uiSceneIntro/icon6"));

		// A save from before the last cat slot and the remove-ads flag: the rest still comes back.
		var prefs = Path.Combine(game.save, "PlayerPrefs.txt");
		// Dropping the item19 and hasRemoveAds lines makes those keys absent: hasRemoveAds falls
		// back to -1 and item 19 to false.
		File.WriteAllLines(prefs, File.ReadAllLines(prefs).Where(l => !l.StartsWith("item19") && !l.StartsWith("hasRemoveAds")));
		game.start(game.save);
		Assert.Equal((1234, 1, 0, -1), (game.ud.coin, game.ud.lang, game.ud.sound, game.ud.hasRemoveAds));
		Assert.True(game.ud.item[3]);
		Assert.False(game.ud.item[19]);
	}

	[Fact]
	public void aRunPaysForPreciseLandingsShowsSmokeForOthersAndStacksTheTower()
	{
		game.start();
		Assert.False(game.find("uiScoreNumber/number"));
		// With no floors, play only enters the play scene.
		game.play();
		Assert.True(game.find("uiScoreNumber/number"));
		Assert.Equal(-5.9f, game.find("uiSceneCoin/coinText").transform.localPosition.y, 4);
		// A precise drop pays 100 coins, plays sound1 and the good animation, and lands the floor
		// at y 2.
		var shown = game.drop(0);
		Assert.Equal(100, game.ud.coin);
		Assert.Contains("[sound] plays Sounds/sound1", shown);
		Assert.Contains("[cat] animation good", shown);
		Assert.Equal(2, game.pm.prevFloorObj.model.transform.position.y, 3);
		// Phase 0.05 is slightly off, so there are no coins and sound5 plays; tapping the
		// full-screen plane drops the floor like Space.
		shown = game.run("set playManager controlLoopValue 0.05", "tap uiScenePlayFullScreenControlPlane", "wait 2");
		Assert.Equal(100, game.ud.coin);
		Assert.Contains("[sound] plays Sounds/sound5", shown);
		Assert.Equal(4, game.pm.prevFloorObj.model.transform.position.y, 3);
		Assert.Equal(3, game.pm.currentDistance);
		// After two landed floors, currentDistance is 3, the last number printed.
		Assert.Equal("[number] 3", shown.Trim().Split('\n')[^1]);
		game.run("wait 1");
		// One more second lets the camera pivot rise to 6.
		Assert.Equal(6, game.find("mainCamPivot").transform.localPosition.y, 3);
	}

	[Fact]
	public void aTallTowerKeepsTenFloorsChangesStageAndUnlocksTheAchievement()
	{
		game.start();
		game.run("send gameManager setScene play", "wait 2");
		// The first floor model is kept so the test can check that the tower drops it once it
		// passes ten floors.
		var bottom = game.pm.prevFloorObj.model;
		for (int i = 0; i < 11; i++) game.drop(0);
		Assert.Equal(12, game.pm.currentDistance);
		Assert.False(bottom.activeSelf && bottom.transform.position.y == 0);
		// After 11 drops the stage switches to the level 1 ground and floor textures.
		Assert.Equal("Textures/Levels/ground1", game.pm.matGround.mainTexture.name);
		Assert.Equal("Textures/Levels/floor1", game.pm.currentFloorObj.mat.mainTexture.name);
		Assert.Contains("ACHIEVEMENT_ID_1", game.signIn.achievements);
	}

	[Fact]
	public void aFloorThatTipsOffEndsTheRunWithTheDeadFaceThenTheScore()
	{
		game.start();
		game.play(2);
		// Dropping at 0.25 tips the floor off; 1.5 seconds starts the death, but the scene stays
		// play until 1.5 seconds more have passed.
		var shown = game.drop(0.25f, 1.5f);
		Assert.True(game.pm.deadStart);
		Assert.Contains("[cat] animation die", shown);
		Assert.Contains("[sound] plays Sounds/sound2", shown);
		Assert.Equal(new Vector2(0.5f, 0), game.pm.catMgr.catFaceMat.GetTextureOffset("_MainTex"));
		Assert.Equal(sceneTypes.play, game.gm.scene);
		game.run("wait 1.5");
		Assert.Equal(sceneTypes.score, game.gm.scene);
		// The tipping floor touched the one below, which counts it.
		Assert.Equal(3, game.ud.score);
		// A two-floor tower gets no continue offer.
		Assert.False(game.find("uiContinue"));
	}

	[Fact]
	public void aTallTowerOffersOneContinueByAdThenEnds()
	{
		game.start();
		// With ten landed floors, a fall offers the continue window.
		game.play(10);
		game.fall();
		var window = game.find("uiContinue").GetComponent<uiScene>();
		Assert.True(window.visible);
		// A watched rewarded ad revives the run at 11, the height before the fall.
		game.run("send gameManager showRewardedAd true", "wait 2");
		Assert.False(game.pm.deadStart);
		Assert.Equal(11, game.pm.currentDistance);
		Assert.False(window.visible);
		game.drop(0);
		// The second fall ends the run without another offer, scoring the 12 reached.
		game.fall();
		Assert.Equal(sceneTypes.score, game.gm.scene);
		Assert.Equal(12, game.ud.score);
	}

	[Fact]
	public void declinedContinueGoesToTheScore()
	{
		game.start();
		game.play(10);
		game.fall();
		// lifeAdWatched 0 declines the continue.
		game.run("send playManager lifeAdWatched 0", "wait 1");
		Assert.Equal(sceneTypes.score, game.gm.scene);
	}

	[Fact]
	public void theScoreScreenKeepsPostsAndSavesARecordAndEscapeGoesToIntro()
	{
		game.start();
		game.play(3);
		var shown = game.fall();
		// The first score on a new save is a record, so it is posted.
		Assert.Contains("leaderboard: posted 4, best 4", shown);
		Assert.True(game.find("uiSceneScore/newRecordPlane"));
		game.run("key Escape", "wait 1");
		Assert.Equal(sceneTypes.intro, game.gm.scene);
		game.play(1);
		// A shorter second run posts nothing and shows no record, and the best of 4 is kept on
		// disk.
		shown = game.fall();
		Assert.DoesNotContain("leaderboard", shown);
		Assert.False(game.find("uiSceneScore/newRecordPlane"));
		game.start(game.save);
		Assert.Equal(4, game.ud.score);
	}

	[Fact]
	public void pauseFreezesTheFallingFloorAndHomeGoesToIntro()
	{
		game.start();
		game.play();
		// Space followed by 0.2 seconds catches the floor mid-fall before the pause.
		game.run("key Space", "wait 0.2");
		var shown = game.run("send uiScenePlay setPause");
		Assert.Contains("[bgm] paused", shown);
		float y = game.pm.currentFloorObj.model.transform.position.y;
		game.run("wait 1");
		Assert.Equal(y, game.pm.currentFloorObj.model.transform.position.y);
		Assert.True(game.find("uiScenePlay/textPause"));
		Assert.True(game.find("uiScenePlay/btnHome"));
		Assert.Contains("[bgm] resumed", game.run("send uiScenePlay setPause", "wait 2"));
		// After resuming, the floor finishes falling and lands at 2.
		Assert.Equal(2, game.pm.prevFloorObj.model.transform.position.y, 3);
		game.run("send uiScenePlay setPause", "send uiScenePlay goHome", "wait 1");
		Assert.Equal(sceneTypes.intro, game.gm.scene);
		// Going home from the pause also clears the pause flag.
		Assert.False(game.pm.pause);
	}
}
