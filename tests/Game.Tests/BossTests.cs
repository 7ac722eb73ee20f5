using System;
using UnityEngine;
using Xunit;

// Jobs 35-38: explosion blasts, the King Worm, world-2 TNT, the witches.
public class BossTests : StandInTest
{
	Rig rig;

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
		if (powered)
			StandIn.ControllerHit(rig.apple, rig.powerup, Vector3.right, Vector3.left);
		GameObject near = Spawn(blast, Vector3.zero), far = Spawn(blast, new Vector3(30, 0, 0));
		StandIn.Frame();
		StandIn.TriggerEnter(near, rig.apple);
		Assert.Equal(type == typeof(BombHit), rig.red.GetComponent<Animation>().IsPlaying("AppleCollect"));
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
			green = Rig.Make("GreenApple", "Finish");
			green.AddComponent<Rigidbody>().useGravity = false;
			king = Rig.Make("KingParent");
			king.AddComponent<BoxCollider>();
			king.AddComponent<Rigidbody>().useGravity = false;
			king.AddComponent<AudioSource>();
			KingFlightPath path = king.AddComponent<KingFlightPath>();
			path.pathpoint = new[] { null, Rig.Make("KingPoint1").transform, Rig.Make("KingPoint2").transform };
			path.pathpoint[1].position = new Vector3(0, 10, 0);
			path.pathpoint[2].position = new Vector3(20, 10, 0);
			GameObject worm = Rig.Make("KingWorm", "kingWorm", king);
			worm.AddComponent<BoxCollider>();
			worm.AddComponent<Animation>();
			trigger = Rig.Make("KingTrigger", "Untagged", king);
			trigger.AddComponent<BoxCollider>().isTrigger = true;
			trigger.AddComponent<AudioSource>();
			death = trigger.AddComponent<KingDeathTrigger>();
			death.kingWorm = worm;
			death.kingParent = king;
			death.camera1 = rig.camera.GetComponent<Camera>();
			death.camera2 = Rig.Make("Camera2").AddComponent<Camera>();
			death.wormStarParticles = StandIn.Prefab("Stars").transform;
			death.bomb = Prefab("Bomb", typeof(BombKill)).transform;
			death.bomb.GetComponent<BombKill>().explosion = Prefab("Blast", typeof(BombHit)).transform;
			death.bombDropPoint = Rig.Make("DropPoint").transform;
			death.bombDropPoint.position = new Vector3(50, 20, 0);
			death.gameMusic = rig.music;
			Boss1UI ui = rig.apple.AddComponent<Boss1UI>();
			ui.beginUI = begin = Rig.Make("beginUI");
			ui.endUI = end = Rig.Make("endUI");
			ui.kingWormParent = king;
			ui.kingWorm = worm;
			go = Rig.Make("Continue", "Untagged", begin);
			go.AddComponent<ContinueButton>();
			done = Rig.Make("ContinueEnd", "Untagged", end);
			done.AddComponent<ContinueEndButton>();
			resume = Rig.Make("Resume");
			resume.AddComponent<ResumeGameButton>().pauseMenu = rig.pauseMenu;
		});
		StandIn.Run(2.1f);
		Assert.Equal(0.0001f, Time.timeScale);
		Assert.True(king.GetComponent<KingFlightPath>().canMove);
		StandIn.Run(1.1f);
		Assert.True(begin.activeSelf);
		go.SendMessage("OnClick");
		StandIn.Frame();
		Assert.Equal(1, Time.timeScale);
		Assert.False(begin.activeSelf);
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
			king.pathpoint = new[] { null, Rig.Make("P1").transform, Rig.Make("P2").transform };
			king.pathpoint[1].position = new Vector3(4, 0, 0);
			king.pathpoint[2].position = new Vector3(4, 4, 0);
		});
		king.SendMessage("CanMove");
		Until(() => king.attacking);
		Assert.True(king.GetComponent<AudioSource>().isPlaying);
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
		GameObject bomb = null, hit = null, boom = StandIn.Prefab("Boom");
		StandIn.Build(() =>
		{
			rig = new Rig("Red");
			Rig.Make("KingWorm", "kingWorm");
			hit = Rig.Make("Cactus", tag);
			hit.AddComponent<BoxCollider>();
			bomb = Spawn(Prefab("Bomb"), new Vector3(0, 1, 0));
			Component script = bomb.AddComponent(type);
			Rig.Wire(script, "explosion", boom.transform);
			Rig.Wire(script, "forceBlast", boom);
		});
		StandIn.Frame();
		StandIn.CollisionEnter(bomb, hit);
		StandIn.Frame();
		Assert.Equal(height < 0, bomb != null);
		GameObject blast = GameObject.Find("Boom(Clone)");
		Assert.Equal(height, blast ? blast.transform.position.y : -1);
	}
}
