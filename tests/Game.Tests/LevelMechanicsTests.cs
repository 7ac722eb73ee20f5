/*
 * Checks level hazards and moving bodies in scenes built by Rig.Level, where each test adds the
 * mechanic under test inside a setup callback and captures the objects it needs into locals. After
 * setup the test drives contact and time through StandIn (TriggerEnter, ControllerHit, Run, Frame)
 * and asserts on speeds, positions, flags and sounds. Launch turns a jump height into the expected
 * upward speed, so launch checks are written as heights. DoubleJump, Smash and RunTo chain input
 * taps and frame steps on StandIn's clock, so they only make sense after the level has been built.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 39-44: bounce pads, lava, falling ice, sand, crates and moving platforms, each run around
// the player of Rig in a level scene.
public class LevelMechanicsTests : StandInTest
{
	/// <summary>
	/// Gives the speed from v² = 2·a·h with a fixed acceleration of 60, which is the speed that
	/// rises exactly height units before stopping; for example, Launch(5) = √600 ≈ 24.495 and
	/// Launch(20) = √2400 ≈ 48.990.
	/// </summary>
	static float Launch(float height)
	{
		return Mathf.Sqrt(2 * height * 60);
	}

	// Jump, then double jump 0.2 s later.
	static void DoubleJump()
	{
		Tap("A");
		StandIn.Run(0.2f);
		Tap("A");
	}

	[Fact]
	public void PlatformerBouncePadLaunchesTheYellowAppleFiveUnits()
	{
		// Assigned inside the setup callback, because Rig.Level builds the level there; the test
		// body reads it afterwards.
		GameObject pad = null;
		Rig rig = Rig.Level("Yellow", r =>
		{
			pad = Rig.Trigger("BouncePad");
			pad.AddComponent<AudioSource>().clip = StandIn.Clip("boing", 0.5f);
			pad.AddComponent<BouncePad_Platformer>();
		});
		PlatformerController controller = rig.Get<PlatformerController>();
		// Entering the double jump first lets the test show that the pad's launch clears
		// doubleJumping.
		DoubleJump();
		Assert.True(controller.jump.doubleJumping);

		StandIn.TriggerEnter(pad, rig.apple);

		// The third argument compares to 3 decimal places, so the speed must be about 24.495.
		Assert.Equal(Launch(5), controller.movement.verticalSpeed, 3);
		Assert.False(controller.jump.doubleJumping);
		Assert.True(pad.GetComponent<AudioSource>().isPlaying);
	}

	// Each pad launches the controller of its own form: bouncePad the red apple, or the dash apple
	// on build 14; the camo pad and the mushroom their forms. Pad animation and bounce sound play.
	[Theory]
	[InlineData(typeof(bouncePad), "Red", typeof(RedController), 3, "BouncePad")]
	[InlineData(typeof(bouncePad), "Dash", typeof(DashController_Lightning), 14, "MushroomBounce")]
	[InlineData(typeof(BouncePad_Camo), "Camo", typeof(CamoController), 3, "MushroomBounce")]
	[InlineData(typeof(MushroomBounce), "Red", typeof(RedController), 3, "MushroomBounce")]
	public void EachPadLaunchesItsFormsController(Type padType, string form, Type controllerType, int index, string clip)
	{
		GameObject pad = null;
		AudioClip boing = StandIn.Asset<AudioClip>("boing");
		Rig rig = Rig.Level(form, r =>
		{
			pad = Rig.Trigger("Pad");
			pad.AddComponent<Animation>();
			// AddComponent(Type) lets one body cover all four pad scripts, and both field names
			// get the same clip so the one-shot check at the end holds for each of them.
			Component script = pad.AddComponent(padType);
			Rig.Wire(script, "appleBounce", boing);
			Rig.Wire(script, "bounce", boing);
		}, index);
		// The controller types share no shown base type, so movement.verticalSpeed is resolved at
		// run time through dynamic.
		dynamic controller = rig.apple.GetComponent(controllerType);

		StandIn.TriggerEnter(pad, rig.apple);

		Assert.Equal(Launch(5), (float)controller.movement.verticalSpeed, 3);
		Assert.True(pad.GetComponent<Animation>().IsPlaying(clip));
		// The bounce sound is expected as a one-shot on the apple's AudioSource, not on the pad.
		Assert.Contains(boing, StandIn.OneShots(rig.apple.GetComponent<AudioSource>()));
	}

	[Fact]
	public void CamoPadLetsABombThroughWithoutLaunchingTheApple()
	{
		GameObject pad = null, bomb = null;
		Rig rig = Rig.Level("Camo", r =>
		{
			pad = Rig.Trigger("Pad");
			pad.AddComponent<Animation>();
			pad.AddComponent<BouncePad_Camo>();
			bomb = Rig.Make("Bomb");
			// The collider and Rigidbody make the bomb a physical body that can enter the pad's
			// trigger in place of the apple.
			bomb.AddComponent<SphereCollider>();
			bomb.AddComponent<Rigidbody>();
		});

		StandIn.TriggerEnter(pad, bomb);

		// Checked as ≤ 0 rather than an exact value, since only the absence of a launch matters.
		Assert.True(rig.Get<CamoController>().movement.verticalSpeed <= 0);
		Assert.False(pad.GetComponent<Animation>().IsPlaying("MushroomBounce"));
	}

	// Lava launches the apple 20 units through its form's controller, screams in front of the
	// camera and costs it one life.
	[Theory]
	[InlineData(typeof(LavaBounceYellow), "Yellow", typeof(PlatformerController), typeof(Platformer_EnemyDestroyPlayer), typeof(AppleLife_Yellow))]
	[InlineData(typeof(LavaBounce), "Red", typeof(RedController), typeof(EnemyDestroyPlayer), typeof(AppleLife))]
	[InlineData(typeof(LavaBounceCamo), "Camo", typeof(CamoController), typeof(EnemyDestroyPlayer_Camo), typeof(AppleLife_Camo))]
	public void LavaLaunchesTheAppleAndCostsALife(Type lavaType, string form, Type controllerType, Type hitsType, Type lifeType)
	{
		GameObject lava = null;
		AudioClip scream = StandIn.Clip("scream", 1);
		// The lava is assigned inside the Wire call so the setup stays a single expression.
		Rig rig = Rig.Level(form, r => Rig.Wire((lava = Rig.Trigger("Lava")).AddComponent(lavaType), "appleScream", scream));

		StandIn.TriggerEnter(lava, rig.apple);
		// Single() also requires that exactly one clip was played at a point.
		Assert.Equal(scream, StandIn.ClipsAtPoint.Single().Key);
		Assert.Equal(new Vector3(0, 0, -15), StandIn.ClipsAtPoint.Single().Value);

		// A lava launch expects about 48.990, the speed for a 20-unit rise.
		Assert.Equal(Launch(20), (float)((dynamic)rig.apple.GetComponent(controllerType)).movement.verticalSpeed, 3);
		Assert.Equal(1, (int)((dynamic)rig.apple.GetComponent(hitsType)).hitCount);
		// hitCount is already 1 without a frame, but currentLife is only read after one more
		// frame.
		StandIn.Frame();
		// After one hit the apple is one below the three lives it starts with (0, 1 and 2 are the
		// heart indices in the life tests).
		Assert.Equal(2, (int)((dynamic)rig.apple.GetComponent(lifeType)).currentLife);
	}

	[Fact]
	public void LavaRoomPlatformsFallFreeWhenOneIsTouched()
	{
		GameObject[] platforms = null;
		Rig rig = Rig.Level("Red", r =>
		{
			platforms = Enumerable.Range(0, 7).Select(i => Rig.Make("LavaPlatform" + i)).ToArray();
			foreach (GameObject p in platforms)
			{
				p.AddComponent<BoxCollider>();
				// Kinematic bodies hold still until the shake script releases them.
				p.AddComponent<Rigidbody>().isKinematic = true;
				p.AddComponent<IceShake>();
			}
			LavaPlatformShake shake = r.apple.AddComponent<LavaPlatformShake>();
			shake.platform = platforms;
			shake.canMove = true;
			shake.weight = 50;
		});

		// The downward move onto platforms[2] stands for the apple landing on one platform.
		StandIn.ControllerHit(rig.apple, platforms[2], Vector3.down, Vector3.up);

		// Every one of the seven is freed, not only the touched one.
		Assert.All(platforms, p => Assert.False(p.GetComponent<Rigidbody>().isKinematic));
		Assert.Equal(-1f, platforms[2].GetComponent<Rigidbody>().velocity.y, 3);
		// Shaking stops only on the touched platform, while the others keep theirs enabled.
		Assert.False(platforms[2].GetComponent<IceShake>().enabled);
		Assert.True(platforms[3].GetComponent<IceShake>().enabled);
	}

	// The block is tagged "Danger", so the touch also costs a life with its hit freeze (job 27):
	// the block's one second of shaking counts in game time.
	[Fact]
	public void TouchedIceBlockShakesThenFallsThenVanishes()
	{
		GameObject block = null;
		Rig rig = Rig.Level("Red", r =>
		{
			r.apple.AddComponent<IceDropManager>();
			block = Rig.Make("IceBlock", "Danger");
			// Starting at y = 10 makes both the hold during shaking and the later fall measurable.
			block.transform.position = new Vector3(3, 10, 0);
			block.AddComponent<BoxCollider>();
			block.AddComponent<Rigidbody>().useGravity = false;
			// Shaking starts off, so the enabled check after the touch shows that the touch turned
			// it on.
			block.AddComponent<IceShake>().enabled = false;
			block.AddComponent<IceBlockDrop>();
		});

		float touched = Time.time;
		StandIn.ControllerHit(rig.apple, block, Vector3.right, Vector3.left);
		Assert.True(block.GetComponent<IceShake>().enabled);
		StandIn.Run(0.5f);
		// Halfway through the shake the block has moved to layer 16 but has not yet dropped.
		Assert.Equal(16, block.layer);
		Assert.InRange(block.transform.position.y, 9.9f, 10.1f);

		// Steps single frames until gravity turns on, so the time check below is accurate to one
		// frame.
		while (!block.GetComponent<Rigidbody>().useGravity)
			StandIn.Frame();
		// The 1 to 1.03 s window allows for the frame in which the drop lands.
		Assert.InRange(Time.time - touched, 1f, 1.03f);
		Assert.False(block.GetComponent<IceShake>().enabled);
		// The apple still stands on the falling block.
		StandIn.ControllerHit(rig.apple, block, Vector3.down, Vector3.up);
		Assert.False(block.GetComponent<IceShake>().enabled);
		// The block must disappear between 9.8 s and 10.1 s after gravity turns on, while it is
		// already below y = 0.
		StandIn.Run(9.8f);
		Assert.True(block.activeSelf);
		Assert.True(block.transform.position.y < 0);
		StandIn.Run(0.3f);
		Assert.False(block.activeSelf);
	}

	[Fact]
	public void SandPitKillsAndRespawnsThePlayerAndIgnoresARock()
	{
		GameObject sand = null, rock = null, dust = null;
		Rig rig = Rig.Level("Yellow", r =>
		{
			(sand = Rig.Trigger("Sand")).AddComponent<SandDeathTrigger>();
			rock = Rig.Make("Rock");
			rock.AddComponent<BoxCollider>();
			(dust = Rig.Make("SandDust")).AddComponent<DestroySandDust>();
		});
		// Moving the apple away from the origin makes the respawn to Vector3.zero visible.
		rig.apple.transform.position = new Vector3(50, 2, 0);

		StandIn.TriggerEnter(sand, rig.apple);
		// The rock entering the sand must neither count as a hit nor log an error.
		StandIn.TriggerEnter(sand, rock);

		Assert.Equal(1, rig.Get<Platformer_EnemyDestroyPlayer>().hitCount);
		Assert.Equal(Vector3.zero, rig.apple.transform.position);
		StandIn.Frame();
		Assert.Equal(2, rig.Get<AppleLife_Yellow>().currentLife);
		Assert.Empty(StandIn.Errors);
		StandIn.Run(4.9f);
		// Assert.True(dust) relies on UnityEngine.Object converting to false once destroyed, so
		// the dust goes between 4.9 s and 5.0 s.
		Assert.True(dust);
		StandIn.Run(0.1f);
		Assert.False(dust);
	}

	/// <summary>
	/// The tag sets how each crate is handled: "shake" crates are counted by smashes and "tntcrate"
	/// blows up a barrier.
	/// </summary>
	static GameObject Crate(string tag)
	{
		GameObject crate = Rig.Make("Crate", tag);
		crate.AddComponent<BoxCollider>();
		return crate;
	}

	// The stone apple smashes from a double jump when A is released and pressed again; that
	// Move runs into the crates below.
	static void Smash(Rig rig, params GameObject[] crates)
	{
		DoubleJump();
		// The frame between the double jump and the third tap is where A counts as released.
		StandIn.Frame();
		foreach (GameObject crate in crates)
			StandIn.HitOnNextMove(rig.apple, crate, Vector3.up);
		Tap("A");
	}

	// The stone apple's air smashes count the crates toward the bonus pad (job 22's counter).
	[Fact]
	public void SmashedCratesShowTheirCountAndTheTwentyFifthBringsTheJumpPad()
	{
		BonusCrateSmash bonus = null;
		Rig rig = Rig.Level("Stone", r =>
		{
			bonus = r.apple.AddComponent<BonusCrateSmash>();
			bonus.jumpPad = Rig.Make("BonusJumpPad");
			bonus.counterText = Rig.Label("counterText");
		});
		Assert.False(bonus.jumpPad.activeSelf);
		// Touching the powerup first powers the apple up before any smash.
		StandIn.HitOnNextMove(rig.apple, rig.powerup, Vector3.left);
		StandIn.Run(0.1f);

		Smash(rig, Crate("shake"));
		StandIn.Frame();
		Assert.Equal("1/25", bonus.counterTextVar.text);
		// About one second after a smash the counter text is blank again and canDisplay is off.
		StandIn.Run(1.02f);
		Assert.Equal("", bonus.counterTextVar.text);
		Assert.False(bonus.canDisplay);
		// The wait lets the display cycle finish before the next batch.
		StandIn.Run(1.02f);

		// Twenty-four more crates bring the count from 1 to 25.
		Smash(rig, Enumerable.Range(0, 24).Select(i => Crate("shake")).ToArray());
		StandIn.Frame();
		Assert.Equal("25/25", bonus.counterTextVar.text);
		// The jump pad appears between 0.9 s and 1.02 s after the twenty-fifth crate.
		StandIn.Run(0.9f);
		Assert.False(bonus.jumpPad.activeSelf);
		StandIn.Run(0.12f);
		Assert.True(bonus.jumpPad.activeSelf);
	}

	[Fact]
	public void PushedCratePlaysItsSoundOnlyWhileTheAppleMovesIntoIt()
	{
		GameObject crate = null;
		Rig rig = Rig.Level("Red", r =>
		{
			crate = Rig.Trigger("PushCrate");
			crate.AddComponent<AudioSource>().clip = StandIn.Clip("push", 1);
			crate.AddComponent<CratePushSound>();
		});
		AudioSource sound = crate.GetComponent<AudioSource>();

		// Standing against the crate without horizontal input stays silent.
		StandIn.TriggerStay(crate, rig.apple);
		Assert.False(sound.isPlaying);
		StandIn.Axis("Horizontal", 1);
		StandIn.Frame();
		StandIn.TriggerStay(crate, rig.apple);
		Assert.True(sound.isPlaying);
		// The clip lasts 1 s, so without a new stay it ends by 1.1 s, and the next stay starts it
		// again.
		StandIn.Run(1.1f);
		Assert.False(sound.isPlaying);
		StandIn.TriggerStay(crate, rig.apple);
		Assert.True(sound.isPlaying);
		// Leaving the crate stops the sound at once.
		StandIn.TriggerExit(crate, rig.apple);
		Assert.False(sound.isPlaying);
	}

	// The yellow form breaks a crate, a TNT crate blows up its barrier, and the loose planks are
	// pushed apart once, when their master plank is gone.
	[Fact]
	public void YellowBreaksCratesTntBlowsTheBarrierAndPlanksScatter()
	{
		GameObject crate = null, barrier = null, tnt = null, master = null;
		GameObject[] planks = null;
		AudioClip blast = StandIn.Clip("blast", 2);
		Rig rig = Rig.Level("Yellow", r =>
		{
			(crate = Rig.Trigger("Crate")).AddComponent<cratedestroy>();
			// The form needs a collider of its own to enter the crate's trigger.
			r.form.AddComponent<BoxCollider>();
			TNTDestroy tntDestroy = (barrier = Rig.Trigger("Barrier")).AddComponent<TNTDestroy>();
			tntDestroy.explosion = StandIn.Prefab("Explosion").transform;
			tntDestroy.explodeSound = blast;
			barrier.transform.position = new Vector3(7, 1, 0);
			tnt = Crate("tntcrate");
			master = Rig.Make("MasterPlank");
			planks = Enumerable.Range(0, 4).Select(i => Rig.Make("Plank" + i)).ToArray();
			foreach (GameObject p in planks)
				p.AddComponent<Rigidbody>().useGravity = false;
			PlankDestroy scatter = Rig.Make("Planks").AddComponent<PlankDestroy>();
			scatter.planks = planks;
			scatter.masterPlank = master;
		});

		StandIn.ControllerHit(rig.apple, rig.powerup, Vector3.right, Vector3.left);
		StandIn.TriggerEnter(crate, rig.form);
		StandIn.TriggerEnter(barrier, tnt);
		UnityEngine.Object.Destroy(master);
		// Destroy takes effect at the end of a frame, so the existence checks come after this
		// step.
		StandIn.Frame();
		Assert.False(crate);
		Assert.False(barrier);
		Assert.False(tnt);
		// The explosion prefab is spawned at the barrier's position, (7, 1, 0).
		Assert.Equal(new Vector3(7, 1, 0), GameObject.Find("Explosion(Clone)").transform.position);
		Assert.Equal(blast, StandIn.ClipsAtPoint.Single().Key);

		StandIn.Run(0.1f);
		Vector3[] v = planks.Select(p => p.GetComponent<Rigidbody>().velocity).ToArray();
		// Planks 0 to 2 fly up and out along +x, −x and −z, and plank 3 goes straight up.
		Assert.True(v[0].x > 0 && v[0].y > 0 && v[1].x < 0 && v[1].y > 0 && v[2].z < 0 && v[2].y > 0);
		Assert.True(v[3].y > 0 && v[3].x == 0);
		StandIn.Run(0.5f);
		// The velocity is unchanged 0.5 s later, so the planks were pushed only once and gravity
		// is off.
		Assert.Equal(v[0], planks[0].GetComponent<Rigidbody>().velocity);
	}

	/// <summary>
	/// Steps frames until within 0.01 s of the target, which avoids overshooting it by a whole
	/// frame.
	/// </summary>
	static void RunTo(float time)
	{
		while (Time.time < time - 0.01f)
			StandIn.Frame();
	}

	// A platform swings on a cosine from its start + range to start - range and back, at its speed
	// plus a random 0.01-0.2, on the plane z = 0.
	[Theory]
	[InlineData(typeof(moving_platform_controller), true, 4)]
	[InlineData(typeof(MovingTarget), true, 8)]
	[InlineData(typeof(MovingTarget), false, 4)]
	public void PlatformsSwingAcrossTheirRange(Type type, bool vertical, float range)
	{
		GameObject platform = null;
		Rig.Level("Red", r =>
		{
			platform = Rig.Make("Platform");
			platform.transform.position = new Vector3(10, 20, 3);
			Rig.Wire(platform.AddComponent(type), "isVertical", vertical);
		});
		float speed = (float)((dynamic)platform.GetComponent(type)).platformMoveSpeed;
		// The expected start has z = 0 even though the platform is placed at z = 3, because the
		// platform is kept on z = 0.
		Vector3 axis = vertical ? Vector3.up : Vector3.right, start = new Vector3(10, 20, 0);
		// The 0.11 to 0.3 range is the shown random 0.01 to 0.2 added to a base of 0.1.
		Assert.InRange(speed, 0.11f, 0.3f);
		Assert.Equal(16, platform.layer);

		// At time zero the cosine is 1, so the platform sits at start + range along its axis.
		Assert.Equal(start + axis * range, platform.transform.position);
		// One full swing takes 1/speed seconds; for example, at speed 0.2 it reaches −range at 2.5
		// s and +range again at 5 s.
		RunTo(0.5f / speed + 0.02f);
		Assert.Equal(-range, Vector3.Dot(platform.transform.position - start, axis), 1);
		RunTo(1f / speed + 0.02f);
		Assert.Equal(range, Vector3.Dot(platform.transform.position - start, axis), 1);
		Assert.Equal(0, platform.transform.position.z);
	}

	[Fact]
	public void CrusherRunsToItsEndPointAndBackOverItsDuration()
	{
		GameObject crusher = null;
		Rig.Level("Red", r =>
		{
			crusher = Rig.Make("Crusher");
			crusher.transform.position = new Vector3(400, 40, 0);
			crusher.AddComponent<Rigidbody>().isKinematic = true;
			crusher.AddComponent<smashingPlatform>();
		});

		RunTo(0.5f);
		// Halfway through the first second the crusher is at 37.5, halfway between 40 and its end
		// point at 35.
		Assert.Equal(37.5f, crusher.transform.position.y, 1);
		RunTo(1.02f);
		Assert.Equal(35f, crusher.transform.position.y, 3);
		RunTo(2.04f);
		// By about 2 s it has returned to its start height of 40.
		Assert.Equal(40f, crusher.transform.position.y, 3);
	}

	[Fact]
	public void WaypointBodyHeadsForEachWaypointInTurnAndLoops()
	{
		GameObject body = null;
		Transform[] points = null;
		Rig.Level("Red", r =>
		{
			body = Rig.Make("Mover");
			body.AddComponent<Rigidbody>().useGravity = false;
			points = new[] { Rig.Make("A").transform, Rig.Make("B").transform };
			points[0].position = new Vector3(10, 0, 0);
			points[1].position = new Vector3(10, 10, 0);
			body.AddComponent<waypoints>().waypoint = points;
		});

		// The body starts moving toward A at (10, 0, 0) at 5 units per second.
		Assert.Equal(new Vector3(5, 0, 0), body.GetComponent<Rigidbody>().velocity);
		RunTo(2.2f);
		// After 10 units at 5 per second it has reached A by 2.2 s and is now heading up toward B.
		Assert.True(body.GetComponent<Rigidbody>().velocity.y > 4.9f);
		RunTo(4.4f);
		// After reaching B it loops back toward A, so its velocity turns downward.
		Assert.True(body.GetComponent<Rigidbody>().velocity.y < -4.9f);
	}
}
