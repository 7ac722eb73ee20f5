/*
 * Builds single enemies and projectiles in scenes made through StandIn.Build, then steps time and
 * raises triggers to check how each one behaves. Enemy assembles a body with the components the
 * behaviours read and wires a fixed list of named parts into the patrol. Stomp adds a trigger zone
 * above that body and fills the trigger's fields by type, and FormOf picks the rig's form from a
 * trigger's name. Shots are counted through the Bullet tag that the constructor puts on the shared
 * bullet prefab. Explosions are detected by the name Unity gives an instantiated Stars prefab.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using static Rig;

// Jobs 30-34: stomping enemies, waypoint patrols, player-seeking enemies, shooters and their
// projectiles, snowmen.
public class EnemyTests : StandInTest
{
	Rig rig;
	/// <summary>
	/// Built again for every test, since xUnit makes a new instance of the class per test.
	/// </summary>
	readonly GameObject stars = StandIn.Prefab("Stars"), bullet = StandIn.Prefab("Bullet");

	public EnemyTests()
	{
		// Every copy made from the prefab carries this tag, which is what Bullets counts. Gravity
		// is off so shots keep the velocity their shooter gives them.
		bullet.tag = "Bullet";
		bullet.AddComponent<Rigidbody>().useGravity = false;
	}

	/// <summary>
	/// Searches the scene on every read, so each assertion sees the bullets active at that moment.
	/// </summary>
	static GameObject[] Bullets
	{
		get { return GameObject.FindGameObjectsWithTag("Bullet"); }
	}

	// An enemy as the levels hold it: a body with its sound and animation, a model child, and its
	// patrol armed with the parts the patrol reads.
	GameObject Enemy(Type patrol, Vector3 at)
	{
		// Tagged EnemySpider, with a child Model tagged spider that carries its own Animation. The
		// spider death checks look at that child.
		GameObject enemy = Make("Enemy", "EnemySpider");
		Make("Model", "spider", enemy).AddComponent<Animation>();
		enemy.transform.position = at;
		enemy.AddComponent<Rigidbody>().useGravity = false;
		enemy.AddComponent<CharacterController>();
		enemy.AddComponent<AudioSource>();
		enemy.AddComponent<Animation>();
		// With no patrol the body comes back bare, as the reindeer uses it.
		if (patrol == null)
			return enemy;
		Component script = enemy.AddComponent(patrol);
		// Every patrol type is given the same list of names. Names ending in Mesh get a fresh
		// object each; the rest point back at the enemy itself.
		foreach (string part in new[] { "pirateWorm", "animatedPumpkin", "elf", "cactus", "firePoint", "blueMesh", "normalMesh" })
			Rig.Wire(script, part, part.EndsWith("Mesh") ? Make(part) : enemy);
		GameObject fire = Make("Fire");
		fire.AddComponent<Renderer>();
		Rig.Wire(script, "fireParticle", fire);
		// A one-slot path with a null entry; tests that need a route replace it.
		Rig.Wire(script, "pathpoint", new Transform[1]);
		Rig.Wire(script, "explosion", stars.transform);
		// Acid and bullets both use the tagged bullet prefab, so shots of either kind show up in
		// Bullets.
		Rig.Wire(script, "acid", bullet.transform);
		Rig.Wire(script, "bullet", bullet.transform);
		// The target is whichever object carries the Parent tag once the rig is built.
		Rig.Wire(script, "target", GameObject.FindWithTag("Parent").transform);
		return enemy;
	}

	// The trigger zone on top of an enemy, its enemy fields on the enemy, its particles the stars.
	GameObject Stomp(GameObject enemy, Type trigger)
	{
		// Placed 2 units above the enemy as its child, so it moves with the body.
		GameObject stomp = Make("Stomp", "Untagged", enemy);
		stomp.transform.localPosition = new Vector3(0, 2, 0);
		stomp.AddComponent<BoxCollider>().isTrigger = true;
		Component script = stomp.AddComponent(trigger);
		// Each public GameObject field of the trigger gets the enemy, and each public Transform
		// field gets the stars. One loop therefore serves triggers whose fields have different
		// names.
		foreach (FieldInfo f in trigger.GetFields())
			if (f.FieldType == typeof(GameObject))
				f.SetValue(script, enemy);
			else if (f.FieldType == typeof(Transform))
				f.SetValue(script, stars.transform);
		return stomp;
	}

	// The form a trigger's name picks ("RedWorm" names the enemy, not the red form).
	static string FormOf(Type trigger)
	{
		// Takes the first entry of Rig.Forms, past its first two, that appears in the trigger's
		// name. If none matches, a name containing Platformer gives Yellow and any other name
		// gives Red.
		string form = Rig.Forms.Skip(2).FirstOrDefault(f => trigger.Name.Contains(f));
		return form ?? (trigger.Name.Contains("Platformer") ? "Yellow" : "Red");
	}

	// Job 30: every stomp trigger, in the form its suffix names.
	[Theory]
	[InlineData(typeof(WormDeathTrigger), typeof(WormPatrol), "wormdie", 1f)]
	[InlineData(typeof(WormDeathTrigger_Camo), typeof(WormPatrol), "wormdie", 1f)]
	[InlineData(typeof(WormDeathTrigger_Pink), typeof(WormPatrol), "wormdie", 1f)]
	[InlineData(typeof(WormDeathTrigger_Stone), typeof(WormPatrol), "wormdie", 1f)]
	[InlineData(typeof(WormDeathTrigger_Vampire), typeof(WormPatrol), "wormdie", 1f)]
	[InlineData(typeof(Platformer_WormDeathTrigger), typeof(WormPatrol), "wormdie", 1f)]
	[InlineData(typeof(Dash_WormDeathTrigger), typeof(WormPatrol), "wormdie", 1f)]
	[InlineData(typeof(RedWormDeathTrigger), typeof(RedWormPatrol), "wormdie", 1f)]
	[InlineData(typeof(RedWormDeathTrigger_Camo), typeof(RedWormPatrol), "wormdie", 1f)]
	[InlineData(typeof(RedWormDeathTrigger_Platformer), typeof(RedWormPatrol), "wormdie", 1f)]
	[InlineData(typeof(RedWormDeathTrigger_Stone), typeof(RedWormPatrol), "wormdie", 1f)]
	[InlineData(typeof(RedWormDeathTrigger_Vampire), typeof(RedWormPatrol), "wormdie", 1f)]
	[InlineData(typeof(FlyingWormDeathTrigger), null, "BookDeath", 1f)]
	[InlineData(typeof(FlyingWormDeathTrigger_Camo), null, "BookDeath", 1f)]
	[InlineData(typeof(FlyingWormDeathTrigger_Pink), null, "BookDeath", 1f)]
	[InlineData(typeof(FlyingWormDeathTrigger_Platformer), null, "BookDeath", 1f)]
	[InlineData(typeof(FlyingWormDeathTrigger_Stone), null, "BookDeath", 1f)]
	[InlineData(typeof(PirateWormDeathTrigger), typeof(PirateWormPatrol), "PirateDeath", 0.7f)]
	[InlineData(typeof(PirateWormDeathTrigger_Camo), typeof(PirateWormPatrol), "PirateDeath", 0.7f)]
	[InlineData(typeof(PirateWormDeathTrigger_Platformer), typeof(PirateWormPatrol), "PirateDeath", 0.7f)]
	[InlineData(typeof(PirateWormDeathTrigger_Stone), typeof(PirateWormPatrol), "PirateDeath", 1f)]
	[InlineData(typeof(ChefWormDeathTrigger), null, "chef_die", 1f)]
	[InlineData(typeof(ChefWormDeathTrigger_Camo), null, "chef_die", 1f)]
	[InlineData(typeof(ChefWormDeathTrigger_Pink), null, "chef_die", 1f)]
	[InlineData(typeof(ChefWormDeathTrigger_Vampire), null, "chef_die", 1f)]
	[InlineData(typeof(Chef_Worm_Death_Trigger_Platformer), null, "chef_die", 1f)]
	[InlineData(typeof(IceWormDeathTrigger), typeof(IceWormPatrol), "wormdie", 1f)]
	[InlineData(typeof(IceWormDeathTrigger_Camo), typeof(IceWormPatrol), "wormdie", 1f)]
	[InlineData(typeof(SnowmanDeathTrigger), null, "SnowManDie", 1f)]
	[InlineData(typeof(SnowmanDeathTrigger_Camo), null, "SnowManDie", 1f)]
	[InlineData(typeof(HandDeathTrigger_Camo), typeof(HandPatrol), "HandDeath", 1f)]
	[InlineData(typeof(HandDeathTrigger_Pink), typeof(HandPatrol), "HandDeath", 1f)]
	[InlineData(typeof(HandDeathTrigger_Vampire), typeof(HandPatrol), "HandDeath", 1f)]
	[InlineData(typeof(PumpkinDeathTrigger), typeof(PumpkinPatrol), "PumpkinJump", 2f)]
	[InlineData(typeof(PumpkinDeathTrigger_Vampire), typeof(PumpkinPatrol), "PumpkinJump", 2f)]
	[InlineData(typeof(SpiderDeathTrigger), typeof(turretIA), "spiderDeath", 1f)]
	[InlineData(typeof(Platformer_SpiderDeathTrigger), typeof(turretIA), "spiderDeath", 1f)]
	public void StompingAnEnemyBouncesThePlayerAndPopsTheEnemy(Type trigger, Type patrol, string clip, float wait)
	{
		GameObject enemy = null, stomp = null;
		StandIn.Build(() =>
		{
			rig = new Rig(FormOf(trigger));
			enemy = Enemy(patrol, new Vector3(10, 0, 0));
			stomp = Stomp(enemy, trigger);
		});
		// Waits until the scene runs at normal speed before placing the apple 3 units up and
		// letting it fall for one frame.
		Until(() => Time.timeScale == 1 && Time.frameCount > 0);
		rig.apple.transform.position = new Vector3(0, 3, 0);
		StandIn.Frame();
		float falling = rig.apple.transform.position.y;
		// The trigger is raised from the stomp zone, with the apple as the other collider.
		StandIn.TriggerEnter(stomp, rig.apple);

		// Spiders animate their Model child. For the pumpkin the check is that its attack distance
		// drops to 0.01; any other patrol must be switched off.
		Behaviour moving = patrol == null ? null : (Behaviour)enemy.GetComponent(patrol);
		GameObject animated = trigger.Name.Contains("Spider") ? GameObject.FindWithTag("spider") : enemy;
		Assert.True(animated.GetComponent<Animation>().IsPlaying(clip));
		Assert.False(rig.damage.enabled);
		if (moving is PumpkinPatrol)
			Assert.Equal(0.01f, ((PumpkinPatrol)moving).attackDistance);
		else if (moving)
			Assert.False(moving.enabled);
		StandIn.Run(0.1f);
		Assert.True(rig.apple.transform.position.y > falling);
		// Stars appear about wait seconds after the stomp. For a pirate worm (0.7) there are none
		// at 0.66 s and stars at 0.72 s. By then the enemy is destroyed or inactive and damage is
		// back on.
		StandIn.Run(wait - 0.14f);
		Assert.Null(GameObject.Find("Stars(Clone)"));
		StandIn.Run(0.06f);
		Assert.NotNull(GameObject.Find("Stars(Clone)"));
		// enemy && covers an enemy that was destroyed rather than deactivated.
		Assert.False(enemy && enemy.activeSelf);
		Assert.True(rig.damage.enabled);
		// On the Dash course a worm stomp puts 100 on the score label.
		if (trigger == typeof(Dash_WormDeathTrigger))
			Assert.Equal("100", rig.Get<DashScore>().scoreLabel.GetComponent<UILabel>().text);
	}

	// With two spiders in the level, the stomped one dies and the other keeps on.
	[Theory]
	[InlineData(typeof(SpiderDeathTrigger))]
	[InlineData(typeof(Platformer_SpiderDeathTrigger))]
	public void StompingOneOfTwoSpidersPopsTheOneStomped(Type trigger)
	{
		GameObject first = null, second = null, stomp = null;
		StandIn.Build(() =>
		{
			rig = new Rig(FormOf(trigger));
			first = Enemy(typeof(turretIA), new Vector3(10, 0, 0));
			// Only the second spider's zone is stomped. The first must keep its turretIA running
			// and never play the death clip.
			Stomp(first, trigger);
			second = Enemy(typeof(turretIA), new Vector3(20, 0, 0));
			stomp = Stomp(second, trigger);
		});
		StandIn.Frame();
		StandIn.TriggerEnter(stomp, rig.apple);
		Assert.True(second.transform.Find("Model").GetComponent<Animation>().IsPlaying("spiderDeath"));
		Assert.False(first.transform.Find("Model").GetComponent<Animation>().IsPlaying("spiderDeath"));
		Assert.True(first.GetComponent<turretIA>().enabled);
		StandIn.Run(1.1f);
		Assert.False(second.activeSelf);
		Assert.True(first.activeSelf);
	}

	[Fact]
	public void StompingTheElfPopsItAtOnceAndTheReindeerIsSolidOnlyNearThePlayer()
	{
		GameObject elf = null, stomp = null, reindeer = null;
		StandIn.Build(() =>
		{
			rig = new Rig("Red");
			elf = Enemy(typeof(ElfPatrol), new Vector3(10, 0, 0));
			stomp = Stomp(elf, typeof(ElfWormDeathTrigger));
			// A bare body at x = -5 gets the reindeer trigger; the zone returned is the one
			// checked for solidity.
			reindeer = Stomp(Enemy(null, new Vector3(-5, 0, 0)), typeof(ReindeerDeathTrigger));
		});
		StandIn.Frame();
		StandIn.TriggerEnter(stomp, rig.apple);
		Assert.False(elf.GetComponent<ElfPatrol>().enabled);
		Assert.NotNull(GameObject.Find("Stars(Clone)"));
		Assert.True(reindeer.GetComponent<Collider>().isTrigger);
		// At x = -4 the apple is one unit from the reindeer, which makes its zone solid within a
		// frame. By then the stomped elf has been destroyed.
		rig.apple.transform.position = new Vector3(-4, 0, 0);
		StandIn.Frame();
		Assert.True(elf == null);
		Assert.False(reindeer.GetComponent<Collider>().isTrigger);
	}

	// Job 31: the patrols turn to the next waypoint, walk to it at their speed, then loop.
	[Theory]
	[InlineData(typeof(WormPatrol), 5f)]
	[InlineData(typeof(FlyingWormPatrol), 5f)]
	[InlineData(typeof(IceWormPatrol), 5f)]
	[InlineData(typeof(HandPatrol), 25f)]
	[InlineData(typeof(RedWormPatrolTest), 5f)]
	[InlineData(typeof(FlamingMustacheWander), 5f)]
	[InlineData(typeof(FlamingMustacheWanderFlat), 5f)]
	public void PatrolsWalkToEachWaypointAndLoop(Type type, float speed)
	{
		// dynamic lets one body read pathpoint, currentPathPoint and player on every patrol type
		// listed.
		dynamic patrol = null;
		StandIn.Build(() =>
		{
			rig = new Rig("Red");
			patrol = Enemy(type, Vector3.zero).GetComponent(type);
			// Slot 0 stays null, and slot 1 is a waypoint 10 units along +x from the enemy at the
			// origin.
			patrol.pathpoint = new[] { null, Make("Waypoint").transform };
			patrol.pathpoint[1].position = new Vector3(10, 0, 0);
			Rig.Wire(patrol, "player", rig.apple.transform);
		});
		// For the first 0.1 s the body is still. By 1.2 s it moves along +x at the patrol's speed:
		// 5 for most, 25 for the hand.
		StandIn.Run(0.1f);
		Rigidbody body = patrol.GetComponent<Rigidbody>();
		Assert.Equal(0, ((Vector3)body.velocity).magnitude, 3);
		StandIn.Run(1.1f);
		Assert.Equal(speed, body.velocity.x, 3);
		// When the index leaves 1 the body is at x ≥ 9. One frame later the index has wrapped to
		// 0.
		Until(() => patrol.currentPathPoint != 1);
		Assert.True(body.position.x >= 9);
		StandIn.Frame();
		Assert.Equal(0, patrol.currentPathPoint);
	}

	// The hand's loop leads back to where it stood at load.
	[Fact]
	public void HandLoopsBackToWhereItStarted()
	{
		HandPatrol hand = null;
		StandIn.Build(() =>
		{
			rig = new Rig("Red");
			hand = Enemy(typeof(HandPatrol), Vector3.zero).GetComponent<HandPatrol>();
			hand.pathpoint = new[] { null, Make("Waypoint").transform };
			hand.pathpoint[1].position = new Vector3(10, 0, 0);
		});
		// Index 2 is past the end of the two-slot path. From there the hand heads back below x =
		// 1, near its start at the origin.
		Until(() => hand.currentPathPoint == 2);
		Until(() => hand.transform.position.x < 1);
	}

	// The hand laughs again once its laugh has ended and 3 s have passed.
	[Fact]
	public void HandLaughsAgainOnceItsLaughHasEnded()
	{
		HandPatrol hand = null;
		StandIn.Build(() =>
		{
			rig = new Rig("Red");
			hand = Enemy(typeof(HandPatrol), Vector3.zero).GetComponent<HandPatrol>();
			hand.pathpoint = new[] { null, Make("Waypoint").transform };
			// A 1 s laugh plays after the first frame and is over 1.1 s later. It plays again 2 s
			// after that.
			hand.handLaugh = StandIn.Clip("handLaugh", 1);
		});
		StandIn.Frame();
		AudioSource laugh = hand.GetComponent<AudioSource>();
		Assert.True(laugh.isPlaying);
		StandIn.Run(1.1f);
		Assert.False(laugh.isPlaying);
		StandIn.Run(2);
		Assert.True(laugh.isPlaying);
	}

	// RedWormPatrolTest with searchPlayer: chases a player in view, and walks on past its last
	// waypoint back to where it started when the player is out of view.
	[Fact]
	public void SearchingRedWormChasesThePlayerInViewAndLoopsItsPath()
	{
		RedWormPatrolTest worm = null;
		StandIn.Build(() =>
		{
			rig = new Rig("Red");
			worm = (RedWormPatrolTest)Enemy(typeof(RedWormPatrolTest), new Vector3(0, 0, 0)).GetComponent(typeof(RedWormPatrolTest));
			worm.pathpoint = new[] { null, Make("Waypoint").transform };
			// The waypoint is 4 units along +z, and the player stands 3 along x and 3 along z from
			// the worm.
			worm.pathpoint[1].position = new Vector3(0, 0, 4);
			worm.player = Make("Player").transform;
			worm.player.position = new Vector3(3, 0, 3);
			worm.searchPlayer = true;
		});
		StandIn.Run(0.1f);
		// The first move heads straight at the player at speed 5: (3, 0, 3) normalized times 5,
		// about (3.54, 0, 3.54).
		Assert.Equal(0, (worm.GetComponent<Rigidbody>().velocity - new Vector3(3, 0, 3).normalized * 5).magnitude, 3);
		// With the player 100 units away, the worm goes past z = 3 toward its waypoint and then
		// comes back below z = 1.
		worm.player.position = new Vector3(100, 0, 0);
		Until(() => worm.transform.position.z > 3);
		Until(() => worm.transform.position.z < 1);
	}

	[Fact]
	public void MustachePassingAWaypointJumpsAndTheIntroWormPatrolsForTenSeconds()
	{
		GameObject mustache = null, point = null, king = null;
		StandIn.Build(() =>
		{
			rig = new Rig("Red");
			mustache = Enemy(typeof(FlamingMustacheWander), Vector3.zero);
			point = Make("Waypoint");
			point.AddComponent<AudioSource>();
			// The waypoint holds the mustache it reacts to. The mustache entering it plays the
			// jump and a single one-shot on the waypoint's source.
			point.AddComponent<FlamingMustachePathpoint>().mustache = mustache;
			king = Enemy(typeof(WormPatrol), new Vector3(50, 0, 0));
			// The king's patrol is off after the first frame. 13 s on it runs with its 2 s clip
			// playing, and 10 s after that the king is inactive.
			king.AddComponent<WormIntro>();
			king.GetComponent<AudioSource>().clip = StandIn.Clip("kingAwake", 2);
		});
		StandIn.TriggerEnter(point, mustache);
		Assert.True(mustache.GetComponent<Animation>().IsPlaying("MustacheJump"));
		Assert.Single(StandIn.OneShots(point.GetComponent<AudioSource>()));
		StandIn.Frame();
		Assert.False(king.GetComponent<WormPatrol>().enabled);
		StandIn.Run(13);
		Assert.True(king.GetComponent<WormPatrol>().enabled);
		Assert.True(king.GetComponent<AudioSource>().isPlaying);
		StandIn.Run(10);
		Assert.False(king.activeSelf);
	}

	// Job 32: a ghost wakes once the player comes within 40, dives at a player below it, and
	// turns solid within 10.
	[Theory]
	[InlineData(typeof(GhostPatrolActive), typeof(GhostWormPatrol))]
	[InlineData(typeof(GhostPatrolActive_Blue), typeof(GhostWormPatrol_Blue))]
	[InlineData(typeof(GhostPatrolActive_Camo), typeof(GhostWormPatrol_Camo))]
	public void GhostsWakeNearThePlayerAndDiveAtIt(Type waker, Type chase)
	{
		GameObject ghost = null;
		StandIn.Build(() =>
		{
			rig = new Rig("Red");
			// The ghost starts at (50, 10, 0). The apple at (20, 0, 0) is about 31.6 away, inside
			// 40, so the chase patrol is on within 0.04 s and moving at 10 as a trigger.
			ghost = Enemy(waker, new Vector3(50, 10, 0));
			Rig.Wire(ghost.GetComponent(waker), "player", rig.apple.transform);
			Rig.Wire(ghost.AddComponent(chase), "player", rig.apple.transform);
		});
		Behaviour patrol = (Behaviour)ghost.GetComponent(chase);
		StandIn.Frame();
		Assert.False(patrol.enabled);
		rig.apple.transform.position = new Vector3(20, 0, 0);
		StandIn.Run(0.04f);
		Assert.True(patrol.enabled);
		Assert.Equal(10, ghost.GetComponent<Rigidbody>().velocity.magnitude, 3);
		Assert.True(ghost.GetComponent<Collider>().isTrigger);
		// At (3, -3, 0) from the ghost, the apple is about 4.24 away and below it, so the collider
		// turns solid. Sending the apple 500 away does not switch the chase back off.
		rig.apple.transform.position = ghost.transform.position + new Vector3(3, -3, 0);
		StandIn.Frame();
		Assert.False(ghost.GetComponent<Collider>().isTrigger);
		rig.apple.transform.position = new Vector3(500, 0, 0);
		StandIn.Frame();
		Assert.True(patrol.enabled);
	}

	[Fact]
	public void PumpkinChargesThePlayerThenExplodes()
	{
		PumpkinPatrol pumpkin = null;
		StandIn.Build(() =>
		{
			rig = new Rig("Red");
			// Within 0.04 s the attack distance is 100, and the fire and the attack animation are
			// on. A second later the pumpkin charges at 10 along -x, and by 5.04 s it is gone,
			// leaving a star explosion.
			pumpkin = (PumpkinPatrol)Enemy(typeof(PumpkinPatrol), new Vector3(3, 0, 0)).GetComponent(typeof(PumpkinPatrol));
		});
		StandIn.Run(0.04f);
		Assert.Equal(100, pumpkin.attackDistance);
		Assert.True(pumpkin.fireParticle.GetComponent<Renderer>().enabled);
		Assert.True(pumpkin.animatedPumpkin.GetComponent<Animation>().IsPlaying("PumpkinAttack"));
		StandIn.Run(1);
		Assert.Equal(new Vector3(-10, 0, 0), pumpkin.GetComponent<Rigidbody>().velocity);
		StandIn.Run(4);
		Assert.False(pumpkin.gameObject.activeSelf);
		Assert.NotNull(GameObject.Find("Stars(Clone)"));
	}

	// The worm walks at the player within 30 units, the skeleton runs at it from anywhere, and the
	// pirate strikes within 30 and idles farther away.
	[Fact]
	public void ChasersHeadForThePlayerInRange()
	{
		GameObject worm = null, skeleton = null, pirate = null, farWorm = null, farPirate = null;
		StandIn.Build(() =>
		{
			rig = new Rig("Red");
			// The near worm at x = 20 ends at 13–14 after 1.1 s, about 6–7 units walked, while the
			// one at -40 stays put. The skeleton 100 back moves along +z at 6.
			worm = Enemy(typeof(RedWormPatrol), new Vector3(20, 0, 0));
			farWorm = Enemy(typeof(RedWormPatrol), new Vector3(-40, 0, 0));
			skeleton = Enemy(typeof(SkeletonPatrol), new Vector3(0, 5, -100));
			// The near pirate faces within 90° of +x while striking; the one 40 away idles.
			pirate = Enemy(typeof(PirateWormPatrol), new Vector3(-20, 0, 0));
			farPirate = Enemy(typeof(PirateWormPatrol), new Vector3(0, 0, -40));
		});
		StandIn.Run(1.1f);
		Assert.InRange(worm.transform.position.x, 13, 14);
		Assert.Equal(-40, farWorm.transform.position.x, 3);
		Assert.Equal(new Vector3(0, 0, 6), skeleton.GetComponent<Rigidbody>().velocity);
		Assert.True(pirate.GetComponent<Animation>().IsPlaying("PirateStrike"));
		Assert.True(Vector3.Angle(pirate.transform.forward, Vector3.right) < 90);
		Assert.True(farPirate.GetComponent<Animation>().IsPlaying("PirateIdle"));
	}

	// Job 33: the cannon fires in odd whole seconds, once a second; its ball kills the player.
	[Fact]
	public void CannonFiresInOddSecondsAndItsBallCostsALife()
	{
		CannonShoot cannon = null;
		StandIn.Build(() =>
		{
			rig = new Rig("Red");
			// The cannon fires from its own transform. Its ball is the tagged bullet, given a
			// trigger sphere and the Canonball script.
			cannon = Enemy(typeof(CannonShoot), new Vector3(0, 0, -30)).GetComponent<CannonShoot>();
			cannon.firePoint = cannon.transform;
			cannon.cannonBall = bullet.transform;
			bullet.AddComponent<SphereCollider>().isTrigger = true;
			bullet.AddComponent<Canonball>();
		});
		// One ball by 1.22 s, moving at 20 along +z. Still one at 1.72 and 2.52 s, and two by 3.12
		// s.
		StandIn.Run(1.22f);
		Assert.Single(Bullets);
		Assert.Equal(new Vector3(0, 0, 20), Bullets[0].GetComponent<Rigidbody>().velocity);
		StandIn.Run(0.5f);
		Assert.Single(Bullets);
		StandIn.Run(0.8f);
		Assert.Single(Bullets);
		StandIn.Run(0.6f);
		Assert.Equal(2, Bullets.Length);
		// One ball entering the apple is gone by the next frame, leaving one, and the life drops
		// to 2.
		StandIn.TriggerEnter(Bullets[0], rig.apple);
		StandIn.Frame();
		Assert.Single(Bullets);
		Assert.Equal(2, ((dynamic)rig.life).currentLife);
	}

	// The fixed, tracking and spinning turrets fire one bullet from each muzzle, one volley a
	// second, while the target is within 15 units.
	[Theory]
	[InlineData(typeof(fixTurretIA), 9)]
	[InlineData(typeof(turretIA2), 2)]
	[InlineData(typeof(rotativeTurret), 4)]
	public void TurretsFireAVolleyFromEachMuzzleOnceASecond(Type type, int muzzles)
	{
		GameObject turret = null;
		StandIn.Build(() =>
		{
			rig = new Rig("Red");
			turret = Enemy(type, new Vector3(10, 0, 0));
			// The apple and the tagged bullet are wired under the names these turrets use. The
			// muzzles are children named depart, depart2, depart3 and so on, each one unit higher
			// than the last.
			Rig.Wire(turret.GetComponent(type), "cible", rig.apple.transform);
			Rig.Wire(turret.GetComponent(type), "balle", bullet.transform);
			for (int i = 1; i <= muzzles; i++)
				Make(i == 1 ? "depart" : "depart" + i, "Untagged", turret).transform.localPosition = new Vector3(0, i, 0);
		});
		// At 1.02 s there is one bullet at each muzzle height 1..n. There are no more by 1.92 s
		// and a second volley by 2.02 s. Moving the apple to x = -10, 20 from the turret and so
		// past 15, stops any further volley.
		StandIn.Run(1.02f);
		Assert.Equal(Enumerable.Range(1, muzzles).Select(i => (float)i), Bullets.Select(b => b.transform.position.y).OrderBy(y => y));
		StandIn.Run(0.9f);
		Assert.Equal(muzzles, Bullets.Length);
		StandIn.Run(0.1f);
		Assert.Equal(2 * muzzles, Bullets.Length);
		rig.apple.transform.position = new Vector3(-10, 0, 0);
		StandIn.Run(1);
		Assert.Equal(2 * muzzles, Bullets.Length);
	}

	// The turret, the cactus and the elf turn to a target in range and fire after their delay.
	[Theory]
	[InlineData(typeof(turretIA), 0.5f, 36f)]
	[InlineData(typeof(CactusShoot), 0.2f, 36f)]
	[InlineData(typeof(ElfPatrol), 2f, 60f)]
	public void AimingShootersFireAtTheTargetAfterTheirDelay(Type type, float delay, float speed)
	{
		GameObject shooter = null;
		StandIn.Build(() =>
		{
			rig = new Rig("Red");
			shooter = Enemy(type, new Vector3(8, 0, 0));
			// The shooter at x = 8 faces -x. Nothing is fired 0.02 s before its delay; one bullet
			// is out 0.02 s after it, moving along -x at the listed speed to one decimal.
			shooter.transform.rotation = Quaternion.LookRotation(Vector3.left);
		});
		StandIn.Run(delay - 0.02f);
		Assert.Empty(Bullets);
		StandIn.Run(0.04f);
		Assert.Single(Bullets);
		Assert.Equal(-speed, Bullets[0].GetComponent<Rigidbody>().velocity.x, 1);
	}

	// A projectile entering the player costs a life: the ball and the acid are used up, the knife
	// turns solid for 2 s, the thorn hides and ignores the enemy layer for 2 s.
	[Theory]
	[InlineData(typeof(Canonball), "Red")]
	[InlineData(typeof(ElfAcidHit), "Red")]
	[InlineData(typeof(ChefKnife), "Red")]
	[InlineData(typeof(CactusThornHit), "Camo")]
	[InlineData(typeof(AutoDestruct_Camo), "Camo")]
	[InlineData(typeof(AutoDestruct_Pink), "Pink")]
	[InlineData(typeof(AutoDestruct_Platformer), "Yellow")]
	public void ProjectilesHittingThePlayerCostALife(Type type, string form)
	{
		GameObject shot = null;
		StandIn.Build(() =>
		{
			rig = new Rig(form);
			// The apple gets AppleProjectile. The shot gets a trigger sphere and a Model child
			// with the Renderer that the thorn hides.
			rig.apple.AddComponent<AppleProjectile>();
			shot = Make("Shot");
			shot.AddComponent<SphereCollider>().isTrigger = true;
			Make("Model", "Untagged", shot).AddComponent<Renderer>();
			shot.AddComponent(type);
		});
		StandIn.Frame();
		StandIn.TriggerEnter(shot, rig.apple);
		StandIn.Frame();
		Assert.Equal(2, ((dynamic)rig.life).currentLife);
		// shot == null holds only for the ball and the acid, which are destroyed; the other shots
		// survive the hit.
		Assert.Equal(type == typeof(Canonball) || type == typeof(ElfAcidHit), shot == null);
		if (type == typeof(ChefKnife))
			Assert.False(shot.GetComponent<Collider>().isTrigger);
		if (type == typeof(CactusThornHit))
			Assert.False(shot.GetComponentInChildren(typeof(Renderer)).GetComponent<Renderer>().enabled);
		// Only the thorn leaves layers 9 and 10 ignoring each other, and 2 s later no shot does.
		// By then the knife's collider is a trigger again.
		Assert.Equal(type == typeof(CactusThornHit), StandIn.LayersIgnored(9, 10));
		StandIn.Run(2);
		Assert.False(StandIn.LayersIgnored(9, 10));
		if (type == typeof(ChefKnife))
			Assert.True(shot.GetComponent<Collider>().isTrigger);
	}

	// Projectiles (and the world-2 boss's TNT and jump pads) remove themselves after their lifetime.
	[Theory]
	[InlineData(typeof(CactusThornHit), 4f)]
	[InlineData(typeof(Canonball), 3f)]
	[InlineData(typeof(DestroyCannonball), 10f)]
	[InlineData(typeof(projectile), 4f)]
	[InlineData(typeof(autodestruct1), 2f)]
	[InlineData(typeof(ElfAcidHit), 2f)]
	[InlineData(typeof(AutoDestruct_Camo), 5f)]
	[InlineData(typeof(TNTKingCactusDestroy), 10f)]
	[InlineData(typeof(W2BossJumpPadDestroy), 5f)]
	[InlineData(typeof(ForceBall), 10f)]
	public void ProjectilesExpire(Type type, float seconds)
	{
		GameObject shot = null;
		StandIn.Build(() =>
		{
			rig = new Rig("Camo");
			shot = Make("Shot");
			shot.AddComponent<SphereCollider>();
			shot.AddComponent(type);
		});
		// The shot still exists 0.04 s before its lifetime is up and is gone 0.02 s after.
		StandIn.Run(seconds - 0.04f);
		Assert.True(shot != null);
		StandIn.Run(0.06f);
		Assert.True(shot == null);
	}

	// In the tall world-2 levels the cactus ignores a target 10 or more units above it.
	[Theory]
	[InlineData("Level2.7", 0)]
	[InlineData("Level2.2", 1)]
	public void CactusIgnoresATargetHighAboveItInTheTallLevels(string level, int shots)
	{
		// Loads build index 5 under each level name, with the cactus at y = -12. Only under
		// Level2.2 does it fire within 0.24 s.
		StandIn.Scene(5, level, () =>
		{
			rig = new Rig("Red");
			Enemy(typeof(CactusShoot), new Vector3(5, -12, 0));
		});
		StandIn.Load(5);
		StandIn.Run(0.24f);
		Assert.Equal(shots, Bullets.Length);
	}

	// Job 34: once the rear camera zone allows it, the snowman throws a snowball every 3 s (each
	// throw stops the shots queued behind it).
	[Fact]
	public void SnowmanThrowsSnowballsOnceAllowed()
	{
		SnowBallShoot thrower = null;
		StandIn.Build(() =>
		{
			// No rig is built for this test; the snowman and its snowball prefab are all it needs.
			thrower = Make("Snowman").AddComponent<SnowBallShoot>();
			thrower.snowBall = bullet.transform;
		});
		StandIn.Run(1);
		// Shooting is allowed from 1 s. Nothing is thrown by 4 s, and one ball appears on the
		// frame after. There is still one by 7 s, and two on the frame after that.
		thrower.canShoot = true;
		StandIn.Run(3);
		Assert.Empty(Bullets);
		StandIn.Frame();
		Assert.Single(Bullets);
		StandIn.Run(3);
		Assert.Single(Bullets);
		StandIn.Frame();
		Assert.Equal(2, Bullets.Length);
	}

	// The snowman's balls wobble, the middle one is pushed up and the top one down, then the
	// bottom one is put back at the spawn point and held there for 1.8 s.
	[Fact]
	public void SnowmanBallsWobbleAndTheBottomOneRespawns()
	{
		SnowPatrol snowman = null;
		StandIn.Build(() =>
		{
			snowman = Make("Snowman").AddComponent<SnowPatrol>();
			snowman.snowSpawn = Make("SnowSpawn");
			snowman.snowSpawn.transform.position = new Vector3(0, 5, 0);
			snowman.bottomSnowball = Make("Bottom");
			snowman.middleSnowball = Make("Middle");
			snowman.topSnowball = Make("Top");
			foreach (GameObject ball in new[] { snowman.bottomSnowball, snowman.middleSnowball, snowman.topSnowball })
				ball.AddComponent<Rigidbody>().useGravity = false;
		});
		// The first frame offsets the bottom ball to x = -0.3. The middle ball starts rising at
		// 1.5 just after 2.48 s, and by about 2.8 s the top ball falls at 2.
		Rigidbody bottom = snowman.bottomSnowball.GetComponent<Rigidbody>();
		StandIn.Frame();
		Assert.Equal(-0.3f, bottom.position.x, 3);
		StandIn.Run(2.48f);
		Assert.Equal(0, snowman.middleSnowball.GetComponent<Rigidbody>().velocity.y);
		StandIn.Frame();
		Assert.Equal(1.5f, snowman.middleSnowball.GetComponent<Rigidbody>().velocity.y, 3);
		StandIn.Run(0.3f);
		Assert.Equal(1.5f, snowman.middleSnowball.GetComponent<Rigidbody>().velocity.y, 3);
		Assert.Equal(-2, snowman.topSnowball.GetComponent<Rigidbody>().velocity.y, 3);
		// By about 3.2 s the bottom ball sits at the spawn height 5 and is kinematic. 1.8 s later
		// it is released.
		StandIn.Run(0.4f);
		Assert.Equal(5, bottom.position.y);
		Assert.True(bottom.isKinematic);
		StandIn.Run(1.8f);
		Assert.False(bottom.isKinematic);
	}

	// The snowball rolls loud until the player is 50 units past it; the snowman sings its 3 s song
	// within 30 units, at most every 5 s.
	[Fact]
	public void SnowSoundsPlayNearThePlayer()
	{
		AudioSource ball = null, snowman = null;
		StandIn.Build(() =>
		{
			rig = new Rig("Red");
			ball = Make("Snowball").AddComponent<AudioSource>();
			ball.clip = StandIn.Clip("roll", 2);
			ball.gameObject.AddComponent<SnowBallSound>();
			snowman = Make("Snowman").AddComponent<AudioSource>();
			snowman.clip = StandIn.Clip("snowmanSong", 3);
			snowman.gameObject.AddComponent<SnowmanBehavior>();
			// Both sit at x = 40. The apple at 95 is 55 past them, beyond 50, so the roll stops.
			// At 15 it is 25 away, within 30, so both sounds play.
			ball.transform.position = snowman.transform.position = new Vector3(40, 0, 0);
		});
		StandIn.Frame();
		Assert.True(ball.isPlaying);
		Assert.False(snowman.isPlaying);
		rig.apple.transform.position = new Vector3(95, 0, 0);
		StandIn.Frame();
		Assert.False(ball.isPlaying);
		rig.apple.transform.position = new Vector3(15, 0, 0);
		StandIn.Frame();
		Assert.True(ball.isPlaying);
		Assert.True(snowman.isPlaying);
		// The 3 s song still plays at 2.9 s and has ended by 4.9 s. It starts again by 5.1 s, 5 s
		// after it began.
		StandIn.Run(2.9f);
		Assert.True(ball.isPlaying && snowman.isPlaying);
		StandIn.Run(2);
		Assert.False(snowman.isPlaying);
		StandIn.Run(0.2f);
		Assert.True(snowman.isPlaying);
	}
}
