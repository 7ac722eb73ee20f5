/*
 * Scenes are built inside StandIn.Build, mostly around a Rig holding the apple, its life counter,
 * camera, music and powerup, then driven with simulated time and faked trigger and collision
 * events. Assertions read lives through dynamic, public fields of the boss scripts, Time.timeScale
 * and whether objects still exist, finding spawned instances by their "(Clone)" names.
 */
using System;
using UnityEngine;
using Xunit;
using static Rig;

// Jobs 35-38: explosion blasts, the King Worm, world-2 TNT, the witches.
public class BossTests : StandInTest
{
	/// <summary>
	/// Assigned inside each Build callback, so the test body can only read it after Build has
	/// returned.
	/// </summary>
	Rig rig;

	/// <summary>
	/// Each prefab gets a trigger sphere and a Rigidbody without gravity, so trigger and collision
	/// events can reach it and its instances stay where they were spawned; the given scripts are
	/// added after those.
	/// </summary>
	static GameObject Prefab(string name, params Type[] scripts)
	{
		GameObject prefab = StandIn.Prefab(name);
		prefab.AddComponent<SphereCollider>().isTrigger = true;
		prefab.AddComponent<Rigidbody>().useGravity = false;
		foreach (Type script in scripts)
			prefab.AddComponent(script);
		return prefab;
	}

	static GameObject Spawn(GameObject prefab, Vector3 at)
	{
		return UnityEngine.Object.Instantiate(prefab, at, Quaternion.identity);
	}

	// Job 35: a blast the player enters costs a life and is used up; one left alone is gone after
	// 0.5 s. The stone form shrugs off the stone blast.
	[Theory]
	[InlineData(typeof(BombHit), "Red", false, 2)]
	[InlineData(typeof(Explosion_Vampire), "Vampire", false, 2)]
	[InlineData(typeof(Explosion_Stone), "Stone", false, 2)]
	[InlineData(typeof(Explosion_Stone), "Stone", true, 3)]
	public void BlastsCostALifeUnlessTheStoneFormTakesThem(Type type, string form, bool powered, int lives)
	{
		GameObject blast = Prefab("Blast", type);
		StandIn.Build(() => rig = new Rig(form));
		StandIn.Frame();
		// The powerup hit switches the apple to the rig's form; only the Stone row does this, and
		// that form then keeps all 3 lives against the stone blast.
		if (powered)
			StandIn.ControllerHit(rig.apple, rig.powerup, Vector3.right, Vector3.left);
		GameObject near = Spawn(blast, Vector3.zero), far = Spawn(blast, new Vector3(30, 0, 0));
		StandIn.Frame();
		StandIn.TriggerEnter(near, rig.apple);
		Assert.Equal(type == typeof(BombHit), rig.red.GetComponent<Animation>().IsPlaying("AppleCollect"));
		// After 0.12 s the life is lost (3 to 2) and the near blast is destroyed, which the ==
		// null check sees; the far one survives until 0.52 s in total, matching the 0.5 s
		// lifetime.
		StandIn.Run(0.12f);
		Assert.Equal(lives, ((dynamic)rig.life).currentLife);
		Assert.True(near == null);
		Assert.True(far != null);
		StandIn.Run(0.4f);
		Assert.True(far == null);
	}

	// Job 36: the pop-up freezes the fight until Continue; bombs fall and explode; three stomps kill
	// the king; the end pop-up freezes again until Continue; then the green apple drops.
	[Fact]
	public void KingWormFallsAfterThreeStompsAndDropsTheGreenApple()
	{
		GameObject green = null, king = null, trigger = null, begin = null, end = null, go = null, done = null, resume = null;
		KingDeathTrigger death = null;
		StandIn.Build(() =>
		{
			rig = new Rig("Red");
			green = Make("GreenApple", "Finish");
			green.AddComponent<Rigidbody>().useGravity = false;
			king = Make("KingParent");
			king.AddComponent<BoxCollider>();
			king.AddComponent<Rigidbody>().useGravity = false;
			king.AddComponent<AudioSource>();
			KingFlightPath path = king.AddComponent<KingFlightPath>();
			// Slot 0 of the path stays null; the two points sit in slots 1 and 2.
			path.pathpoint = new[] { null, Make("KingPoint1").transform, Make("KingPoint2").transform };
			path.pathpoint[1].position = new Vector3(0, 10, 0);
			path.pathpoint[2].position = new Vector3(20, 10, 0);
			GameObject worm = Make("KingWorm", "kingWorm", king);
			worm.AddComponent<BoxCollider>();
			worm.AddComponent<Animation>();
			trigger = Make("KingTrigger", "Untagged", king);
			trigger.AddComponent<BoxCollider>().isTrigger = true;
			trigger.AddComponent<AudioSource>();
			death = trigger.AddComponent<KingDeathTrigger>();
			death.kingWorm = worm;
			death.kingParent = king;
			death.camera1 = rig.camera.GetComponent<Camera>();
			death.camera2 = Make("Camera2").AddComponent<Camera>();
			death.wormStarParticles = StandIn.Prefab("Stars").transform;
			death.bomb = Prefab("Bomb", typeof(BombKill)).transform;
			death.bomb.GetComponent<BombKill>().explosion = Prefab("Blast", typeof(BombHit)).transform;
			death.bombDropPoint = Make("DropPoint").transform;
			death.bombDropPoint.position = new Vector3(50, 20, 0);
			death.gameMusic = rig.music;
			Boss1UI ui = rig.apple.AddComponent<Boss1UI>();
			ui.beginUI = begin = Make("beginUI");
			ui.endUI = end = Make("endUI");
			ui.kingWormParent = king;
			ui.kingWorm = worm;
			go = Make("Continue", "Untagged", begin);
			go.AddComponent<ContinueButton>();
			done = Make("ContinueEnd", "Untagged", end);
			done.AddComponent<ContinueEndButton>();
			resume = Make("Resume");
			resume.AddComponent<ResumeGameButton>().pauseMenu = rig.pauseMenu;
		});
		// By 2.1 s the fight is frozen at a time scale of 0.0001 with the king already able to
		// move, and 1.1 s later the begin pop-up is up; Continue restores scale 1 and hides it.
		StandIn.Run(2.1f);
		Assert.Equal(0.0001f, Time.timeScale);
		Assert.True(king.GetComponent<KingFlightPath>().canMove);
		StandIn.Run(1.1f);
		Assert.True(begin.activeSelf);
		go.SendMessage("OnClick");
		StandIn.Frame();
		Assert.Equal(1, Time.timeScale);
		Assert.False(begin.activeSelf);
		// The GameController-tagged object pauses the game at scale 0 until Resume is clicked.
		GameObject.FindWithTag("GameController").SendMessage("OnClick");
		StandIn.Run(0.1f);
		Assert.Equal(0, Time.timeScale);
		resume.SendMessage("OnClick");
		StandIn.Run(4.2f);
		Assert.NotNull(GameObject.Find("Bomb(Clone)"));
		StandIn.Run(3);
		Assert.NotNull(GameObject.Find("Blast(Clone)"));

		for (int hit = 1; hit <= 3; hit++)
		{
			StandIn.TriggerEnter(trigger, rig.apple);
			// The first two stomps each wait 5.1 s and leave the king flying on camera1; the third
			// switches to camera2 and disables the flight path within 0.1 s.
			StandIn.Run(hit < 3 ? 5.1f : 0.1f);
			Assert.Equal(hit, death.hitCount);
			Assert.Equal(hit == 3, death.camera2.enabled);
			Assert.Equal(hit < 3, king.GetComponent<KingFlightPath>().enabled);
		}
		StandIn.Run(2);
		Assert.True(end.activeSelf);
		Assert.Equal(0.0001f, Time.timeScale);
		done.SendMessage("OnClick");
		StandIn.Frame();
		Assert.Equal(1, Time.timeScale);
		Assert.False(end.activeSelf);
		// The green apple stays inactive when the end pop-up closes and appears 2 s later, by
		// which time the king is hidden and the music has stopped.
		Assert.False(green.activeSelf);
		StandIn.Run(2);
		Assert.True(green.activeSelf);
		Assert.False(king.activeSelf);
		Assert.False(rig.music.GetComponent<AudioSource>().isPlaying);
	}

	// King Worm: after three laps of his path the king dives and laughs, and 2 s later flies on.
	[Fact]
	public void KingAttacksEveryThirdLap()
	{
		KingFlightPath king = null;
		StandIn.Build(() =>
		{
			king = Spawn(Prefab("King", typeof(AudioSource), typeof(KingFlightPath)), Vector3.zero).GetComponent<KingFlightPath>();
			king.kingLaugh = StandIn.Clip("kingLaugh", 1.5f);
			king.pathpoint = new[] { null, Make("P1").transform, Make("P2").transform };
			king.pathpoint[1].position = new Vector3(4, 0, 0);
			king.pathpoint[2].position = new Vector3(4, 4, 0);
		});
		king.SendMessage("CanMove");
		Until(() => king.attacking);
		Assert.True(king.GetComponent<AudioSource>().isPlaying);
		// The attack lasts about 2 s: by 2.02 s it has ended and the lap count is back to 0, while
		// the laugh clip started with the attack.
		StandIn.Run(2.02f);
		Assert.False(king.attacking);
		Assert.Equal(0, king.pathCount);
	}

	// Job 37 (and the presents and the witch's force ball): what hits them sets them off.
	[Theory]
	[InlineData(typeof(PresentBomb), "Untagged", 1f)]
	[InlineData(typeof(PresentExplode), "Untagged", 1f)]
	[InlineData(typeof(ForceBall), "Untagged", 1f)]
	[InlineData(typeof(TNTKingCactusDestroy), "Danger", 4f)]
	[InlineData(typeof(TNTKingCactusDestroy), "Untagged", -1f)]
	public void ExplosivesBlowUpOnImpact(Type type, string tag, float height)
	{
		// The height column is the expected y of the Boom clone, or -1 when none should appear and
		// the bomb should survive; TNT explodes only on a Danger-tagged hit, and then at y = 4
		// instead of the bomb's own y = 1.
		GameObject bomb = null, hit = null, boom = StandIn.Prefab("Boom");
		StandIn.Build(() =>
		{
			rig = new Rig("Red");
			Make("KingWorm", "kingWorm");
			hit = Make("Cactus", tag);
			hit.AddComponent<BoxCollider>();
			bomb = Spawn(Prefab("Bomb"), new Vector3(0, 1, 0));
			Component script = bomb.AddComponent(type);
			// The boom prefab is wired both as the Transform explosion and as the GameObject
			// forceBlast.
			Rig.Wire(script, "explosion", boom.transform);
			Rig.Wire(script, "forceBlast", boom);
		});
		StandIn.Frame();
		StandIn.CollisionEnter(bomb, hit);
		StandIn.Frame();
		Assert.Equal(height < 0, bomb != null);
		GameObject blast = GameObject.Find("Boom(Clone)");
		// With no clone, the -1 fallback matches the untagged TNT row, so one assertion covers
		// both outcomes.
		Assert.Equal(height, blast ? blast.transform.position.y : -1);
	}

	// A witch flying a loop of points from where she stands, with her animated model and worm.
	static T Witch<T>(params Vector3[] points) where T : Component
	{
		GameObject witch = Make("Witch");
		witch.AddComponent<Rigidbody>().useGravity = false;
		witch.AddComponent<AudioSource>();
		T script = witch.AddComponent<T>();
		// The path array has one more slot than there are points; slot 0 stays null and point i
		// goes to slot i + 1, assigned through dynamic because T does not declare the field.
		Rig.Wire(script, "pathpoint", new Transform[points.Length + 1]);
		for (int i = 0; i < points.Length; i++)
			(((dynamic)script).pathpoint[i + 1] = Make("Point" + i).transform).position = points[i];
		Rig.Wire(script, "animatedWitch", Make("WitchModel", "Untagged", witch));
		((dynamic)script).animatedWitch.AddComponent<Animation>();
		Rig.Wire(script, "lumbricus", Make("Lumbricus"));
		((dynamic)script).lumbricus.AddComponent<AudioSource>();
		return script;
	}

	// Job 38: after two laps the first witch throws a spinning ring, then a tornado that circles
	// its two points, hurts the player at most every 2 s and bursts after three laps.
	[Fact]
	public void FirstWitchThrowsARingThenATornado()
	{
		Witch1_Movement witch = null;
		StandIn.Build(() =>
		{
			rig = new Rig("Camo");
			Make("SnowBall", "snowBall").transform.position = new Vector3(30, 0, 0);
			Make("SnowMan", "snowMan").transform.position = new Vector3(30, 0, 30);
			witch = Witch<Witch1_Movement>(new Vector3(3, 0, 0), new Vector3(3, 3, 0));
			witch.tornadoSpawnPoint = witch.transform;
			witch.tornadoRing = StandIn.Prefab("Ring");
			witch.tornadoRing.AddComponent<TornadoRingRotate>();
			witch.tornado = Prefab("Tornado", typeof(TornadoMovement));
			witch.tornado.GetComponent<TornadoMovement>().pathpoint = new Transform[3];
			witch.tornado.GetComponent<TornadoMovement>().forceExplosion = StandIn.Prefab("Burst");
		});
		// Once the witch attacks she stands still, at zero velocity, and the ring she threw is in
		// the scene.
		Until(() => witch.attacking);
		GameObject ring = GameObject.Find("Ring(Clone)");
		Assert.Equal(Vector3.zero, witch.GetComponent<Rigidbody>().velocity);
		// In 0.5 s the ring turns to 100 degrees about y and there is no tornado yet; one appears
		// by 2.02 s after the attack began.
		StandIn.Run(0.5f);
		Assert.Equal(100, ring.transform.eulerAngles.y, 0);
		Assert.Null(GameObject.Find("Tornado(Clone)"));
		StandIn.Run(1.52f);
		GameObject tornado = GameObject.Find("Tornado(Clone)");
		// Two entries at the same moment cost one life (3 to 2); a third, 2.02 s later, costs
		// another, which shows the 2 s gap between hurts.
		StandIn.TriggerEnter(tornado, rig.apple);
		StandIn.TriggerEnter(tornado, rig.apple);
		Assert.Equal(2, ((dynamic)rig.life).currentLife);
		StandIn.Run(2.02f);
		StandIn.TriggerEnter(tornado, rig.apple);
		Assert.Equal(1, ((dynamic)rig.life).currentLife);
		Until(() => tornado == null);
		Assert.NotNull(GameObject.Find("Burst(Clone)"));
	}

	// After three laps the second witch fires a force ball, pushed once her 1.5 s shoot clip has
	// ended, then 3 s later launches the goo balls; the left one landing shows the checkered
	// platforms for 5 s.
	[Fact]
	public void SecondWitchFiresAForceBallThenTheGooBalls()
	{
		Witch2_Movement witch = null;
		GameObject floor = null;
		StandIn.Build(() =>
		{
			rig = new Rig("Red");
			floor = Make("Floor");
			floor.AddComponent<BoxCollider>();
			witch = Witch<Witch2_Movement>(new Vector3(3, 0, 0), new Vector3(3, 3, 0), new Vector3(0, 3, 0));
			witch.forceBallSpawnPoint = witch.transform;
			witch.forceBall = Prefab("Force");
			witch.gooBallMiddle = Goo(typeof(GreenGooBallMiddle), floor);
			witch.gooBallRight = Goo(typeof(GooBallRight), floor);
			witch.gooBallLeft = Goo(typeof(GooBallLeft), floor);
			StandIn.Clip(witch.animatedWitch.GetComponent<Animation>(), "forceBallShoot", 1.5f);
		});
		Until(() => witch.attacking);
		Assert.True(witch.animatedWitch.GetComponent<Animation>().IsPlaying("forceBallShoot"));
		Rigidbody force = GameObject.Find("Force(Clone)").GetComponent<Rigidbody>();
		// The force ball is still at rest at 1.4 s and moving at 10 by 1.52 s, so the push waits
		// for the 1.5 s shoot clip.
		StandIn.Run(1.4f);
		Assert.Equal(0, force.velocity.magnitude);
		StandIn.Run(0.12f);
		Assert.Equal(10, force.velocity.magnitude, 3);
		GooBallLeft left = witch.gooBallLeft.GetComponent<GooBallLeft>();
		// All three goo balls are armed together; one frame later the left one has launched,
		// clearing its flag, and each ball is rising.
		Until(() => left.canGoo);
		Assert.True(witch.gooBallMiddle.GetComponent<GreenGooBallMiddle>().canGoo2);
		Assert.True(witch.gooBallRight.GetComponent<GooBallRight>().canGoo);
		StandIn.Frame();
		Assert.False(left.canGoo);
		foreach (GameObject ball in new[] { witch.gooBallMiddle, witch.gooBallRight, witch.gooBallLeft })
			Assert.True(ball.GetComponent<Rigidbody>().velocity.y > 0);
		// The left ball landing on the floor shows the checkered platforms and spawns a green
		// pumpkin; the platforms hide again after 5.1 s.
		StandIn.TriggerEnter(witch.gooBallLeft, floor);
		Assert.True(left.checkeredPlatforms.activeSelf);
		Assert.NotNull(GameObject.Find("Pumpkin(Clone)"));
		StandIn.Run(5.1f);
		Assert.False(left.checkeredPlatforms.activeSelf);
	}

	/// <summary>
	/// A goo ball is a kinematic trigger with a Renderer and a Drip child carrying a
	/// ParticleEmitter; the same four fields are wired whichever goo script is added.
	/// </summary>
	static GameObject Goo(Type type, GameObject floor)
	{
		GameObject ball = Make(type.Name);
		ball.AddComponent<SphereCollider>().isTrigger = true;
		ball.AddComponent<Rigidbody>().isKinematic = true;
		ball.AddComponent<Renderer>();
		Make("Drip", "Untagged", ball).AddComponent<ParticleEmitter>();
		Component script = ball.AddComponent(type);
		Rig.Wire(script, "floor", floor);
		Rig.Wire(script, "greenPumpkin", StandIn.Prefab("Pumpkin"));
		Rig.Wire(script, "greenMushroom", StandIn.Prefab("Mushroom"));
		Rig.Wire(script, "checkeredPlatforms", Make("Checkered"));
		return ball;
	}
}
