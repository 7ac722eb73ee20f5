/*
 * Builds a Rig level for one apple form (Red, Yellow, Camo, Pink, Stone or Vampire), drives it
 * with axes, buttons, touches and StandIn's simulated controller hits, triggers and collisions,
 * then checks speeds, jump flags, lives, animations, sounds and which model is active. Level
 * stores the rig in a field that TakePowerup and most assertions read, so each of those tests
 * calls Level first. The stand-alone power-up, missile and footstep tests build their own objects
 * with Rig.Make instead. Run takes seconds, and the expected speeds work out from a gravity of 60
 * and jump heights such as 5 and 40.
 */
using UnityEngine;
using Xunit;

// Jobs 18-25 and 29: the apple in each form walks, jumps and takes its power-up; the stand-alone
// power-ups, the camo missiles and the footsteps.
public class PlayerTests : StandInTest
{
	/// <summary>
	/// Set inside Level's build callback; TakePowerup and the rig-based assertions read it.
	/// </summary>
	Rig rig;

	Rig Level(string form)
	{
		StandIn.Build(() => rig = new Rig(form));
		StandIn.Frame();
		return rig;
	}

	static void Touch(float x, float y, TouchPhase phase = TouchPhase.Began)
	{
		// The touch lasts exactly one frame and is then cleared, so it does not carry into later
		// Run calls; (900, 300) is the lower-right point the jump tests use.
		StandIn.Touches(new Touch { position = new Vector2(x, y), phase = phase });
		StandIn.Frame();
		StandIn.Touches();
	}

	void TakePowerup()
	{
		StandIn.ControllerHit(rig.apple, rig.powerup, Vector3.right, Vector3.left);
		// The frame after the hit lets the form swap take effect before the assertions run.
		StandIn.Frame();
	}

	static GameObject Thing(string name, string tag)
	{
		GameObject go = null;
		StandIn.Build(() =>
		{
			go = Rig.Make(name, tag);
			// The tag decides how the controllers react, as the tests show: jumpPad, boost,
			// iceblock, shake, EnemyWorm, blood or Finish.
			go.AddComponent<BoxCollider>();
		});
		return go;
	}

	static bool Playing(GameObject model, string clip)
	{
		return model.GetComponent<Animation>().IsPlaying(clip);
	}

	[Fact]
	public void RedAppleWalksOnTheAxisAndTheArrowsWithItsAnimation()
	{
		Level("Red");
		Assert.True(Playing(rig.red, "RedIdle"));
		StandIn.Axis("Horizontal", 1);
		StandIn.Run(0.5f);
		// Half a second at full axis carries the apple past x 3, so it moves faster than 6 units
		// per second, and it turns to face 90 degrees.
		Assert.True(rig.apple.transform.position.x > 3);
		Assert.Equal(90, rig.apple.transform.eulerAngles.y, 3);
		Assert.True(Playing(rig.red, "Moving"));

		StandIn.Axis("Horizontal", 0);
		float x = rig.apple.transform.position.x;
		// A Stationary touch at (50, 50) steers left: more than 3 units in 1 s, facing 270
		// degrees, with the left arrow at full alpha, which drops back to 0.2 once the touch ends.
		StandIn.Touches(new Touch { position = new Vector2(50, 50), phase = TouchPhase.Stationary });
		StandIn.Run(1f);
		Assert.True(rig.apple.transform.position.x < x - 3);
		Assert.Equal(270, rig.apple.transform.eulerAngles.y, 3);
		Assert.Equal(1, GameObject.FindWithTag("leftArrow").GetComponent<GUITexture>().color.a);
		StandIn.Touches();
		StandIn.Run(1f);
		Assert.True(Playing(rig.red, "RedIdle"));
		Assert.Equal(0.2f, GameObject.FindWithTag("leftArrow").GetComponent<GUITexture>().color.a);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void RedAppleJumpsAndDoubleJumpsOnButtonsOrTouches(bool touches)
	{
		RedController red = Level("Red").Get<RedController>();
		red.jumpSound = StandIn.Asset<AudioClip>("jump");
		if (touches)
			Touch(900, 300);
		else
			Tap("A");
		Assert.True(red.jump.jumping);
		// sqrt(600) = sqrt(2 x 5 x 60) ≈ 24.49, the speed for a 5-unit jump under a gravity of 60.
		Assert.Equal(Mathf.Sqrt(600), red.movement.verticalSpeed, 3);
		Assert.Contains(red.jumpSound, StandIn.OneShots(rig.apple.GetComponent<AudioSource>()));
		StandIn.Run(0.2f);
		Assert.False(red.jump.doubleJumping);
		if (touches)
			Touch(900, 300);
		else
			Tap("B");
		Assert.True(red.jump.doubleJumping);
		// The double jump restarts at sqrt(600) and already has one 0.02 s step of gravity taken
		// off: 24.49 - 1.2 = 23.29.
		Assert.Equal(Mathf.Sqrt(600) - 60 * 0.02f, red.movement.verticalSpeed, 3);
		StandIn.Run(2f);
		// After 2 s more the apple is back at y 0 with both jump flags cleared.
		Assert.Equal(0, rig.apple.transform.position.y);
		Assert.False(red.jump.jumping || red.jump.doubleJumping);
	}

	[Fact]
	public void RedSuperJumpsJumpPadsAndRespawns()
	{
		RedController red = Level("Red").Get<RedController>();
		StandIn.ControllerHit(rig.apple, Thing("Pad", "jumpPad"), Vector3.down, Vector3.up);
		Tap("A");
		// A jump from a jumpPad uses height 40: sqrt(4800) ≈ 69.28. After 4 s, a plain ground hit
		// puts the jump back to the 5-unit speed.
		Assert.Equal(Mathf.Sqrt(2 * 40 * 60), red.movement.verticalSpeed, 3);
		StandIn.Run(4f);
		StandIn.ControllerHit(rig.apple, Thing("Ground", "Untagged"), Vector3.down, Vector3.up);
		Tap("A");
		Assert.Equal(Mathf.Sqrt(2 * 5 * 60), red.movement.verticalSpeed, 3);
		red.SuperJump(40);
		Assert.Equal(Mathf.Sqrt(2 * 40 * 60), red.movement.verticalSpeed, 3);
		StandIn.Run(0.5f);
		// From 69.28 with a gravity of 60, half a second gives 34.64 - 7.5 ≈ 27.1, above 20.
		Assert.True(rig.apple.transform.position.y > 20);

		red.spawnPoint.position = new Vector3(7, 2, 0);
		// The SpawnPoint message moves the apple to the spawn transform and zeroes its vertical
		// speed.
		rig.apple.SendMessage("SpawnPoint");
		Assert.Equal(new Vector3(7, 2, 0), rig.apple.transform.position);
		Assert.Equal(0, red.movement.verticalSpeed);
	}

	[Fact]
	public void RedOnDeathCostsAHeartThroughAppleLife()
	{
		Level("Red");
		rig.apple.SendMessage("OnDeath");
		// One death takes life from 3 to 2, counts one hit and plays the first heart's explode;
		// 1.1 s later only that heart's renderer is off.
		Assert.Equal(2, rig.Get<AppleLife>().currentLife);
		Assert.Equal(1, rig.Get<EnemyDestroyPlayer>().hitCount);
		Assert.True(Playing(rig.hearts[0], "HeartExplode"));
		StandIn.Run(1.1f);
		Assert.False(rig.hearts[0].GetComponent<Renderer>().enabled);
		Assert.True(rig.hearts[1].GetComponent<Renderer>().enabled);
	}

	[Fact]
	public void RedLeavingTheLevelBoundsFallsToDeathAndTheLostMenu()
	{
		Level("Red");
		AudioClip death = StandIn.Clip("appleDeath", 3);
		// The falling clip is 0.8 s and the death clip 3 s; the lost menu appears only after a
		// further 5.1 s.
		rig.Get<RedController>().appleFalling = StandIn.Clip("appleFalling", 0.8f);
		rig.Get<AppleLife>().appleDeath = death;
		StandIn.TriggerExit(rig.apple, rig.bounds);
		StandIn.Frame();
		Assert.False(rig.music.activeSelf);
		// Unity's bool conversion on an Object is false once it is destroyed, so this checks that
		// leaving the bounds destroys the bounds object.
		Assert.False(rig.bounds);
		Assert.False(rig.Get<RedController>().canControl);
		StandIn.Run(3.1f);
		Assert.Equal(0, rig.Get<AppleLife>().currentLife);
		// Time is nearly stopped at 0.0001 while the die animation and the death sound still play.
		Assert.Equal(0.0001f, Time.timeScale);
		Assert.True(Playing(rig.red, "AppleDie"));
		// The falling scream has ended, so the death sound plays.
		Assert.Equal(death, rig.apple.GetComponent<AudioSource>().clip);
		Assert.True(rig.apple.GetComponent<AudioSource>().isPlaying);
		Assert.False(rig.Get<RedController>().enabled);
		Assert.False(rig.lost.activeSelf);
		StandIn.Run(5.1f);
		Assert.True(rig.lost.activeSelf);
	}

	[Fact]
	public void YellowPowerupSwapsTheFormJumpsAndRunsFaster()
	{
		PlatformerController ctl = Level("Yellow").Get<PlatformerController>();
		ctl.jumpSound = StandIn.Asset<AudioClip>("jump");
		// The yellow model starts hidden, and the yellow controller jumps at sqrt(600) ≈ 24.49
		// before the power-up as well.
		Assert.False(rig.form.activeSelf);
		Tap("A");
		Assert.True(ctl.jump.jumping);
		Assert.Equal(24.49f, ctl.movement.verticalSpeed, 2);
		Assert.Contains(ctl.jumpSound, StandIn.OneShots(rig.apple.GetComponent<AudioSource>()));
		StandIn.Run(2f);

		TakePowerup();
		Assert.False(rig.red.activeSelf);
		Assert.True(rig.form.activeSelf);
		Assert.False(rig.powerup.activeSelf);
		// Taking the power-up sets the camera distance to 40 and sets the yellow flags on the
		// life, enemy and key-cage components.
		Assert.Equal(40, rig.camera.GetComponent<YellowCameraScrolling>().distance);
		Assert.True(rig.Get<AppleLife_Yellow>().yellow);
		Assert.False(rig.Get<AppleLife_Yellow>().red);
		Assert.True(rig.Get<Platformer_EnemyDestroyPlayer>().yellow);
		Assert.True(rig.Get<KeyCage_Yellow>().yellow);

		StandIn.Axis("Horizontal", 1);
		StandIn.Run(2f);
		// After 2 s at full axis the yellow speed settles at 30, with the moving animation at
		// speed 5.
		Assert.Equal(30, ctl.movement.speed, 0);
		Assert.True(Playing(rig.form, "YellowMoving"));
		Assert.Equal(5, rig.form.GetComponent<Animation>()["YellowMoving"].speed);
		StandIn.Axis("Horizontal", 0);
		StandIn.Run(0.1f);
		Assert.True(Playing(rig.form, "YellowIdle"));

		rig.apple.SendMessage("OnDeath");
		Assert.Equal(2, rig.Get<AppleLife_Yellow>().currentLife);
	}

	[Fact]
	public void YellowBoostPadsAndIceBlocks()
	{
		PlatformerController ctl = Level("Yellow").Get<PlatformerController>();
		// A tiny maxBoostSpeed lets the test see the boost lapse: 120 right after the first hit,
		// but 40 after a frame and two more hits.
		ctl.movement.maxBoostSpeed = 0.05f;
		GameObject boost = Thing("Boost", "boost");
		StandIn.ControllerHit(rig.apple, boost, Vector3.down, Vector3.up);
		Assert.Equal(120, ctl.movement.speed);
		StandIn.Frame();
		StandIn.ControllerHit(rig.apple, boost, Vector3.down, Vector3.up);
		StandIn.ControllerHit(rig.apple, boost, Vector3.down, Vector3.up);
		Assert.Equal(40, ctl.movement.speed);

		GameObject ice = Thing("Ice", "iceblock");
		ice.AddComponent<Rigidbody>();
		StandIn.ControllerHit(rig.apple, ice, Vector3.right, Vector3.left);
		// A side hit gives the ice block a velocity of 5 along x; StonePushesHarderThanRed shows
		// that the stone form raises this to 30.
		Assert.Equal(new Vector3(5, 0, 0), ice.GetComponent<Rigidbody>().velocity);
	}

	[Fact]
	public void CamoPowerupShowsTheMissileUiAndOnlyTheLowerRightQuarterJumps()
	{
		CamoController ctl = Level("Camo").Get<CamoController>();
		Assert.False(ctl.camoUI.activeSelf);
		TakePowerup();
		Assert.True(rig.form.activeSelf);
		Assert.True(ctl.camoUI.activeSelf);
		Assert.True(rig.Get<CamoShoot>().canCount);
		Assert.True(rig.Get<EnemyDestroyPlayer_Camo>().camo);
		Assert.True(rig.Get<CamoShoot>().camo);

		// (900, 600), upper right, does not jump; (900, 200), lower right, does.
		Touch(900, 600);
		Assert.False(ctl.jump.jumping);
		Touch(900, 200);
		Assert.True(ctl.jump.jumping);
		StandIn.Axis("Horizontal", -1);
		StandIn.Run(0.1f);
		Assert.True(Playing(rig.form, "CamoMoving"));

		rig.apple.SendMessage("OnDeath");
		Assert.Equal(2, rig.Get<AppleLife_Camo>().currentLife);
		Assert.Equal(1, rig.Get<EnemyDestroyPlayer_Camo>().hitCount);
	}

	[Theory]
	[InlineData(false, -20)]
	[InlineData(true, -5)]
	public void PinkGlidesDownSlowly(bool pink, float fall)
	{
		PinkController ctl = Level("Pink").Get<PinkController>();
		if (pink)
			TakePowerup();
		Assert.Equal(pink, rig.Get<RedPinkAnimation>().pink);
		ctl.spawnPoint.position = new Vector3(0, 30, 0);
		// Respawning at y 30 gives the apple 1.5 s of falling: vertical speed ends at -20 in the
		// red form and -5 in the pink form.
		ctl.SpawnPoint();
		StandIn.Run(1.5f);
		Assert.Equal(fall, ctl.movement.verticalSpeed, 3);
		Assert.True(Playing(pink ? rig.form : rig.red, pink ? "PinkIdle" : "RedIdle"));
	}

	[Fact]
	public void PinkFinishStopsThePropellerAndTwoSecondsLaterTheControl()
	{
		PinkController ctl = Level("Pink").Get<PinkController>();
		ctl.propellerSound = StandIn.Clip("propeller", 1);
		TakePowerup();
		StandIn.Frame();
		// Propeller is found by name after a frame, because Find returns only active objects.
		AudioSource propeller = GameObject.Find("Propeller").GetComponent<AudioSource>();
		Assert.True(propeller.isPlaying);
		StandIn.ControllerHit(rig.apple, Thing("Finish", "Finish"), Vector3.right, Vector3.left);
		// The Finish hit stops and hides the propeller at once, and 2.1 s later the controller and
		// the pink animation are disabled.
		Assert.False(propeller.isPlaying);
		Assert.False(propeller.gameObject.activeSelf);
		StandIn.Run(2.1f);
		Assert.False(ctl.enabled);
		Assert.False(rig.Get<RedPinkAnimation>().enabled);
	}

	[Fact]
	public void PinkPropellerClipStartsOnceOnTheGroundAndPlaysOn()
	{
		PinkController ctl = Level("Pink").Get<PinkController>();
		ctl.propellerSound = StandIn.Clip("propeller", 1);
		TakePowerup();
		AudioSource propeller = GameObject.Find("Propeller").GetComponent<AudioSource>();
		StandIn.Run(0.5f);
		Tap("A");
		// The one-second clip started on the first grounded frame has ended 1.1 s later, in the
		// air; started again on every grounded frame, it would still play.
		StandIn.Run(0.6f);
		Assert.True(ctl.jump.jumping);
		Assert.False(propeller.isPlaying);
	}

	[Fact]
	public void StoneAirSmashDropsAtOnceAndBreaksCratesForTheBonus()
	{
		StoneController ctl = Level("Stone").Get<StoneController>();
		BonusCrateSmash bonus = null;
		StandIn.Build(() =>
		{
			bonus = rig.apple.AddComponent<BonusCrateSmash>();
			bonus.jumpPad = Rig.Make("JumpPad");
			bonus.counterText = Rig.Label("counterText");
		});
		TakePowerup();
		Assert.True(rig.Get<RedStoneAnimation>().stone);
		// The crate is tagged shake and the worm EnemyWorm.
		GameObject crate = Thing("Crate", "shake"), worm = Thing("Worm", "EnemyWorm");
		// A plain move into a crate leaves it standing.
		StandIn.HitOnNextMove(rig.apple, crate, Vector3.up);
		StandIn.Frame();
		// Unity's bool conversion is true while the crate still exists.
		Assert.True(crate);
		Touch(900, 300);
		StandIn.Run(0.2f);
		Touch(900, 300);
		Assert.True(ctl.jump.doubleJumping);
		// Two lower-right touches 0.2 s apart make a double jump; the Stationary touch keeps the
		// apple above y 3.
		Touch(900, 300, TouchPhase.Stationary);
		Assert.True(rig.apple.transform.position.y > 3);
		// The smash's Move runs into the worm and the crate below.
		StandIn.HitOnNextMove(rig.apple, worm, Vector3.up);
		StandIn.HitOnNextMove(rig.apple, crate, Vector3.up);
		Touch(900, 300);
		// The smash lands below 0.5 straight away, and EnemyDestroyPlayer_Stone is off, so the
		// worm hit leaves the life at 3.
		Assert.True(rig.apple.transform.position.y < 0.5f);
		Assert.False(rig.Get<EnemyDestroyPlayer_Stone>().enabled);
		Assert.Equal(3, rig.Get<AppleLife_Stone>().currentLife);
		StandIn.Frame();
		// One frame later the crate is gone, the counter shows "1/25" and a wood particle is
		// spawned; 1.1 s after that, enemy damage is back on.
		Assert.False(crate);
		Assert.Equal(1, bonus.counter);
		Assert.Equal("1/25", bonus.counterTextVar.text);
		Assert.NotNull(GameObject.Find("WoodParticle(Clone)"));
		StandIn.Run(1.1f);
		Assert.True(rig.Get<EnemyDestroyPlayer_Stone>().enabled);
	}

	[Theory]
	[InlineData(false, "iceblock", 5)]
	[InlineData(true, "iceblock", 30)]
	[InlineData(true, "tntcrate", 30)]
	public void StonePushesHarderThanRed(bool stone, string tag, float push)
	{
		StoneController ctl = Level("Stone").Get<StoneController>();
		if (stone)
			TakePowerup();
		GameObject block = Thing("Block", tag);
		block.AddComponent<Rigidbody>();
		StandIn.ControllerHit(rig.apple, block, Vector3.left, Vector3.right);
		Assert.Equal(new Vector3(-push, 0, 0), block.GetComponent<Rigidbody>().velocity);
		StandIn.Axis("Horizontal", 1);
		StandIn.Run(2f);
		// Pushes are 5 for red and 30 for stone, with tntcrate matching iceblock; top speeds after
		// 2 s are 15 for red and 10 for stone.
		Assert.Equal(stone ? 10 : 15, ctl.movement.speed, 0);
	}

	[Fact]
	public void VampireFliesFiveSecondsAndBloodRefills()
	{
		VampireController ctl = Level("Vampire").Get<VampireController>();
		ctl.mustHaveBlood = StandIn.Asset<AudioClip>("mustHaveBlood");
		TakePowerup();
		// The Vampire power-up sets the camera distance to 25; collecting blood briefly sets it to
		// 10, and it is back to 25 after 1.1 s.
		Assert.Equal(25, rig.camera.GetComponent<YellowCameraScrolling>().distance);
		StandIn.Hold("A");
		StandIn.Run(2f);
		Assert.True(ctl.jump.flying);
		// Holding A flies at sqrt(2 x 60) - 60 x 0.02 ≈ 10.95 - 1.2 = 9.75, the one-unit lift
		// minus one gravity step.
		Assert.Equal(Mathf.Sqrt(2 * 60) - 60 * 0.02f, ctl.movement.verticalSpeed, 3);
		Assert.True(Playing(rig.form, "VampireFlight"));
		StandIn.Run(3.4f);
		// By 5.4 s of holding, flight is spent, the mustHaveBlood clip is set and the apple sinks.
		Assert.False(ctl.jump.canFly);
		Assert.Equal(ctl.mustHaveBlood, rig.apple.GetComponent<AudioSource>().clip);
		Assert.True(ctl.movement.verticalSpeed < 0);

		GameObject blood = Thing("Blood", "blood");
		StandIn.ControllerHit(rig.apple, blood, Vector3.right, Vector3.left);
		StandIn.Run(0.04f);
		Assert.False(blood);
		// Blood is destroyed within 0.04 s, and with A still held the flight speed returns to
		// 9.75.
		Assert.Equal(Mathf.Sqrt(2 * 60) - 60 * 0.02f, ctl.movement.verticalSpeed, 3);
		Assert.True(Playing(rig.form, "BloodCollect"));
		Assert.Equal(10, rig.camera.GetComponent<YellowCameraScrolling>().distance);
		StandIn.Run(1.1f);
		Assert.Equal(25, rig.camera.GetComponent<YellowCameraScrolling>().distance);
		Assert.False(rig.Get<RedVampireAnimation>().bloodGulp);
		// A is released before the death, so holding does not carry into the life check.
		StandIn.Release("A");
		rig.apple.SendMessage("OnDeath");
		Assert.Equal(2, rig.Get<AppleLife_Vampire>().currentLife);
	}

	[Theory]
	[InlineData(typeof(yellowpowerup), "Parent", true)]
	[InlineData(typeof(camopower), "Untagged", false)]
	[InlineData(typeof(camopower), "Parent", true)]
	[InlineData(typeof(vampirePowerup), "Parent", true)]
	[InlineData(typeof(BluePowerup), "Untagged", false)]
	[InlineData(typeof(BluePowerup), "Parent", true)]
	public void StandAlonePowerupSwapsTheModelsWhenEntered(System.Type script, string tag, bool swaps)
	{
		GameObject red = null, form = null, powerup = null, body = null;
		StandIn.Build(() =>
		{
			red = Rig.Make("Player", "Player");
			form = Rig.Make("Player2", "Player2");
			powerup = Rig.Make("Powerup", "Powerup");
			powerup.AddComponent<SphereCollider>().isTrigger = true;
			powerup.AddComponent(script);
			body = Rig.Make("Body", tag);
			body.AddComponent<SphereCollider>();
			body.AddComponent<Rigidbody>();
		});
		StandIn.Frame();
		// Player2 is hidden after the first frame, so its activeSelf reading true afterwards shows
		// the trigger turned it on.
		form.SetActive(false);
		StandIn.TriggerEnter(body, powerup);
		Assert.Equal(swaps, form.activeSelf);
		Assert.Equal(!swaps, red.activeSelf);
		Assert.Equal(!swaps, powerup.activeSelf);
	}

	[Theory]
	[InlineData(typeof(yellowpowerup))]
	[InlineData(typeof(vampirePowerup))]
	[InlineData(typeof(camopower))]
	[InlineData(typeof(BluePowerup))]
	public void StandAlonePowerupHidesTheOneTheAppleTouches(System.Type script)
	{
		GameObject[] powerups = null;
		GameObject apple = null;
		StandIn.Build(() =>
		{
			Rig.Make("Player", "Player");
			Rig.Make("Player2", "Player2");
			powerups = new[] { Rig.Make("Powerup1", "Powerup"), Rig.Make("Powerup2", "Powerup") };
			foreach (GameObject powerup in powerups)
			{
				powerup.AddComponent<SphereCollider>().isTrigger = true;
				powerup.AddComponent(script);
			}
			apple = Rig.Make("Apple", "Parent");
			apple.AddComponent<CharacterController>();
		});
		StandIn.Frame();
		// Both power-ups carry the same script; only the one entered is hidden.
		StandIn.TriggerEnter(apple, powerups[1]);
		Assert.True(powerups[0].activeSelf);
		Assert.False(powerups[1].activeSelf);
	}

	[Fact]
	public void CamoShootsFiveMissilesAfterTheCountdownOneEveryThreeSeconds()
	{
		Level("Camo");
		CamoShoot shoot = rig.Get<CamoShoot>();
		GameObject wall = Thing("Wall", "Untagged");
		// A 1000 x 1000 wall across z 10 stands in front of the apple during the shots.
		wall.transform.position = new Vector3(0, 0, 10);
		wall.GetComponent<BoxCollider>().size = new Vector3(1000, 1000, 1);
		StandIn.Run(1f);
		Assert.False(shoot.canShoot);
		TakePowerup();
		// canShoot stays false 4.5 s after the power-up and is true by 5.1 s, so the countdown
		// ends between those times.
		StandIn.Run(4.5f);
		Assert.False(shoot.canShoot);
		StandIn.Run(0.6f);
		Assert.True(shoot.canShoot);
		for (int shot = 1; shot <= 6; shot++)
		{
			Touch(300, 600);
			GameObject missile = GameObject.Find("Missile(Clone)");
			Assert.Equal(shot <= 5, missile != null);
			if (missile == null)
				break;
			Assert.Equal(20, missile.GetComponent<Rigidbody>().velocity.magnitude, 3);
			// Destroy takes effect at the end of the frame; the next Touch runs a frame, so the
			// following Find could only return a new missile, and none appears because of the 3 s
			// wait.
			Object.Destroy(missile);
			Touch(300, 600);
			Assert.Null(GameObject.Find("Missile(Clone)"));
			// The label counts down from "4 / 5" after the first shot to "0 / 5" after the fifth;
			// the sixth touch spawns nothing.
			Assert.Equal((5 - shot) + " / 5", shoot.missileLabelVar.text);
			StandIn.Run(3f);
		}
		Assert.False(shoot.canShoot);
	}

	[Theory]
	[InlineData("EnemyWorm")]
	[InlineData("bullet1")]
	[InlineData("ChefKnife")]
	[InlineData("iceblock")]
	[InlineData("Untagged")]
	public void CamoMissileDestroysEnemiesAndPassesThroughTheRest(string tag)
	{
		GameObject missile = null, target = null;
		StandIn.Build(() =>
		{
			GameObject apple = Rig.Make("Apple", "Parent");
			apple.AddComponent<AudioSource>();
			apple.AddComponent<AppleProjectile>();
			missile = Rig.Make("Missile");
			missile.AddComponent<Rigidbody>().useGravity = false;
			missile.AddComponent<SphereCollider>();
			Rig.Make("Body", "Untagged", missile).AddComponent<Renderer>();
			missile.AddComponent<killMeOverTime>().explosion = StandIn.Prefab("Explosion").transform;
			target = Rig.Make("Target", tag);
			target.AddComponent<BoxCollider>();
		});
		StandIn.Frame();
		StandIn.CollisionEnter(missile, target);
		StandIn.Frame();
		// The four enemy tags destroy both the missile and the target. An Untagged target leaves
		// both in place, yet an explosion still spawns.
		bool enemy = tag != "Untagged";
		Assert.NotNull(GameObject.Find("Explosion(Clone)"));
		Assert.Equal(!enemy, (bool)target);
		Assert.Equal(!enemy, (bool)missile);
		if (enemy)
			return;
		// Against an Untagged target the missile's body renderer is hidden, and layers 0 and 9
		// ignore layer 11 for about 2 s; the missile is gone after 10.1 s in total.
		Assert.False(((Renderer)missile.GetComponentInChildren(typeof(Renderer))).enabled);
		Assert.True(StandIn.LayersIgnored(0, 11) && StandIn.LayersIgnored(9, 11));
		StandIn.Run(2.1f);
		Assert.False(StandIn.LayersIgnored(0, 11) || StandIn.LayersIgnored(9, 11));
		StandIn.Run(8f);
		Assert.False(missile);
	}

	[Fact]
	public void CamoShootUiFiresFiveMissilesOnClicksOneEveryThreeSeconds()
	{
		CamoShoot_UI shoot = null;
		StandIn.Build(() =>
		{
			Rig.Make("Camera", "MainCamera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -20);
			Rig.Make("Wall").AddComponent<BoxCollider>().size = new Vector3(1000, 1000, 1);
			GameObject apple = Rig.Make("Apple", "Parent");
			apple.AddComponent<AudioSource>();
			shoot = apple.AddComponent<CamoShoot_UI>();
			shoot.character = apple.transform;
			shoot.firePoint = apple;
			shoot.camera1 = Camera.main;
			shoot.camera2 = Rig.Make("Camera2").AddComponent<Camera>();
			shoot.missilePrefab = StandIn.Prefab("Missile").transform;
			shoot.missilePrefab.gameObject.AddComponent<Rigidbody>();
		});
		StandIn.Mouse(new Vector3(600, 500, 0));
		Tap(0);
		// The first click makes missilesLeft 1, and an immediate second click leaves it at 1; each
		// later click after a 3 s wait adds one, up to 5.
		Assert.Equal(1, shoot.missilesLeft);
		Tap(0);
		Assert.Equal(1, shoot.missilesLeft);
		for (int shot = 2; shot <= 5; shot++)
		{
			StandIn.Run(3f);
			Tap(0);
			Assert.Equal(shot, shoot.missilesLeft);
		}
		// Walking on the ground after the fifth missile's reload gives back no shot.
		StandIn.Run(3f);
		StandIn.ControllerHit(shoot.gameObject, GameObject.Find("Wall"), Vector3.down, Vector3.up);
		StandIn.Run(2.1f);
		Tap(0);
		Assert.Equal(5, shoot.missilesLeft);
	}

	[Fact]
	public void FootPlaysTheSurfaceSoundAndSpawnsItsEffect()
	{
		Foot foot = null;
		GameObject surface = null;
		AudioClip step = StandIn.Clip("step", 0.3f);
		StandIn.Build(() =>
		{
			foot = Rig.Make("Foot").AddComponent<Foot>();
			surface = Rig.Make("Grass");
			surface.AddComponent<BoxCollider>();
			CollisionSoundEffect sound = surface.AddComponent<CollisionSoundEffect>();
			sound.audioClip = step;
			// The surface's volumeModifier becomes the source volume, 0.5, and the pitch varies by
			// at most 0.05 around 1.
			sound.volumeModifier = 0.5f;
			surface.AddComponent<CollisionParticleEffect>().effect = StandIn.Prefab("Dust");
		});
		// The foot moves after the build and before the trigger, so the dust appears where the
		// foot is at the trigger, (3, 1, 0).
		foot.transform.position = new Vector3(3, 1, 0);
		StandIn.TriggerEnter(foot.gameObject, surface);
		AudioSource source = foot.GetComponent<AudioSource>();
		Assert.Equal(step, source.clip);
		Assert.Equal(0.5f, source.volume);
		Assert.InRange(source.pitch, 0.95f, 1.05f);
		Assert.True(source.isPlaying);
		Assert.Equal(new Vector3(3, 1, 0), GameObject.Find("Dust(Clone)").transform.position);
		// The 0.3 s step clip has ended by 0.32 s.
		StandIn.Run(0.32f);
		Assert.False(source.isPlaying);
	}
}
