/*
 * Each test builds a level around Rig's player, with a Red form or with Camo. It adds one puzzle
 * or effect, then drives it with StandIn triggers, collisions, axis input and timed runs.
 * Afterwards it checks positions, active flags, which camera is on, the time scale and how many
 * one-shot sounds were played. Button<T> builds the floor button rig shared by the first two
 * tests. It leaves its parts in static fields that those tests read.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 45-47: floor buttons, key-reveal puzzles and ambient effects, each run around the player
// of Rig in a level scene.
public class PuzzleAndAmbientTests : StandInTest
{
	/// <summary>
	/// Button&lt;T&gt; fills these on each call, so only the most recent button's parts can be
	/// reached. The first test sets platform itself.
	/// </summary>
	static GameObject jumpParent, platform, cameraTarget1, cameraTarget2, buttonTop;

	// A floor button of this type with its button top, camera targets and the "jumpParent"
	// platform that it brings into place.
	static GameObject Button<T>() where T : Component
	{
		// The platform starts at (-20, 3, 0), and a press must carry it to (5, 22.245, 0) with a
		// yaw of 90.
		jumpParent = Rig.Make("JumpParent", "jumpParent");
		jumpParent.transform.position = new Vector3(-20, 3, 0);
		cameraTarget1 = Rig.Make("CameraTarget1");
		cameraTarget2 = Rig.Make("CameraTarget2");
		// Target 2 sits at (0, 30, 0). The second test expects target 1 to end up at this same
		// position.
		cameraTarget2.transform.position = new Vector3(0, 30, 0);
		(buttonTop = Rig.Make("ButtonTop")).AddComponent<AudioSource>();
		GameObject button = Rig.Trigger("FloorButton");
		Component script = button.AddComponent<T>();
		// Parts are assigned by field name, which lets this one helper set up ButtonTrigger1 and
		// ButtonTrigger2 alike.
		Rig.Wire(script, "buttonTop", buttonTop);
		Rig.Wire(script, "buttonTrigger", Rig.Make("ButtonDown"));
		Rig.Wire(script, "cameraTarget1", cameraTarget1);
		Rig.Wire(script, "cameraTarget2", cameraTarget2);
		Rig.Wire(script, "click", StandIn.Asset<AudioClip>("click"));
		return button;
	}

	[Fact]
	public void FloorButtonBringsThePlatformAndHandsTheCameraToIt()
	{
		GameObject button = null;
		Rig rig = Rig.Level("Red", r =>
		{
			button = Button<ButtonTrigger1>();
			platform = Rig.Make("MovingPlatform", "movingPlatform");
			// The moving platform starts far away at x = 100. By the end of the press the apple
			// must be within 1 unit of it.
			platform.transform.position = new Vector3(100, 0, 0);
			platform.AddComponent<moving_platform_controller>();
		});
		// The platform's controller must stay disabled and camera target 2 hidden until the button
		// is pressed.
		Assert.False(platform.GetComponent<moving_platform_controller>().enabled);
		Assert.False(cameraTarget2.activeSelf);

		// Within 0.6 seconds of the apple entering, the click has played once and the jump
		// platform is in place.
		StandIn.TriggerEnter(button, rig.apple);
		StandIn.Run(0.6f);
		Assert.Single(StandIn.OneShots(buttonTop.GetComponent<AudioSource>()));
		Assert.Equal(new Vector3(5, 22.245f, 0), jumpParent.transform.position);
		Assert.Equal(90, jumpParent.transform.eulerAngles.y, 3);
		// By 4.1 seconds the camera has moved to target 2, the platform controller is on, the
		// apple is on the platform, and no level restart has been flagged.
		StandIn.Run(3.5f);
		Assert.True(cameraTarget2.activeSelf);
		Assert.False(cameraTarget1.activeSelf);
		Assert.True(platform.GetComponent<moving_platform_controller>().enabled);
		Assert.True(Vector3.Distance(rig.apple.transform.position, platform.transform.position) < 1);
		Assert.False(demarcationScript.levelRestart);
		// One more second adds no second click, so the press sounds once.
		StandIn.Run(1);
		Assert.Single(StandIn.OneShots(buttonTop.GetComponent<AudioSource>()));
	}

	// ButtonTrigger2 hides its platform at the start and shows it when pressed; it pulls the apple
	// onto it once a press and leaves it alone after it walks off. The plain ButtonTrigger only
	// sets its camera targets; pressing it does nothing.
	[Fact]
	public void OtherFloorButtonsShowTheirHiddenPlatformOrDoNothing()
	{
		GameObject button = null, deadButton = null;
		ButtonTrigger dead = null;
		Rig rig = Rig.Level("Red", r =>
		{
			button = Button<ButtonTrigger2>();
			Rig.Make("ForceField", "forceField");
			dead = (deadButton = Rig.Trigger("DeadButton")).AddComponent<ButtonTrigger>();
			dead.cameraTarget1 = Rig.Make("DeadTarget1");
			dead.cameraTarget2 = Rig.Make("DeadTarget2");
		});
		// The ButtonTrigger2 platform starts inactive, and the plain button's second target starts
		// hidden.
		Assert.False(jumpParent.activeSelf);
		Assert.False(dead.cameraTarget2.activeSelf);

		// The dead button is pressed first to show that it changes nothing, neither at once nor
		// later.
		StandIn.TriggerEnter(deadButton, rig.apple);
		StandIn.TriggerEnter(button, rig.apple);
		StandIn.Run(0.6f);
		Assert.True(jumpParent.activeSelf);
		Assert.Equal(new Vector3(5, 22.245f, 0), jumpParent.transform.position);
		StandIn.Run(1.5f);
		Assert.False(cameraTarget1.activeSelf);
		// After 2.1 seconds, target 1 has been moved onto target 2's position and hidden, and the
		// apple has been pulled above y = 20.
		Assert.Equal(cameraTarget2.transform.position, cameraTarget1.transform.position);
		Assert.True(rig.apple.transform.position.y > 20);
		Assert.True(dead.cameraTarget1.activeSelf);
		Assert.False(dead.cameraTarget2.activeSelf);

		// The apple walks right for one second and then stands for eight. It ends beyond x = 10 at
		// y = 0 with still one click, so it is not pulled back.
		StandIn.Run(0.3f);
		StandIn.Axis("Horizontal", 1);
		StandIn.Run(1);
		StandIn.Axis("Horizontal", 0);
		StandIn.Run(8);
		Assert.Single(StandIn.OneShots(buttonTop.GetComponent<AudioSource>()));
		Assert.True(rig.apple.transform.position.x > 10);
		Assert.Equal(0, rig.apple.transform.position.y);
	}

	/// <summary>
	/// Makes a new object carrying only a Camera, for use as a second camera.
	/// </summary>
	static Camera Cam(string name)
	{
		return Rig.Make(name).AddComponent<Camera>();
	}

	[Fact]
	public void SixFirePointsFreezeTimeWhileTheSecondCameraShowsTheKey()
	{
		FireRingProgressionLvl5_6 fire = null;
		GameObject[] points = null;
		Rig rig = Rig.Level("Red", r =>
		{
			fire = r.apple.AddComponent<FireRingProgressionLvl5_6>();
			fire.camera1 = r.camera.GetComponent<Camera>();
			fire.camera2 = Cam("Camera2");
			// The key to reveal is the AnimatedKey child of the rig's key, which starts inactive.
			fire.key = r.key.transform.Find("AnimatedKey").gameObject;
			fire.ding = StandIn.Asset<AudioClip>("ding");
			fire.keyDing = StandIn.Asset<AudioClip>("keyDing");
			points = Enumerable.Range(0, 6).Select(i => Rig.Trigger("FirePoint" + i, "firePoint")).ToArray();
		});
		Assert.False(rig.key.activeSelf);

		// Every fire point hides itself on contact and the count reaches 6. Among the apple's
		// one-shots, ding is played five times and keyDing once.
		foreach (GameObject point in points)
			StandIn.TriggerEnter(point, rig.apple);
		Assert.All(points, p => Assert.False(p.activeSelf));
		Assert.Equal(6, fire.fireCount);
		Assert.Equal(new[] { 5, 1 }, new[] { fire.ding, fire.keyDing }.Select(c => StandIn.OneShots(rig.apple.GetComponent<AudioSource>()).Count(s => s == c)));
		// One frame after the sixth point, time is held at 0.0001 and the second camera takes
		// over.
		StandIn.Frame();
		Assert.Equal(0.0001f, Time.timeScale);
		Assert.True(fire.camera2.enabled && !fire.camera1.enabled);
		// Measured in StandIn.Run steps, the key is still hidden after 0.42 seconds and shown by
		// 0.52 seconds.
		StandIn.Run(0.42f);
		Assert.False(rig.key.activeSelf);
		StandIn.Run(0.1f);
		Assert.True(rig.key.activeSelf);
		// A KeySpin speed of 10000 times the frozen time scale of 0.0001 gives an effective speed
		// of 1.
		Assert.Equal(10000, fire.key.GetComponent<Animation>()["KeySpin"].speed, 0);
		// About 2.5 seconds after the reveal, time is back to 1, the first camera is on again and
		// spawning is turned off.
		StandIn.Run(2f);
		Assert.Equal(1, Time.timeScale);
		Assert.True(fire.camera1.enabled && !fire.camera2.enabled);
		Assert.False(fire.canSpawn);
	}

	[Fact]
	public void SixRingsPanTheSecondCameraAndRevealTheKey()
	{
		RingSequence rings = null;
		GameObject[] ringTriggers = null;
		Rig rig = Rig.Level("Red", r =>
		{
			rings = r.apple.AddComponent<RingSequence>();
			rings.mainCam = r.camera.GetComponent<Camera>();
			rings.cam2 = Cam("Cam2");
			rings.cameraStartPoint = Rig.Make("CamStart").transform;
			(rings.cameraEndPoint = Rig.Make("CamEnd").transform).position = new Vector3(40, 0, -20);
			(rings.key = Rig.Make("RingKey")).AddComponent<Renderer>();
			// The key's position is where the key light clone must appear.
			rings.key.transform.position = new Vector3(40, 5, 0);
			(rings.cloud = Rig.Make("Cloud")).AddComponent<Renderer>();
			rings.lightSource = StandIn.Prefab("KeyLight");
			// The six ring triggers are tagged Finish.
			ringTriggers = Enumerable.Range(0, 6).Select(i => Rig.Trigger("Ring" + i, "Finish")).ToArray();
		});
		Assert.False(rings.key.GetComponent<Renderer>().enabled);

		// Five rings leave the second camera off. Only the sixth one switches to it, one frame
		// later.
		foreach (GameObject ring in ringTriggers.Take(5))
			StandIn.TriggerEnter(ring, rig.apple);
		StandIn.Frame();
		Assert.False(rings.cam2.enabled);
		StandIn.TriggerEnter(ringTriggers[5], rig.apple);
		StandIn.Frame();
		Assert.True(rings.cam2.enabled && !rings.mainCam.enabled);
		// After 2 seconds the camera's x is 20, half of the end point's 40, and by 4.9 seconds it
		// sits on the end point.
		StandIn.Run(2f);
		Assert.Equal(20, rings.cam2.transform.position.x, 0);
		StandIn.Run(2.9f);
		Assert.Equal(new Vector3(40, 0, -20), rings.cam2.transform.position);
		// The light is not spawned by 4.9 seconds. By 5.0 seconds it stands on the key, and both
		// the key and cloud renderers are on.
		Assert.Null(GameObject.Find("KeyLight(Clone)"));
		StandIn.Run(0.1f);
		Assert.Equal(new Vector3(40, 5, 0), GameObject.Find("KeyLight(Clone)").transform.position);
		Assert.True(rings.key.GetComponent<Renderer>().enabled && rings.cloud.GetComponent<Renderer>().enabled);
		// Two seconds after the reveal, the main camera is back.
		StandIn.Run(2f);
		Assert.True(rings.mainCam.enabled && !rings.cam2.enabled);
	}

	[Fact]
	public void TwoBoxesInPlaceBlowUpAndRevealTheKey()
	{
		NumberedBoxTrigger spot = null;
		GameObject[] boxes = null;
		Rig rig = Rig.Level("Red", r =>
		{
			GameObject target = Rig.Trigger("BoxSpot");
			target.AddComponent<AudioSource>();
			spot = target.AddComponent<NumberedBoxTrigger>();
			spot.cam1 = r.camera.GetComponent<Camera>();
			spot.cam2 = Cam("Cam2");
			spot.explosion = StandIn.Prefab("Explosion");
			// The explosion sound is a two-second clip, so it is still playing 1.04 seconds after
			// the swap.
			spot.explosionSound = StandIn.Clip("boom", 2);
			spot.boxes = boxes = new[] { Rig.Make("Box1"), Rig.Make("Box2") };
			foreach (GameObject box in boxes)
				box.AddComponent<BoxCollider>();
		});
		Assert.False(rig.key.activeSelf);

		// Each box reports a stay in the spot. One box alone leaves the second camera off, and
		// both boxes switch to it after a frame.
		StandIn.TriggerStay(spot.gameObject, boxes[0]);
		StandIn.Frame();
		Assert.False(spot.cam2.enabled);
		StandIn.TriggerStay(spot.gameObject, boxes[1]);
		StandIn.Frame();
		Assert.True(spot.cam2.enabled && !spot.cam1.enabled);
		// After 1.04 seconds both boxes are destroyed, which Unity's overloaded bool treats as
		// false, and an explosion clone exists.
		StandIn.Run(1.04f);
		Assert.True(spot.GetComponent<AudioSource>().isPlaying);
		Assert.False(boxes[0] || boxes[1]);
		Assert.NotNull(GameObject.Find("Explosion(Clone)"));
		// The key appears by 1.54 seconds. By 2.54 seconds the first camera is back and the spot
		// script has disabled itself.
		StandIn.Run(0.5f);
		Assert.True(rig.key.activeSelf);
		StandIn.Run(1f);
		Assert.True(spot.cam1.enabled && !spot.cam2.enabled);
		Assert.False(spot.enabled);
	}

	[Fact]
	public void MissileOnTheTargetShowsThePlatformsForAWhile()
	{
		TargetTriggerW5 target = null;
		GameObject missile = null;
		Rig.Level("Camo", r =>
		{
			target = Rig.Make("Target").AddComponent<TargetTriggerW5>();
			target.gameObject.AddComponent<BoxCollider>();
			target.mainCamera = r.camera.GetComponent<Camera>();
			target.camera2 = Cam("Camera2");
			target.cameraStartPoint = Rig.Make("CamStart").transform;
			target.cameraEndPoint = Rig.Make("CamEnd").transform;
			// Of the nine platforms, only the last eight are ever shown, and the first one stays
			// hidden throughout.
			target.platform = Enumerable.Range(0, 9).Select(i => Rig.Make("Platform" + i)).ToArray();
			(missile = Rig.Make("Missile", "camoMissile")).AddComponent<BoxCollider>();
		});
		GameObject[] shown = target.platform.Skip(1).ToArray();
		Assert.All(target.platform, p => Assert.False(p.activeSelf));

		// The missile's collision with the target switches to the second camera at once.
		StandIn.CollisionEnter(target.gameObject, missile);
		Assert.True(target.camera2.enabled && !target.mainCamera.enabled);
		// The eight platforms are shown by 2.12 seconds, and the main camera is back by 3.72
		// seconds.
		StandIn.Run(2.12f);
		Assert.All(shown, p => Assert.True(p.activeSelf));
		Assert.False(target.platform[0].activeSelf);
		StandIn.Run(1.6f);
		Assert.True(target.mainCamera.enabled && !target.camera2.enabled);
		// At 8.72 seconds the first shown platform has gone while the last is still up, so they go
		// at different times. By 12.24 seconds all are hidden.
		StandIn.Run(5f);
		Assert.False(shown[0].activeSelf);
		Assert.True(shown[7].activeSelf);
		StandIn.Run(3.52f);
		Assert.All(shown, p => Assert.False(p.activeSelf));
	}

	[Fact]
	public void LightningSoundsOnlyWhileTheAppleIsNear()
	{
		GameObject horizontal = null, vertical = null;
		Rig rig = Rig.Level("Red", r =>
		{
			(horizontal = Rig.Make("LightningH")).AddComponent<AudioSource>().clip = StandIn.Clip("thunder", 1.5f);
			horizontal.AddComponent<LightningHorizontal>();
			(vertical = Rig.Make("LightningV")).AddComponent<AudioSource>().clip = StandIn.Clip("thunder", 1.5f);
			vertical.AddComponent<LightningVertical>();
			// The vertical bolt is placed far away at x = 500, and the apple's spawn point is
			// moved to (10, 0, 0).
			vertical.transform.position = new Vector3(500, 0, 0);
			r.apple.GetComponent<RedController>().spawnPoint.position = new Vector3(10, 0, 0);
		});
		// Both sounds are playing right after loading. The two-second run outlasts the 1.5 s clip,
		// so the horizontal one must have restarted.
		Assert.True(horizontal.GetComponent<AudioSource>().isPlaying);
		Assert.True(vertical.GetComponent<AudioSource>().isPlaying);
		// The thunder starts again each time it has ended.
		StandIn.Run(2);
		Assert.True(horizontal.GetComponent<AudioSource>().isPlaying);

		// Moving the apple to (40, 25, 0) stops both sounds within one frame.
		rig.apple.transform.position = new Vector3(40, 25, 0);
		StandIn.Frame();
		Assert.False(horizontal.GetComponent<AudioSource>().isPlaying);
		Assert.False(vertical.GetComponent<AudioSource>().isPlaying);
	}

	// The leaf stops swaying while the apple is in it and sways again when it leaves; a spark's
	// emitter stops after its delay, run from UnityScript's Main.
	[Fact]
	public void LeafRestsUnderTheAppleAndSparksStopEmitting()
	{
		Animation leaf = null;
		ParticleEmitter sparks = null;
		GameObject branch = null;
		Rig rig = Rig.Level("Red", r =>
		{
			(leaf = Rig.Make("Leaf").AddComponent<Animation>()).Play("LeafSway");
			(branch = Rig.Trigger("Branch")).AddComponent<LeafSway>().leaf = leaf.gameObject;
			sparks = Rig.Make("Sparks").AddComponent<ParticleEmitter>();
			// With a delay of 0.5 s, emission is still on at 0.04 s and off by 0.5 s in total.
			sparks.gameObject.AddComponent<StopEmittingAfterDelay>().delay = 0.5f;
		});
		Assert.Equal(WrapMode.Loop, leaf.wrapMode);

		StandIn.TriggerEnter(branch, rig.apple);
		// The sway stops within one 0.04 s step of the apple entering and resumes as soon as it
		// leaves.
		StandIn.Run(0.04f);
		Assert.False(leaf.IsPlaying("LeafSway"));
		StandIn.TriggerExit(branch, rig.apple);
		Assert.True(leaf.IsPlaying("LeafSway"));
		Assert.True(sparks.emit);
		StandIn.Run(0.46f);
		Assert.False(sparks.emit);
	}

	[Fact]
	public void BackgroundsScrollAndSpinAndLoopingAnimationsLoop()
	{
		Renderer[] scrolled = null;
		GameObject spinner = null;
		Animation looped = null;
		Rig.Level("Red", r =>
		{
			scrolled = new[] { "Scroller", "ScrollingBG_Rapid", "TextureScrollSpeed", "TextureScrollSpeed2" }.Select(n =>
			{
				GameObject go = Rig.Make(n);
				// Each scroll script's type is found by name in Scroller's assembly, so the four
				// scripts share one setup. A Renderer is added to each for reading offsets.
				go.AddComponent(typeof(Scroller).Assembly.GetType(n));
				return go.AddComponent<Renderer>();
			}).ToArray();
			(spinner = Rig.Make("DashBG")).AddComponent<RotateDashBG>();
			looped = Rig.Make("LoopAnimation").AddComponent<Animation>();
			looped.gameObject.AddComponent<LoopAnimation>();
		});

		// After one second, Scroller is offset by (-0.5, 0) and the rapid one by (0, -0.5). The
		// two TextureScrollSpeed scripts reach 0.602 on y and on x, with their other axes at 0.
		// The dash background is turned to 210 degrees, and the loop script sets Loop wrap.
		StandIn.Run(1f);
		Vector2[] offsets = scrolled.Select(g => g.material.mainTextureOffset).ToArray();
		Assert.Equal(new Vector2(-0.5f, 0), offsets[0]);
		Assert.Equal(new Vector2(0, -0.5f), offsets[1]);
		Assert.Equal(0.602f, offsets[2].y, 3);
		Assert.Equal(0.602f, offsets[3].x, 3);
		Assert.Equal(0, offsets[2].x + offsets[3].y);
		Assert.Equal(210, spinner.transform.eulerAngles.z, 2);
		Assert.Equal(WrapMode.Loop, looped.wrapMode);
	}
}
