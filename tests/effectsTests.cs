/*
 * Drives the game through the shared game helper, which starts it, runs scripted commands such as
 * waits, key presses and field sets, and finds objects by path. The tests check the opening fade
 * and scrolling background, the cat's face texture after a Space press, and particle emitters
 * whose particles move, turn toward the camera, go inactive and come back into use.
 */
using UnityEngine;
using Xunit;

public class effectsTests
{
	[Fact]
	public void theOpeningFadesAndTheBackgroundScrolls()
	{
		game.start(firstWait: "wait 0.5");
		Assert.InRange(game.find("openingFade").GetComponent<Renderer>().material.color.a, 0.45f, 0.55f);
		game.run("wait 1");
		Assert.False(game.find("openingFade"));
		Assert.InRange(game.find("ground/bg").GetComponent<Renderer>().sharedMaterial.GetTextureOffset("_MainTex").x, 0.028f, 0.032f);
	}

	[Fact]
	public void landingEffectsEmitMoveFaceTheCameraAndRecycleTheirParticles()
	{
		game.start();
		game.play();
		var face = game.pm.catMgr.catFaceMat;
		game.run("set playManager controlLoopValue 0", "key Space", "wait 0.1");
		Assert.Equal(new Vector2(0.5f, 0.5f), face.GetTextureOffset("_MainTex"));
		game.run("wait 1.1");
		Assert.Equal(new Vector2(0, 0.5f), face.GetTextureOffset("_MainTex"));
		var particle = game.find("itemEffect(Clone)(particles)/particle(Clone)");
		var at = particle.transform.position;
		game.run("wait 0.05");
		Assert.NotEqual(at, particle.transform.position);
		Assert.Equal(game.find("mainCam").transform.eulerAngles, particle.transform.eulerAngles);
		game.run("wait 1");
		Assert.False(particle.activeSelf);
		// The particle that went inactive is active again after the next drop, so the emitter
		// reuses it rather than making a new one.
		game.drop(0, 1.2f);
		Assert.True(particle.activeSelf);
		game.drop(0.05f, 1.2f);
		Assert.True(game.find("catSmoke(Clone)(particles)/particle(Clone)"));

		// A continuous emitter's first particles come new, not from the pool, and show at once.
		var sparks = new GameObject("sparks").AddComponent<litePartcleEmitter>();
		sparks.orgObj = (GameObject)Resources.Load("Prefabs/particle");
		sparks.createType = createTypes.continuous;
		sparks.on = true;
		game.run("wait 0.1");
		Assert.True(game.find("sparks(particles)/particle(Clone)"));
	}
}
