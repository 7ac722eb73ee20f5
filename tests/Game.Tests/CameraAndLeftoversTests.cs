/*
 * Camera rigs and leftover prototype scripts are built with StandIn and left to run in simulated
 * time until positions settle, and vectors are compared with Near. Trigger zones come from Zone,
 * which wires each zone script's cam field to the rig's camera. The screenshot test runs in a
 * throwaway temporary directory so the folders it creates land there.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;
using static Rig;

// Jobs 48-49 (follow camera, zoom and switch zones) and 53-55 (tilt prototype, iTween samples,
// screenshot tool).
public class CameraAndLeftoversTests : StandInTest
{
	Rig rig;

	/// <summary>
	/// Passes when the two vectors lie less than tolerance apart, 0.01 by default, and prints both
	/// on failure.
	/// </summary>
	static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.01f)
	{
		Assert.True((expected - actual).magnitude < tolerance, "expected " + expected + ", was " + actual);
	}

	/// <summary>
	/// Looked up on each read, so it follows the rig that the latest Build assigned.
	/// </summary>
	YellowCameraScrolling Scrolling
	{
		get { return rig.camera.GetComponent<YellowCameraScrolling>(); }
	}

	// A trigger zone with the given script, its camera field wired to the rig's camera.
	GameObject Zone<T>() where T : Component
	{
		GameObject zone = Make(typeof(T).Name);
		zone.AddComponent<BoxCollider>().isTrigger = true;
		Rig.Wire(zone.AddComponent<T>(), "cam", rig.camera.GetComponent<Camera>());
		return zone;
	}

	[Fact]
	public void FollowCameraSettlesBehindTheAppleAndKeepsTheViewInsideTheLevel()
	{
		StandIn.Build(() => rig = new Rig("Yellow"));
		// The apple is placed at x = 30 after Build; 4 s later the camera sits 20 units behind it
		// on z, at the same height.
		rig.apple.transform.position = new Vector3(30, 0, 0);
		StandIn.Run(4);
		Near(new Vector3(30, 0, -20), rig.camera.transform.position);

		CameraTargetAttributes attributes = rig.Get<CameraTargetAttributes>();
		attributes.heightOffset = 8;
		attributes.distanceModifier = 1.5f;
		// A height offset of 8 and a distance modifier of 1.5 move the settled camera to 8 up and
		// 20 × 1.5 = 30 back.
		StandIn.Run(4);
		Near(new Vector3(30, 8, -30), rig.camera.transform.position);

		// A level ending at x = 40: the view's right edge (20 units in front) stops there.
		StandIn.Reset();
		StandIn.Build(() =>
		{
			rig = new Rig("Yellow");
			// Bounds starting at x = -100 with a width of 140 end at x = 40.
			GameObject.Find("Level").GetComponent<LevelAttributes>().bounds = new Rect(-100, -100, 140, 200);
		});
		rig.apple.transform.position = new Vector3(30, 0, 0);
		StandIn.Run(4);
		// tan(π/6) × 1024/768 × 20 ≈ 0.5774 × 1.3333 × 20 ≈ 15.40 is the half-width of the view 20
		// units away, so the camera stops near x = 24.60 instead of reaching 30.
		float halfWidth = (float)Math.Tan(Math.PI / 6) * 1024 / 768 * 20;
		Assert.Equal(40 - halfWidth, rig.camera.transform.position.x, 2);
	}

	[Fact]
	public void SmoothFollowAndTheTwoDCameraTrailTheirTargets()
	{
		GameObject target = null, smooth = null, runner = null, flat = null;
		StandIn.Build(() =>
		{
			target = Make("Target");
			smooth = Make("SmoothCamera");
			smooth.transform.position = new Vector3(3, 0, 3);
			smooth.AddComponent<SmoothFollow>().target = target.transform;
			runner = Make("Runner");
			runner.transform.position = new Vector3(0, 1, 5);
			Rigidbody body = runner.AddComponent<Rigidbody>();
			body.useGravity = false;
			body.velocity = new Vector3(4, 0, 0);
			flat = Make("FlatCamera");
			flat.transform.position = new Vector3(0, 0, -5);
			flat.AddComponent<Camera>();
			camera_controller follow = flat.AddComponent<camera_controller>();
			follow.target = runner.transform;
			follow.height = 3;
			follow.lookAheadScale = 0.5f;
		});
		StandIn.Run(20);
		// SmoothFollow ends 5 above and 10 behind its target at the origin and faces it along (0,
		// -5, 10).
		Near(new Vector3(0, 5, -10), smooth.transform.position);
		Near(new Vector3(0, -5, 10).normalized, smooth.transform.forward);
		Assert.Equal(12, flat.GetComponent<Camera>().orthographicSize);
		// The goal leads the runner by velocity x lookAheadScale = 2; a Lerp of deltaTime x smooth
		// = 0.01 a frame trails a goal moving 0.08 a frame by 0.08 / 0.01 - 0.08.
		Near(runner.transform.position + new Vector3(2 - 7.92f, 3, -10), flat.transform.position);
	}

	[Theory]
	[InlineData(64)]
	[InlineData(10)]
	public void ZoomOutZoneWidensTheViewWhileTheAppleIsInside(int buildIndex)
	{
		GameObject zoomOut = null, zoomIn = null;
		// The rows differ only in the build index, which decides whether the yellow form keeps the
		// wide view.
		StandIn.Scene(buildIndex, "Level", () =>
		{
			rig = new Rig("Yellow");
			zoomOut = Zone<ZoomOutTrigger_Yellow>();
			zoomIn = Zone<ZoomInTrigger_Yellow>();
		});
		StandIn.Load(buildIndex);
		StandIn.Frame();

		// Used alone, the zoom-in zone gives 10 inside and 25 after leaving, and the zoom-out zone
		// gives 40 inside and 20 after.
		StandIn.TriggerEnter(rig.apple, zoomIn);
		Assert.Equal(10, Scrolling.distance);
		StandIn.TriggerExit(rig.apple, zoomIn);
		Assert.Equal(25, Scrolling.distance);

		StandIn.TriggerEnter(rig.apple, zoomOut);
		Assert.Equal(40, Scrolling.distance);
		StandIn.TriggerExit(rig.apple, zoomOut);
		Assert.Equal(20, Scrolling.distance);

		// The yellow form, taken inside the zone, passes a smaller zoom-in zone on its way out.
		StandIn.TriggerEnter(rig.apple, zoomOut);
		StandIn.ControllerHit(rig.apple, rig.powerup, Vector3.right, Vector3.left);
		Assert.True(rig.form.activeSelf);
		StandIn.TriggerEnter(rig.apple, zoomIn);
		StandIn.TriggerExit(rig.apple, zoomIn);
		StandIn.TriggerExit(rig.apple, zoomOut);
		// In scene 64, leaving both zones with the yellow form still gives 40; in scene 10 it
		// falls back to 20.
		Assert.Equal(buildIndex == 64 ? 40 : 20, Scrolling.distance);
	}

	// distance and heightOffset after entering, then after leaving; an object that is not the
	// apple changes nothing.
	[Theory]
	[InlineData(typeof(ZoomInTrigger), 20, 8, 20, 2)]
	[InlineData(typeof(ZoomOutTrigger), 40, 0, 20, 0)]
	[InlineData(typeof(ZoomOut_UpTrigger), 30, 8, 15, 2)]
	[InlineData(typeof(PinkZoomOut), 20, 8, 20, 0)]
	[InlineData(typeof(IceBlockCameraSwitch), 30, 0, 15, 0)]
	public void ZoomZonesSetTheCameraDistanceAndHeight(Type script, float inDistance, float inHeight, float outDistance, float outHeight)
	{
		// Reading a row: ZoomOut_UpTrigger sets distance 30 and height 8 inside, then 15 and 2
		// after; 20 and 0 are the rig's starting values.
		GameObject zone = null, stranger = null;
		StandIn.Build(() =>
		{
			rig = new Rig("Yellow");
			zone = Make("Zone");
			zone.AddComponent<BoxCollider>().isTrigger = true;
			Rig.Wire(zone.AddComponent(script), "cam", rig.camera.GetComponent<Camera>());
			stranger = Make("Worm", "EnemyWorm");
			stranger.AddComponent<BoxCollider>();
		});
		CameraTargetAttributes attributes = rig.Get<CameraTargetAttributes>();

		StandIn.TriggerEnter(stranger, zone);
		Assert.Equal(new[] { 20f, 0 }, new[] { Scrolling.distance, attributes.heightOffset });
		StandIn.TriggerEnter(rig.apple, zone);
		Assert.Equal(new[] { inDistance, inHeight }, new[] { Scrolling.distance, attributes.heightOffset });
		StandIn.TriggerExit(rig.apple, zone);
		Assert.Equal(new[] { outDistance, outHeight }, new[] { Scrolling.distance, attributes.heightOffset });
	}

	[Fact]
	public void SwitchZonesHandTheViewToTheirCameras()
	{
		Camera side = null, cave = null, ice = null, rear = null;
		GameObject caveZone = null, iceZone = null, rearZone = null, pillar = null, platform = null, spawner = null;
		StandIn.Build(() =>
		{
			rig = new Rig("Yellow");
			side = Make("Camera5").AddComponent<Camera>();
			cave = Make("Camera2").AddComponent<Camera>();
			ice = Make("Camera3").AddComponent<Camera>();
			rear = Make("RearCamera").AddComponent<Camera>();
			caveZone = Zone<ZoomCaveSideTrigger>();
			caveZone.GetComponent<ZoomCaveSideTrigger>().camera5 = side;
			caveZone.GetComponent<ZoomCaveSideTrigger>().camera2 = cave;
			iceZone = Zone<ZoomIceTrigger2>();
			ZoomIceTrigger2 iceSwitch = iceZone.GetComponent<ZoomIceTrigger2>();
			iceSwitch.icePillar = pillar = Make("IcePillar");
			iceSwitch.camera3 = ice;
			iceSwitch.spinningIcePlatforms = new[] { platform = Make("SpinningIce") };
			rearZone = Zone<ZoomRearLower>();
			ZoomRearLower rearSwitch = rearZone.GetComponent<ZoomRearLower>();
			rearSwitch.camera2 = rear;
			rearSwitch.zoomTrigger1 = rearZone;
			rearSwitch.snowBallSpawnPoint = spawner = Make("SnowBallSpawnPoint");
			spawner.AddComponent<SnowBallShoot>().snowBall = StandIn.Prefab("SnowBall").transform;
		});
		// The spinning platform is hidden before the first frame, and after that frame the side
		// and rear cameras are off.
		platform.SetActive(false);
		StandIn.Frame();
		Assert.False(side.enabled);
		Assert.False(rear.enabled);

		StandIn.TriggerEnter(rig.apple, caveZone);
		Assert.True(side.enabled);
		Assert.False(cave.enabled);

		// The ice zone shows the platforms again, hides the pillar, turns off the ice camera and
		// sets the distance to 30.
		StandIn.TriggerEnter(rig.apple, iceZone);
		Assert.True(platform.activeSelf);
		Assert.False(pillar.activeSelf);
		Assert.False(ice.enabled);
		Assert.Equal(30, Scrolling.distance);

		// The rear zone swaps the rig's camera for the rear one, lets the snowball spawner shoot
		// and deactivates itself, since its zoomTrigger1 is the zone itself.
		StandIn.TriggerEnter(rig.apple, rearZone);
		Assert.True(rear.enabled);
		Assert.False(rig.camera.GetComponent<Camera>().enabled);
		Assert.True(spawner.GetComponent<SnowBallShoot>().canShoot);
		Assert.False(rearZone.activeSelf);
	}

	[Fact]
	public void PointOfNoReturnHangsTheCameraBehindTheAppleAndKeepsItInView()
	{
		GameObject zone = null, effect = null, platform = null;
		Transform marker = null;
		StandIn.Build(() =>
		{
			rig = new Rig("Yellow");
			GameObject.Find("SpawnPoint").transform.position = new Vector3(30, 0, 0);
			zone = Zone<ZoomOutCameraChange>();
			ZoomOutCameraChange change = zone.GetComponent<ZoomOutCameraChange>();
			// The marker is a child of the apple, so it stays at (-8, 6, -12) from it wherever the
			// apple spawns, here at x = 30.
			change.rearCameraPosition = marker = Make("RearCameraPosition", "Untagged", rig.apple).transform;
			marker.localPosition = new Vector3(-8, 6, -12);
			change.particleFX = effect = Make("Snow");
			change.spinningIcePlatforms = new[] { platform = Make("SpinningIce") };
		});
		Assert.False(effect.activeSelf);
		StandIn.Frame();
		Assert.False(platform.activeSelf);

		// Entering switches off scrolling and focus and parents the camera to the apple; 4.1 s
		// later the camera sits on the marker and faces the apple.
		StandIn.TriggerEnter(rig.apple, zone);
		Assert.False(Scrolling.enabled);
		Assert.False(rig.camera.GetComponent<YellowCameraFocus>().enabled);
		Assert.Equal(rig.apple.transform, rig.camera.transform.parent);
		StandIn.Run(4.1f);
		Near(marker.position, rig.camera.transform.position);
		Near((rig.apple.transform.position - marker.position).normalized, rig.camera.transform.forward);
	}

	[Fact]
	public void TiltMovesThePrototypeAppleAndFire1ShootsOneFireball()
	{
		GameObject apple = null;
		StandIn.Build(() =>
		{
			apple = Make("Apple");
			apple.AddComponent<CharacterController>();
			iphonemovement tilt = apple.AddComponent<iphonemovement>();
			tilt.spawnPoint = Make("SpawnPoint").transform;
			tilt.spawnPoint.position = new Vector3(2, 0, 0);
			GameObject fireball = StandIn.Prefab("Fireball");
			fireball.tag = "fireball";
			fireball.AddComponent<Rigidbody>().useGravity = false;
			apple.AddComponent<appleShoot>().applefireballPrefab = fireball.transform;
			Make("applefireballspawnpoint", "Untagged", apple).transform.localPosition = new Vector3(1, 1, 0);
		});
		// The script has put the apple on its spawn point by the end of Build.
		Assert.Equal(new Vector3(2, 0, 0), apple.transform.position);
		// A tilt of -1 on y for 1 s moves the apple 10 units along x, from 2 to 12; OnDeath puts
		// it back on the spawn point.
		StandIn.Tilt(new Vector3(0, -1, 0));
		StandIn.Run(1);
		Assert.Equal(12, apple.transform.position.x, 3);
		apple.SendMessage("OnDeath");
		Assert.Equal(new Vector3(2, 0, 0), apple.transform.position);

		StandIn.Tilt(Vector3.zero);
		// Holding Fire1 for 0.1 s fires exactly one fireball at 40 along z. It starts from the
		// spawn child: the apple's (2, 0, 0) plus (1, 1, 0) gives x = 3, y = 1.
		StandIn.Hold("Fire1");
		StandIn.Run(0.1f);
		GameObject[] shots = GameObject.FindGameObjectsWithTag("fireball");
		Assert.Single(shots);
		Near(new Vector3(0, 0, 40), shots[0].GetComponent<Rigidbody>().velocity);
		Assert.Equal(new[] { 3f, 1 }, new[] { shots[0].transform.position.x, shots[0].transform.position.y });
	}

	// Standing on the steep side of a round hill, the prototype object slides down it.
	[Fact]
	public void PrototypeSlidesDownASteepSlope()
	{
		GameObject apple = null;
		StandIn.Build(() =>
		{
			Make("Hill").AddComponent<SphereCollider>().radius = 10;
			apple = Make("Apple");
			// (8, 7, 0) lies just outside the radius-10 hill, at a distance of about 10.63; in 0.2
			// s the object must move outward and down.
			apple.transform.position = new Vector3(8, 7, 0);
			apple.AddComponent<slidebehavior>().slideSpeed = 10;
		});
		StandIn.Run(0.2f);
		Assert.True(apple.transform.position.x > 8.5f);
		Assert.True(apple.transform.position.y < 6.7f);
	}

	[Fact]
	public void PrototypeHitsAndJumpButtonActOnlyOnTheirOwnCases()
	{
		GameObject apple = null, worm = null, red = null, button = null, wall = null, ball = null;
		StandIn.Scene(1, "FirstLevel", () => { });
		StandIn.Build(() =>
		{
			apple = Make("Apple");
			apple.AddComponent<CharacterController>();
			apple.AddComponent<bluecollision>();
			worm = Make("Worm", "worm");
			worm.AddComponent<SphereCollider>();
			worm.AddComponent<Rigidbody>();
			red = Make("RedApple", "Player");
			wall = Make("Wall");
			wall.AddComponent<BoxCollider>();
			ball = Make("Ball");
			ball.AddComponent<SphereCollider>();
			ball.AddComponent<Rigidbody>();
			button = Make("JumpButton");
			button.AddComponent<GUITexture>().pixelInset = new Rect(900, 20, 100, 100);
			button.AddComponent<iPhoneJumpButton>();
		});
		// The wall and the ball leave the worm in place, and only hitting the worm destroys it;
		// once redcollision is added, hitting the ball removes the RedApple tagged Player.
		StandIn.ControllerHit(apple, wall, Vector3.right, Vector3.left);
		StandIn.Frame();
		Assert.True(worm);
		StandIn.ControllerHit(apple, ball, Vector3.right, Vector3.left);
		StandIn.Frame();
		Assert.True(worm);
		StandIn.ControllerHit(apple, worm, Vector3.right, Vector3.left);
		StandIn.Frame();
		Assert.False(worm);
		apple.AddComponent<redcollision>();
		StandIn.ControllerHit(apple, ball, Vector3.right, Vector3.left);
		StandIn.Frame();
		Assert.False(red);

		// The button's inset covers x 900-1000 and y 20-120. A two-finger touch on it and a touch
		// at x = 500 load nothing; a single touch on it loads FirstLevel.
		Touch on = new Touch { position = new Vector2(950, 50), phase = TouchPhase.Began };
		StandIn.Touches(on, on);
		StandIn.Frame();
		StandIn.Touches(new Touch { position = new Vector2(500, 50), phase = TouchPhase.Began });
		StandIn.Frame();
		Assert.NotEqual(1, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
		StandIn.Touches(on);
		StandIn.Frame();
		Assert.Equal("FirstLevel", Application.loadedLevelName);
	}

	[Fact]
	public void ITweenSamplesMoveAndTurnOverTheirTimeAndTheLinkOpensTheSite()
	{
		GameObject mover = null, turner = null;
		StandIn.Build(() =>
		{
			mover = Make("Mover");
			mover.AddComponent<MoveSample>();
			turner = Make("Turner");
			turner.AddComponent<RotateSample>();
			Make("Info").AddComponent<SampleInfo>();
		});
		// The mover is near x = 1 at 0.6 s, at 2 by 1.1 s and back at 0 by 2.1 s; the turner faces
		// 90 degrees about x by 1.4 s.
		StandIn.Run(0.6f);
		Assert.Equal(1, mover.transform.position.x, 1);
		StandIn.Run(0.5f);
		Assert.Equal(2, mover.transform.position.x, 2);
		StandIn.Run(0.3f);
		Assert.InRange(Quaternion.Angle(Quaternion.Euler(90, 0, 0), turner.transform.rotation), 0, 0.1f);
		StandIn.Run(0.7f);
		Assert.Equal(0, mover.transform.position.x, 2);

		// Pressing the GUI control identified by the site address opens that address once.
		StandIn.PressGui("http://itween.pixelplacement.com");
		StandIn.Frame();
		Assert.Equal(new[] { "http://itween.pixelplacement.com" }, StandIn.OpenedUrls);
	}

	[Fact]
	public void ScreenshotToolCapturesEveryFrameIntoANewFolder()
	{
		string before = Environment.CurrentDirectory;
		string temp = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		Directory.CreateDirectory(temp);
		try
		{
			// Relative paths resolve against the current directory, so pointing it at the
			// temporary folder keeps the tool's folders there; finally restores the directory and
			// deletes everything.
			Environment.CurrentDirectory = temp;
			// With ScreenshotFolder already present, the tool picks ScreenshotFolder1 and leaves
			// the existing one empty.
			Directory.CreateDirectory("ScreenshotFolder");
			StandIn.Build(() => Make("Capture").AddComponent<TakeScreenShots_iPhone5>());
			// Adding the tool sets the screen to 1136 × 640 during Build.
			Assert.Equal(1136, Screen.width);
			Assert.Equal(640, Screen.height);
			StandIn.Run(0.2f);
			Assert.Equal(25, Time.captureFramerate);
			// At 25 captured frames a second, 0.2 s of running writes numbered shots, including
			// 0007, which are both recorded by StandIn and present on disk.
			Assert.Contains("ScreenshotFolder1/0007 shot.png", StandIn.Screenshots);
			Assert.True(File.Exists(Path.Combine("ScreenshotFolder1", "0007 shot.png")));
			Assert.Empty(Directory.GetFiles("ScreenshotFolder"));
		}
		finally
		{
			Environment.CurrentDirectory = before;
			Directory.Delete(temp, true);
		}
	}
}
