/*
 * Walks the game's screens through the shared game helper: the tutorial with its letterboxed,
 * zoomed camera and timed messages, the magnet demo's ad reward, Escape on each screen, timed
 * messages and link buttons, store callbacks that stop ads, the score screen's ad schedule, layout
 * on a wider screen, and how mistyped commands are reported while the run goes on. Each test reads
 * scene state, found objects and the printed output of run.
 */
using UnityEngine;
using Xunit;

public class flowTests
{
	static Camera cam => game.get<Camera>("mainCam");
	/// <summary>
	/// Rounds each rect component to two places so it can be compared with tuple literals;
	/// Math.Round's default rounds a half to even.
	/// </summary>
	static (double, double, double, double) rect => (System.Math.Round(cam.rect.x, 2), System.Math.Round(cam.rect.y, 2), System.Math.Round(cam.rect.width, 2), System.Math.Round(cam.rect.height, 2));

	[Fact]
	public void theTutorialLetterboxesZoomsShowsItsMessagesAndEndsInSelectCatOnAFirstPlay()
	{
		game.start(screen: "720x1600");
		game.run("set gameManager tutorial true", "send gameManager setScene play", "wait 1");
		// On a 720x1600 screen the tutorial camera keeps the full width and 0.8 of the height,
		// leaving 0.1 above and below.
		Assert.Equal((0, 0.1, 1, 0.8), rect);
		Assert.Equal(68, cam.fieldOfView);
		Assert.False(game.find("uiScenePlayFullScreenControlPlane"));
		Assert.Contains("[subBox0] Tap to drop the floor.", game.run("send uiSceneTutorial subBoxText 1"));
		Assert.True(game.find("uiSceneTutorial/subBox0"));
		game.run("send uiSceneTutorial subBoxText 0");
		Assert.False(game.find("uiSceneTutorial/subBox0"));
		game.run("send uiSceneTutorial playerTurnHide true", "wait 0.5");
		Assert.True(game.find("uiScenePlayFullScreenControlPlane"));
		Assert.Equal(55, cam.fieldOfView);
		game.run("send uiSceneTutorial playerTurnHide false");
		Assert.False(game.find("uiScenePlayFullScreenControlPlane"));
		Assert.Contains("[subBox0] Well done! That is all.", game.run("send uiSceneTutorial tutorialEnd", "wait 3.2"));
		Assert.Contains("ACHIEVEMENT_ID_TUTORIAL", game.signIn.achievements);
		// Counted from the tutorial end, selectCat is expected after 3.2 + 3.5 = 6.7 seconds, and
		// the full-screen rect after 7.8.
		game.run("wait 3.5");
		Assert.Equal(sceneTypes.selectCat, game.gm.scene);
		Assert.False(game.gm.tutorial);
		game.run("wait 1.1");
		Assert.Equal((0, 0, 1, 1), rect);
		Assert.False(game.find("uiSceneTutorial"));
	}

	[Fact]
	public void aTutorialAfterTheFirstPlayEndsInIntroAndEscapeLeavesIt()
	{
		game.start();
		// With firstPlay cleared, the same tutorial end leads to intro instead of selectCat.
		game.gm.firstPlay = false;
		game.run("set gameManager tutorial true", "send gameManager setScene play", "wait 1", "send uiSceneTutorial tutorialEnd", "wait 7");
		Assert.Equal(sceneTypes.intro, game.gm.scene);
		game.run("set gameManager tutorial true", "send gameManager setScene play", "wait 1", "key Escape", "wait 1");
		Assert.Equal(sceneTypes.intro, game.gm.scene);
	}

	[Fact]
	public void theMagnetDemoGivesTheMagnetForAnAdOnce()
	{
		game.start();
		game.run("set gameManager magnetDemo true", "send gameManager setScene play", "wait 1");
		Assert.True(game.find("uiSceneTutorial/purchaseMagnetWindow/adTab"));
		// With magnetDemo set, the adNetwork stub answers the rewarded ad with rewardMagnet; a
		// second demo opens the purchase window without its ad tab.
		game.run("send gameManager showRewardedAd true", "wait 1");
		Assert.Equal(1, game.ud.hasMagnet);
		Assert.Equal(sceneTypes.selectCat, game.gm.scene);
		Assert.False(game.gm.magnetDemo);
		game.run("set gameManager magnetDemo true", "send gameManager setScene play", "wait 1");
		Assert.True(game.find("uiSceneTutorial/purchaseMagnetWindow"));
		Assert.False(game.find("uiSceneTutorial/purchaseMagnetWindow/adTab"));
	}

	[Fact]
	public void escapeQuitsFromIntroAndGoesBackToIntroFromTheOtherScreensButNotFromARun()
	{
		game.start();
		foreach (var s in new[] { "selectCat", "setting" })
		{
			// Escape from selectCat and from setting both return to intro, and only leaving
			// setting prints the save line.
			var shown = game.run("send gameManager setScene " + s, "wait 1", "key Escape", "wait 1");
			Assert.Equal(sceneTypes.intro, game.gm.scene);
			Assert.Equal(s == "setting", shown.Contains("Save PlayerPrefs."));
		}
		game.play();
		// Escape is ignored during a run; after the fall it goes to intro, and from intro it
		// quits.
		game.run("key Escape", "wait 1");
		Assert.Equal(sceneTypes.play, game.gm.scene);
		game.fall();
		game.run("key Escape", "wait 1");
		Assert.Equal(sceneTypes.intro, game.gm.scene);
		Assert.Contains("Application.Quit", game.run("key Escape", "wait 1"));
		Assert.True(Host.quit);
	}

	[Fact]
	public void messagesShowForTwoSecondsAndLinksOpenTheirAddresses()
	{
		game.start();
		// Shown at 1.9 seconds and gone at 2.1, which bounds the two-second life from both sides.
		Assert.Contains("[subBox0] Thanks for playing!", game.run("send uiManager introSubBoxText 2", "wait 1.9"));
		Assert.True(game.find("uiSceneIntro/subBox0"));
		game.run("wait 0.2");
		Assert.False(game.find("uiSceneIntro/subBox0"));
		Assert.Contains("[subBox0] Saved.", game.run("send gameManager setScene setting", "wait 1", "send uiManager uiSettingMessage 1", "wait 1.9"));
		game.run("wait 0.2");
		Assert.False(game.find("uiSceneSetting/subBox0"));
		Assert.Contains("OpenURL https://social.example/game", game.run("send gameManager goFacebook"));
		Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.app", game.run("send gameManager goPlayStore"));
	}

	[Fact]
	public void theStoreCallbacksRemoveAdsAtOnceAndGiveTheEndlessMagnet()
	{
		game.start();
		game.gm.setRemoveAds();
		game.gm.activeInfinityMagnet();
		Assert.False(game.find("uiSceneIntro/icon6"));
		Assert.Equal(-1, game.ud.hasMagnet);
		game.play();
		for (int i = 0; i < 3; i++) Assert.DoesNotContain("ads:", game.fall() + game.run("key Escape", "wait 1", "send gameManager setScene play", "wait 2"));
		game.start(game.save);
		Assert.Equal(100, game.ud.hasRemoveAds);
	}

	[Fact]
	public void theScoreScreenShowsABannerAnInterstitialEveryThirdAndPaysForTheAdButton()
	{
		game.start();
		var shown = "";
		// IndexOf gives -1 for a missing line, so InRange fails unless both lines appear and the
		// load comes before the show.
		for (int i = 0; i < 3; i++) shown += game.play() + game.fall() + game.run("key Escape", "wait 1");
		Assert.Contains("ads: banner shown", shown);
		Assert.InRange(shown.IndexOf("ads: interstitial loaded"), 0, shown.IndexOf("ads: interstitial shown"));
		game.play();
		shown = game.fall();
		// The fourth round shows no interstitial, which fits one every third round.
		Assert.DoesNotContain("interstitial", shown);
		Assert.True(game.find("uiSceneScore/btnAd"));
		shown = game.run("send uiSceneScore pushBtnAd", "wait 0.1");
		Assert.False(game.find("uiSceneScore/btnAd"));
		Assert.Equal(2500, game.ud.coin);
		Assert.Contains("[subBox0] You got 2500 coins!", shown);
		Assert.True(game.find("coinEffectUI(particles)/particle(Clone)"));
	}

	[Fact]
	public void onAWiderScreenHiddenPanelsParkAWiderScreenToTheRightAndTheLetterboxIsCentred()
	{
		game.start(screen: "1440x1920");
		var panel = game.get<uiManager>("uiManager").uiSceneSelectCat.transform;
		// The screen aspect is 1440 / 1920 = 0.75 against 0.5625, so the parked x is 720 times
		// localScale.x over 100, stretched by about 1.333.
		Assert.Equal(720 * panel.localScale.x / 100 * (0.75f / 0.5625f), panel.localPosition.x, 4);
		game.run("set gameManager tutorial true", "send gameManager setScene play", "wait 1");
		// The letterbox width 0.5625 / 0.75 = 0.75 leaves (1 - 0.75) / 2 = 0.125 on each side,
		// which the rounding in rect gives as 0.12.
		Assert.Equal((0.12, 0, 0.75, 1), rect);
	}

	[Fact]
	public void getPrintsAMemberAndAMistypedCommandIsReportedWhileTheGameReadsOn()
	{
		game.start(screen: "1440x1920");
		// Each bad line prints its own report and the rest still run: an unknown member for get,
		// an unknown field for set, a key name not read as KeyCode, a wait with a non-number and a
		// wait with no argument.
		var shown = game.run("set gameManager tutorial true", "send gameManager setScene play", "wait 1", "get mainCam rect", "get mainCam activeSelf",
			"get mainCam nosuch", "set gameManager nosuch 1", "key Enter", "wait x", "wait");
		Assert.Contains("[mainCam] rect (x:0.12, y:0.00, width:0.75, height:1.00)\n[mainCam] activeSelf True\nunknown member nosuch\nunknown field nosuch\n"
			+ "can't read \"Enter\" as KeyCode\ncan't read \"x\" as Single\ntoo few words: wait", shown.ReplaceLineEndings("\n"));
		Assert.Contains("intro", game.run("send uiScenePlay goHome", "wait 2"));
	}
}
