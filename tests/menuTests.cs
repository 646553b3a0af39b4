/*
 * Drives the cat-select and settings screens through the game helper's text commands, then checks
 * both the printed UI lines and the live objects and save data behind them. Each test calls
 * game.start with no folder, so it begins on a new temporary save and no coins or unlocks carry
 * over from another test. Relaunching with game.start(game.save) reuses that folder, which is how
 * the tests check what was written to disk. After each setScene the tests wait before sending to
 * the new screen's objects.
 */
using UnityEngine;
using Xunit;

public class menuTests
{
	[Fact]
	public void selectingACatShowsItsTextStartFloorCoinRateLockAndPrice()
	{
		game.start();
		// Item 9 has not been bought on a new save, so its text, price, lock icon and dark
		// material all show together.
		var shown = game.run("send gameManager setScene selectCat", "wait 1", "send uiSceneSelectCat selectItem 9");
		Assert.Contains("[itemText] Leo\\nA brave cat.\\nStarts on floor 3.\\nCoins x2 per landing.", shown);
		Assert.Contains("[purchaseBtn] <color='#5e4040'>         94500</color>", shown);
		Assert.True(game.find("uiSceneSelectCat/lockIcon"));
		// A locked cat has a lock icon and no play button; after a purchase the play button
		// appears.
		Assert.False(game.find("uiSceneSelectCat/playBtn"));
		Assert.Equal(new Color(0, 0, 0), game.get<uiSceneSelectCat>("uiSceneSelectCat").catMat.color);
		// Each run returns only what that run printed, so this checks the text that selecting item
		// 0 prints.
		Assert.Contains("[itemText] Nabi\\nThe first cat.", game.run("send uiSceneSelectCat selectItem 0"));
	}

	[Fact]
	public void buyingACatTakesItsPriceUnlocksItAndSelectsIt()
	{
		game.start();
		game.ud.coin = 20000;
		// The short wait after purchaseItem comes before the coin text is checked.
		var shown = game.run("send gameManager setScene selectCat", "wait 1", "send uiSceneSelectCat selectItem 3", "send uiSceneSelectCat purchaseItem", "wait 0.1");
		Assert.Contains("[coinText] 6500", shown);
		// Item 3 costs 13500, so 20000 leaves the 6500 printed above.
		Assert.Equal(20000 - 13500, game.ud.coin);
		Assert.True(game.ud.item[3]);
		Assert.Equal(3, game.ud.selectCat);
		// Buying also selects the cat, and selecting cat 3 sets playManager.catDistance to 5.
		Assert.Equal(5, game.pm.catDistance);
		Assert.True(game.find("uiSceneSelectCat/playBtn"));
		Assert.True(game.find("itemEffectUI(Clone)(particles)/particle(Clone)"));
		Assert.Equal(new Color(1, 1, 1), game.find("uiSceneSelectCat/catScrollList/cat3").GetComponent<Renderer>().material.color);
		// With 6500 left, purchasing item 4 leaves it locked and the coins unchanged.
		game.run("send uiSceneSelectCat selectItem 4", "send uiSceneSelectCat purchaseItem");
		Assert.False(game.ud.item[4]);
		Assert.Equal(6500, game.ud.coin);
		game.run("key Escape", "wait 1", "send gameManager setScene selectCat", "wait 1");
		// Reopening the screen scrolls the list to the selected cat: -4.5 for cat 3, compared to 4
		// decimal places.
		Assert.Equal(-4.5f, game.find("uiSceneSelectCat/catScrollList").transform.localPosition.x, 4);
		game.start(game.save);
		Assert.True(game.ud.item[3]);
	}

	[Fact]
	public void theTenthAndTwentiethCatUnlockTheirAchievements()
	{
		game.start();
		// Owning items 0 to 8 makes item 9 the tenth cat; items 10 to 18 do the same for item 19.
		for (int i = 0; i < 9; i++) game.ud.item[i] = true;
		game.ud.coin = 10000000;
		game.run("send gameManager setScene selectCat", "wait 1", "send uiSceneSelectCat selectItem 9", "send uiSceneSelectCat purchaseItem");
		Assert.Contains("ACHIEVEMENT_ID_CATS_10", game.signIn.achievements);
		for (int i = 10; i < 19; i++) game.ud.item[i] = true;
		game.run("send uiSceneSelectCat selectItem 19", "send uiSceneSelectCat purchaseItem");
		Assert.Contains("ACHIEVEMENT_ID_CATS_20", game.signIn.achievements);
	}

	[Fact]
	public void aRightCodeUnlocksTheCatWithoutCoinsAndAWrongOneTurnsTheLcdRed()
	{
		game.start();
		// Path of the keypad object; each use appends the method name and argument.
		const string keypad = "send uiSceneSelectCat/codeInputWindowBgPlane/codeInputWindow ";
		// setCoupon true shows the code button, and item 7 is a cat that has a code.
		game.run("send gameManager setCoupon true", "send gameManager setScene selectCat", "wait 1", "send uiSceneSelectCat selectItem 7");
		Assert.True(game.find("uiSceneSelectCat/btnCode"));
		// Pressing ok with nothing typed leaves the window open.
		game.run("send uiSceneSelectCat showCodeInputWindow", keypad + "ok");
		Assert.True(game.find("uiSceneSelectCat/codeInputWindowBgPlane"));
		// inputNumber -1 removes the last digit: 1, 2, 9 then -1 leaves 12, and ok with a wrong
		// code redraws the display red.
		var shown = game.run(keypad + "inputNumber 1", keypad + "inputNumber 2", keypad + "inputNumber 9", keypad + "inputNumber -1", keypad + "ok");
		Assert.Contains("[lcd] <color='#ffffff'>129</color>", shown);
		Assert.EndsWith("[lcd] <color='#ff0000'>12</color>", shown.Trim());
		// Typing 3 and 4 after the remaining 12 makes 1234, which unlocks item 7 with zero coins
		// and closes the window.
		game.run(keypad + "inputNumber 3", keypad + "inputNumber 4", keypad + "ok");
		Assert.True(game.ud.item[7]);
		Assert.Equal(0, game.ud.coin);
		Assert.False(game.find("uiSceneSelectCat/codeInputWindowBgPlane"));
		game.run("send uiSceneSelectCat selectItem 15", "send uiSceneSelectCat showCodeInputWindow");
		var window = game.get<codeInputWindow>("uiSceneSelectCat/codeInputWindowBgPlane/codeInputWindow");
		// Eleven presses leave ten digits, so input stops at ten characters.
		for (int i = 0; i < 11; i++) game.run(keypad + "inputNumber 5");
		Assert.Equal("5555555555", window.curString);
		Assert.Contains("[lcd] <color='#ffffff'></color>", game.run(keypad + "windowClose"));
		Assert.False(game.find("uiSceneSelectCat/codeInputWindowBgPlane"));
	}

	[Fact]
	public void codesAreHiddenWithoutCouponsAndForCatsWithoutACode()
	{
		game.start();
		// Without setCoupon the code button stays hidden even for item 7, and item 6 has no button
		// even with coupons.
		game.run("send gameManager setScene selectCat", "wait 1", "send uiSceneSelectCat selectItem 7");
		Assert.False(game.find("uiSceneSelectCat/btnCode"));
		game.run("send gameManager setCoupon true", "send uiSceneSelectCat selectItem 6");
		Assert.False(game.find("uiSceneSelectCat/btnCode"));
	}

	[Fact]
	public void settingsChangeLanguageSoundAndMusicAndSaveThem()
	{
		game.start();
		var shown = game.run("send gameManager setScene setting", "wait 1");
		Assert.Contains("[langText] English", shown);
		Assert.True(game.find("uiSceneSetting/soundCheck/check"));
		// setLang 1 steps the language forward, and each check toggles its sound off, printing
		// volume 0.
		shown = game.run("send uiSceneSetting setLang 1", "send uiSceneSetting checkSound", "send uiSceneSetting checkBgm");
		Assert.Contains("[langText] 한국어", shown);
		Assert.Contains("[sound] volume 0", shown);
		Assert.Contains("[bgm] volume 0", shown);
		Assert.False(game.find("uiSceneSetting/soundCheck/check"));
		Assert.False(game.find("uiSceneSetting/bgmCheck/check"));
		// Stepping forward from the second language wraps back to English.
		Assert.Contains("[langText] English", game.run("send uiSceneSetting setLang 1"));
		// Stepping back selects the second language again; saveSetting then returns to intro.
		game.run("send uiSceneSetting setLang -1", "send uiSceneSetting saveSetting", "wait 1");
		Assert.Equal(sceneTypes.intro, game.gm.scene);
		game.start(game.save);
		Assert.Equal((1, 0, 0), (game.ud.lang, game.ud.sound, game.ud.bgm));
		// checkSound turns the sound back on, so its check mark shows again.
		Assert.Contains("[langText] 한국어", game.run("send gameManager setScene setting", "wait 1", "send uiSceneSetting checkSound"));
		Assert.True(game.find("uiSceneSetting/soundCheck/check"));
	}
}
