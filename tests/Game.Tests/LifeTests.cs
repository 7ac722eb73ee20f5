/*
 * Tests hearts, death, contact damage with its time freeze, and the key and cage, run across the
 * apple's forms. Level rebuilds the scene and refills the shared rig, triggers and keyRing fields,
 * so each test calls it (or loads a scene) before anything else. Hit builds a tagged box and
 * drives the apple into it. HeartGone and PlayedThroughTheFreeze then read the outcome, while
 * waits are measured with StandIn.Run against the 0.0001 time scale the freeze sets.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 26-28: hearts and death, contact damage with its freeze, the key and the cage.
public class LifeTests : StandInTest
{
	/// <summary>
	/// Set by Level, and replaced each time Level runs, including once per tag in the danger
	/// theory.
	/// </summary>
	Rig rig;
	GameObject[] triggers;
	GameObject keyRing;

	Rig Level(string form, bool powered = false)
	{
		StandIn.Build(() =>
		{
			rig = new Rig(form);
			triggers = new[] { Rig.Make("Trigger1", "EnemyDeathTrigger"), Rig.Make("Trigger2", "EnemyDeathTrigger") };
			keyRing = Rig.Make("KeyRing", "keyRing");
		});
		// The Dash form waits 4.1 s before play, and every other form waits one short step.
		StandIn.Run(form == "Dash" ? 4.1f : 0.02f);
		if (powered)
		{
			// Powering up by touching rig.powerup takes one more frame to take effect.
			StandIn.ControllerHit(rig.apple, rig.powerup, Vector3.right, Vector3.left);
			StandIn.Frame();
		}
		return rig;
	}

	GameObject Hit(string tag)
	{
		GameObject thing = null;
		StandIn.Build(() =>
		{
			// The tag is also the name, so each thing can be told apart by either.
			thing = Rig.Make(tag, tag);
			thing.AddComponent<BoxCollider>();
		});
		StandIn.ControllerHit(rig.apple, thing, Vector3.right, Vector3.left);
		return thing;
	}

	bool HeartGone(int i)
	{
		// A heart counts as gone in any of three ways: its renderer is off, its parent is
		// destroyed, or its parent is inactive.
		return !rig.hearts[i].GetComponent<Renderer>().enabled || !rig.heartParents[i] || !rig.heartParents[i].activeSelf;
	}

	static bool Playing(GameObject model, string clip)
	{
		return model.GetComponent<Animation>().IsPlaying(clip);
	}

	// A hit or death clip is played at 1 / timeScale so that it runs in real time through the
	// freeze, while the animation scripts' 0.5 s cross-fade to idle barely starts.
	static bool PlayedThroughTheFreeze(GameObject model, string clip)
	{
		// A speed of 10000 is 1 / 0.0001, the frozen time scale, with a tolerance of 1.
		return Playing(model, clip) && Mathf.Abs(model.GetComponent<Animation>()[clip].speed - 10000) < 1;
	}

	[Fact]
	public void YellowLifeBurstsAHeartPerHitAndAtNoneOpensTheLostMenu()
	{
		AppleLife_Yellow life = Level("Yellow").Get<AppleLife_Yellow>();
		rig.apple.SendMessage("OnDeath");
		Assert.Equal(2, life.currentLife);
		Assert.True(Playing(rig.hearts[0], "HeartExplode"));
		// The burst heart's parent is hidden between 0.9 s and 1.1 s after the death.
		StandIn.Run(0.9f);
		Assert.True(rig.heartParents[0].activeSelf);
		StandIn.Run(0.2f);
		Assert.False(rig.heartParents[0].activeSelf);
		rig.apple.SendMessage("OnDeath");
		StandIn.Run(1.1f);
		Assert.False(rig.heartParents[1].activeSelf);
		// The third death empties the hearts and freezes time instead of only bursting a heart.
		rig.apple.SendMessage("OnDeath");
		StandIn.Frame();
		Assert.Equal(0, life.currentLife);
		Assert.Equal(0.0001f, Time.timeScale);
		Assert.True(PlayedThroughTheFreeze(rig.red, "AppleDie"));
		Assert.False(rig.music.activeSelf);
		Assert.False(rig.Get<Platformer_EnemyDestroyPlayer>().enabled);
		// The lost menu opens between 4.9 s and 5.1 s after the last death.
		StandIn.Run(4.9f);
		Assert.False(rig.lost.activeSelf);
		StandIn.Run(0.2f);
		Assert.True(rig.lost.activeSelf);
		StandIn.Run(1.1f);
		Assert.False(rig.heartParents[2].activeSelf);
	}

	[Theory]
	[InlineData("Red", false, "AppleDie")]
	[InlineData("Yellow", true, "AppleDie")]
	[InlineData("Camo", false, "AppleDie")]
	[InlineData("Camo", true, "AppleDie")]
	[InlineData("Pink", false, "AppleDie")]
	[InlineData("Pink", true, "AppleDie")]
	[InlineData("Stone", false, "AppleDie")]
	[InlineData("Stone", true, "AppleDie")]
	[InlineData("Vampire", false, "AppleDie")]
	[InlineData("Vampire", true, "VampireDeath")]
	[InlineData("Dash", false, "AppleDie")]
	public void EveryFormLosesItsHeartsOneByOneToEnemiesThenTheGameIsLost(string form, bool powered, string death)
	{
		Level(form, powered);
		for (int i = 0; i < 2; i++)
		{
			Hit("EnemyWorm");
			// 4.1 s is long enough for the freeze and the recovery to end before the next hit.
			StandIn.Run(4.1f);
			Assert.Equal(1f, Time.timeScale);
			Assert.True(HeartGone(i));
			// Only heart i is gone, so hearts are lost in order.
			Assert.False(HeartGone(i + 1));
		}
		Hit("EnemyWorm");
		StandIn.Run(2.1f);
		Assert.Equal(0.0001f, Time.timeScale);
		// A powered apple plays its death clip on the form model, and an unpowered one on rig.red.
		Assert.True(PlayedThroughTheFreeze(powered ? rig.form : rig.red, death));
		StandIn.Run(5.1f);
		Assert.True(rig.lost.activeSelf);
		StandIn.Run(1.1f);
		Assert.True(HeartGone(2));
		if (form == "Dash")
			Assert.Null(GameObject.Find("collectiblesUI"));
	}

	[Theory]
	[InlineData("Yellow")]
	[InlineData("Camo")]
	[InlineData("Pink")]
	[InlineData("Stone")]
	[InlineData("Vampire")]
	public void EveryFormFallingOutOfTheLevelIsLostOnce(string form)
	{
		Level(form, true);
		StandIn.Build(() => Rig.Make("Plugins").AddComponent<PluginsManager>());
		// Leaving rig.bounds is the fall out of the level.
		StandIn.TriggerExit(rig.apple, rig.bounds);
		StandIn.Frame();
		Assert.False(rig.music.activeSelf);
		// The bounds are destroyed, so a second exit cannot cost the game twice.
		Assert.False(rig.bounds);
		StandIn.Run(1f);
		Assert.Equal(0, ((dynamic)rig.life).currentLife);
		Assert.False(rig.lost.activeSelf);
		StandIn.Run(7f);
		Assert.True(rig.lost.activeSelf);
		// One game over shows one interstitial, from either ad network.
		Assert.Single(Prime31.AdMobAndroid.calls.Concat(Prime31.ChartboostAndroid.calls), c => c == "displayInterstitial" || c.StartsWith("showInterstitial"));
	}

	[Fact]
	public void RedLifeOnTheFirstStoryLevelPaintsHeartsBlack()
	{
		// Builds the rig when scene index 3, named "Level1", is loaded.
		StandIn.Scene(3, "Level1", () => rig = new Rig("Red"));
		StandIn.Load(3);
		StandIn.Frame();
		rig.apple.SendMessage("OnDeath");
		StandIn.Frame();
		// On this level the lost heart turns black and stays visible instead of bursting.
		Assert.Equal(Color.black, rig.hearts[0].GetComponent<Renderer>().material.color);
		Assert.True(rig.hearts[0].GetComponent<Renderer>().enabled);
		Assert.False(Playing(rig.hearts[0], "HeartExplode"));
		Assert.NotEqual(Color.black, rig.hearts[1].GetComponent<Renderer>().material.color);
	}

	[Theory]
	[InlineData("Camo")]
	[InlineData("Stone")]
	[InlineData("Vampire")]
	public void LifeMessageCostsAHeartOnTheFormsThatPollTheirLife(string form)
	{
		Level(form);
		rig.apple.SendMessage("Life");
		StandIn.Frame();
		Assert.True(Playing(rig.hearts[0], "HeartExplode"));
		StandIn.Run(1.1f);
		Assert.True(HeartGone(0));
		Assert.False(HeartGone(1));
	}

	[Fact]
	public void YellowEnemyHitFreezesOnceAndIgnoresHitsUntilItIsSafe()
	{
		Level("Yellow");
		Platformer_EnemyDestroyPlayer damage = rig.Get<Platformer_EnemyDestroyPlayer>();
		GameObject pause = GameObject.FindWithTag("GameController");
		Renderer flash = GameObject.FindWithTag("ColorFlash").GetComponent<Renderer>();
		Hit("EnemyWorm");
		StandIn.Frame();
		Assert.Equal(2, rig.Get<AppleLife_Yellow>().currentLife);
		Assert.Equal(1, damage.hitCount);
		Assert.Equal(0.0001f, Time.timeScale);
		// During the freeze, collisions between layers 9 and 10 are ignored.
		Assert.True(StandIn.LayersIgnored(9, 10));
		Assert.False(triggers[0].activeSelf || triggers[1].activeSelf || pause.activeSelf);
		Assert.Equal(damage.colors[0], flash.material.color);
		Assert.True(PlayedThroughTheFreeze(rig.red, "RedHit"));
		// A second hit inside the freeze leaves hitCount at 1.
		Hit("EnemyWorm");
		Assert.Equal(1, damage.hitCount);

		// The time scale returns to 1 after 1 s, but the triggers and the pause object only come
		// back between 2.9 s and 3.1 s.
		StandIn.Run(1f);
		Assert.Equal(1f, Time.timeScale);
		StandIn.Run(1.9f);
		Assert.False(pause.activeSelf);
		StandIn.Run(0.2f);
		Assert.True(triggers[0].activeSelf && triggers[1].activeSelf && pause.activeSelf);
		Assert.Equal(damage.colors[1], flash.material.color);
		Assert.False(StandIn.LayersIgnored(9, 10));
		// canHit stays false for about one more second after everything else is restored.
		Assert.False(damage.canHit);
		StandIn.Run(1f);
		Assert.True(damage.canHit);
	}

	[Theory]
	[InlineData("Red", false, "RedHit", "EnemyWorm ChefKnife kingWorm Danger EnemySpider bullet1")]
	[InlineData("Yellow", false, "RedHit", "EnemyWorm ChefKnife Danger EnemySpider bullet1")]
	[InlineData("Yellow", true, "RedHit", "EnemyWorm ChefKnife Danger EnemySpider bullet1")]
	[InlineData("Camo", false, "RedHit", "EnemyWorm ChefKnife Danger bullet1")]
	[InlineData("Camo", true, "CamoHit", "EnemyWorm ChefKnife Danger bullet1")]
	[InlineData("Pink", false, "RedHit", "EnemyWorm EnemySpider ChefKnife Danger bullet1")]
	[InlineData("Pink", true, "RedHit", "EnemyWorm EnemySpider ChefKnife Danger bullet1")]
	[InlineData("Stone", false, "RedHit", "EnemyWorm ChefKnife Danger bullet1")]
	[InlineData("Stone", true, "RedHit", "EnemyWorm ChefKnife Danger bullet1")]
	[InlineData("Vampire", false, "RedHit", "EnemyWorm ChefKnife Danger bullet1")]
	[InlineData("Vampire", true, "VampireHit", "EnemyWorm ChefKnife Danger bullet1")]
	[InlineData("Dash", false, "RedHit", "EnemyWorm ChefKnife Danger EnemySpider bullet1")]
	public void EachDangerOfAFormCostsALifeAndOthersDoNot(string form, bool powered, string clip, string dangers)
	{
		// "Untagged" is added as a control case that must cost nothing; Reset clears the scene
		// before each tag's fresh level.
		foreach (string tag in (dangers + " Untagged").Split(' '))
		{
			StandIn.Reset();
			Level(form, powered);
			GameObject thing = Hit(tag);
			StandIn.Frame();
			bool danger = tag != "Untagged";
			dynamic damage = rig.damage;
			Assert.Equal(danger ? 1 : 0, (int)damage.hitCount);
			Assert.Equal(danger ? 0.0001f : 1f, Time.timeScale);
			Assert.Equal(danger, PlayedThroughTheFreeze(powered ? rig.form : rig.red, clip));
			Assert.Equal(!danger, triggers[0].activeSelf);
			// Of all the danger tags, only a bullet1 is destroyed by the hit.
			Assert.Equal(tag != "bullet1", (bool)thing);
			StandIn.Run(3.1f);
			Assert.True(triggers[0].activeSelf && Time.timeScale == 1 && !StandIn.LayersIgnored(9, 10));
			StandIn.Run(1f);
			Assert.True(damage.canHit);
		}
	}

	[Theory]
	[InlineData("Red", false, "KeyCollect")]
	[InlineData("Yellow", false, "KeyCollect")]
	[InlineData("Yellow", true, "KeyCollect")]
	[InlineData("Camo", false, "KeyCollect")]
	[InlineData("Camo", true, "KeyCollect")]
	[InlineData("Pink", false, "KeyCollect")]
	[InlineData("Pink", true, "KeyCollect")]
	[InlineData("Stone", false, "KeyCollect")]
	[InlineData("Stone", true, "KeyCollect")]
	[InlineData("Vampire", false, "KeyCollect")]
	[InlineData("Vampire", true, "BloodCollect")]
	public void KeyStopsTheAppleTwoSecondsThenOpensTheCageAndTheFinishEndsControl(string form, bool powered, string collect)
	{
		Level(form, powered);
		// Script(0) and Script(3) are the behaviours that must pause during the key pickup, and
		// Script(4) receives the key sound.
		Behaviour controller = (Behaviour)rig.Script(0), animation = (Behaviour)rig.Script(3);
		AudioClip keySound = StandIn.Clip("keySound", 1);
		Rig.Wire(rig.Script(4), "keySound", keySound);
		StandIn.ControllerHit(rig.apple, rig.key, Vector3.right, Vector3.left);
		// The key's sound plays in front of the camera, or from the apple in some forms.
		Assert.True(StandIn.ClipsAtPoint.Any(c => c.Key == keySound) || StandIn.OneShots(rig.apple.GetComponent<AudioSource>()).Contains(keySound));
		Assert.False(keyRing.activeSelf);
		Assert.False(controller.enabled || animation.enabled);
		Assert.True(Playing(powered ? rig.form : rig.red, collect));
		// The key is parented to the apple and raised to y = 3 while control is off.
		Assert.Equal(rig.apple.transform, rig.key.transform.parent);
		Assert.Equal(3, rig.key.transform.position.y, 3);
		// Control returns, and the key hides, between 1.9 s and 2.1 s after the pickup.
		StandIn.Run(1.9f);
		Assert.True(rig.key.activeSelf);
		StandIn.Run(0.2f);
		Assert.True(controller.enabled && animation.enabled);
		Assert.False(rig.key.activeSelf);

		// Hitting the cage collider opens the cage, and Finish turns off damage; control ends
		// within 2.1 s.
		Hit("cageCollider");
		Assert.False(rig.cage.activeSelf);
		Hit("Finish");
		Assert.False(rig.damage.enabled);
		StandIn.Run(2.1f);
		Assert.False(controller.enabled || animation.enabled);
	}
}
