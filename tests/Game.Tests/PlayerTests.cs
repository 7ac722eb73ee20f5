using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 18-25 and 29: the apple in each form walks, jumps and takes its power-up; the stand-alone
// power-ups, the camo missiles and the footsteps.
public class PlayerTests : StandInTest
{
	Rig rig;

	Rig Level(string form)
	{
		StandIn.Build(() => rig = new Rig(form));
		StandIn.Frame();
		return rig;
	}

	static void Tap(string button)
	{
		StandIn.Hold(button);
		StandIn.Frame();
		StandIn.Release(button);
	}

	static void Touch(float x, float y, TouchPhase phase = TouchPhase.Began)
	{
		StandIn.Touches(new Touch { position = new Vector2(x, y), phase = phase });
		StandIn.Frame();
		StandIn.Touches();
	}

	void TakePowerup()
	{
		StandIn.ControllerHit(rig.apple, rig.powerup, Vector3.right, Vector3.left);
		StandIn.Frame();
	}

	static GameObject Thing(string name, string tag)
	{
		GameObject go = null;
		StandIn.Build(() =>
		{
			go = Rig.Make(name, tag);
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
		Assert.True(rig.apple.transform.position.x > 3);
		Assert.Equal(90, rig.apple.transform.eulerAngles.y, 3);
		Assert.True(Playing(rig.red, "Moving"));

		StandIn.Axis("Horizontal", 0);
		float x = rig.apple.transform.position.x;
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
		Assert.Equal(Mathf.Sqrt(600), red.movement.verticalSpeed, 3);
		Assert.Contains(red.jumpSound, StandIn.OneShots(rig.apple.GetComponent<AudioSource>()));
		StandIn.Run(0.2f);
		Assert.False(red.jump.doubleJumping);
		if (touches)
			Touch(900, 300);
		else
			Tap("B");
		Assert.True(red.jump.doubleJumping);
		Assert.Equal(Mathf.Sqrt(600) - 60 * 0.02f, red.movement.verticalSpeed, 3);
		StandIn.Run(2f);
		Assert.Equal(0, rig.apple.transform.position.y);
		Assert.False(red.jump.jumping || red.jump.doubleJumping);
	}

	[Fact]
	public void RedSuperJumpLaunchesAndSpawnPointTeleports()
	{
		RedController red = Level("Red").Get<RedController>();
		Tap("A");
		red.SuperJump(40);
		Assert.Equal(Mathf.Sqrt(2 * 40 * 60), red.movement.verticalSpeed, 3);
		StandIn.Run(0.5f);
		Assert.True(rig.apple.transform.position.y > 20);

		red.spawnPoint.position = new Vector3(7, 2, 0);
		rig.apple.SendMessage("SpawnPoint");
		Assert.Equal(new Vector3(7, 2, 0), rig.apple.transform.position);
		Assert.Equal(0, red.movement.verticalSpeed);
	}

	[Fact]
	public void RedOnDeathCostsAHeartThroughAppleLife()
	{
		Level("Red");
		rig.apple.SendMessage("OnDeath");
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
		StandIn.TriggerExit(rig.apple, rig.bounds);
		StandIn.Frame();
		Assert.False(rig.music.activeSelf);
		Assert.False(rig.bounds);
		Assert.False(rig.Get<RedController>().canControl);
		StandIn.Run(3.1f);
		Assert.Equal(0, rig.Get<AppleLife>().currentLife);
		Assert.Equal(0.0001f, Time.timeScale);
		Assert.True(Playing(rig.red, "AppleDie"));
		Assert.False(rig.Get<RedController>().enabled);
		Assert.False(rig.lost.activeSelf);
		StandIn.Run(5.1f);
		Assert.True(rig.lost.activeSelf);
	}
}
