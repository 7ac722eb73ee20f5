/*
 * Drives the Dash course through whole runs. Course builds seeds, a special seed, a stompable worm
 * and a finish line into the scene for a build index and loads it. CountDown waits out the
 * frozen-time countdown. Each test then steps time, raises hits and triggers, and checks the
 * apple, the score labels and the saved scores. Course must come first, since it refills the rig
 * and object fields the tests read.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Rig;

public class DashTests : StandInTest
{
	/// <summary>
	/// Replaced on every Course call, so anything taken from an earlier call belongs to the
	/// previous load.
	/// </summary>
	Rig rig;
	GameObject[] seeds;
	GameObject special, worm, stomp, finish;

	/// <summary>
	/// The lambda given to StandIn.Scene adds the course's objects for that build index, and
	/// StandIn.Load then loads it. Build 13 is the default; the score test also runs 14 to show
	/// that each build saves under its own key.
	/// </summary>
	void Course(int buildIndex = 13)
	{
		StandIn.Scene(buildIndex, "Dash", () =>
		{
			rig = new Rig("Dash");
			GameObject sparkle = StandIn.Prefab("SeedParticle");
			seeds = Enumerable.Range(0, 3).Select(i => Make("Seed" + i)).ToArray();
			foreach (GameObject seed in seeds)
			{
				seed.AddComponent<BoxCollider>().isTrigger = true;
				seed.AddComponent<SeedDash>().seedParticle = sparkle;
			}
			special = Make("Special");
			special.AddComponent<BoxCollider>().isTrigger = true;
			special.AddComponent<SeedDash_Special>().seedParticle = sparkle;
			worm = Make("Worm");
			worm.AddComponent<Rigidbody>().useGravity = false;
			worm.AddComponent<AudioSource>();
			worm.AddComponent<Animation>();
			worm.AddComponent<WormPatrol>().pathpoint = new Transform[1];
			// The stomp zone is a child of the worm, tagged EnemyDeathTrigger. It is handed the
			// worm and the star particles to use when the worm dies.
			stomp = Make("WormDeathTrigger", "EnemyDeathTrigger", worm);
			stomp.AddComponent<BoxCollider>().isTrigger = true;
			Dash_WormDeathTrigger death = stomp.AddComponent<Dash_WormDeathTrigger>();
			death.worm = worm;
			death.wormStarParticles = StandIn.Prefab("Stars").transform;
			finish = Make("FinishLine", "Finish");
			finish.AddComponent<BoxCollider>().isTrigger = true;
		});
		StandIn.Load(buildIndex);
	}

	static string Text(GameObject label)
	{
		return label.GetComponent<UILabel>().text;
	}

	// The countdown runs in frozen time for about five real seconds before the run starts.
	void CountDown()
	{
		StandIn.Run(5.1f);
	}

	[Fact]
	public void DashAppleRunsRightByItselfAndJumpsWhenAsked()
	{
		Course();
		CountDown();
		DashController_Lightning dash = rig.Get<DashController_Lightning>();
		// Over one second the apple moves 14.5 to 15.1 units along x, about 15 units a second,
		// while facing +x (yaw 90).
		float x = rig.apple.transform.position.x;
		StandIn.Run(1);
		Assert.InRange(rig.apple.transform.position.x - x, 14.5f, 15.1f);
		Assert.Equal(90, rig.apple.transform.eulerAngles.y, 3);
		Assert.True(rig.red.GetComponent<Animation>().IsPlaying("Moving"));

		// A one-frame press of A is enough to start the jump. 0.2 s later the apple is 3 to 4.5
		// units up.
		StandIn.Hold("A");
		StandIn.Frame();
		StandIn.Release("A");
		Assert.True(dash.jump.jumping);
		StandIn.Run(0.2f);
		Assert.InRange(rig.apple.transform.position.y, 3, 4.5f);

		// A hit on a pad tagged boost sets the speed to 120, and within a second it falls back to
		// 14–20.
		GameObject pad = Make("BoostPad", "boost");
		pad.AddComponent<BoxCollider>();
		StandIn.ControllerHit(rig.apple, pad, Vector3.right, Vector3.left);
		Assert.Equal(120, dash.movement.speed);
		StandIn.Run(1);
		Assert.InRange(dash.movement.speed, 14, 20);
	}

	[Fact]
	public void PowerUpZoomsOutAndHidesTheRedApple()
	{
		Course();
		CountDown();
		DashController_Lightning dash = rig.Get<DashController_Lightning>();
		dash.yellowSong = StandIn.Asset<AudioClip>("yellowSong");
		StandIn.ControllerHit(rig.apple, rig.powerup, Vector3.right, Vector3.left);
		Assert.Equal(40, rig.camera.GetComponent<YellowCameraScrolling>().distance);
		Assert.False(rig.red.activeSelf);
		Assert.False(rig.powerup.activeSelf);
		AudioSource song = rig.music.GetComponent<AudioSource>();
		Assert.True(song.isPlaying && song.clip == dash.yellowSong);
		// The run goes on at the speed the apple had.
		float x = rig.apple.transform.position.x;
		StandIn.Run(1);
		Assert.InRange(rig.apple.transform.position.x - x, 14.5f, 15.1f);
	}

	[Fact]
	public void CountdownShowsThreeTwoOneGoInFrozenTimeThenStartsTheMusic()
	{
		Course();
		StandIn.Frame();
		Assert.Equal(0.0001f, Time.timeScale);
		Assert.False(rig.music.activeSelf);
		int[] shown = new int[5];
		// Samples which countdown object is active at 1.5, 2.5, 3.5, 4.5 and 5.5 s: index 2, 1, 0,
		// then 3, and none (-1) once the run has started. At the 3.5 s sample the apple has still
		// not left x = 0.
		for (int second = 0; second < 5; second++)
		{
			StandIn.Run(second == 0 ? 1.5f : 1);
			shown[second] = System.Array.FindIndex(rig.Get<DashScore>().dashCountDown, c => c.activeSelf);
			if (second == 2)
				Assert.InRange(rig.apple.transform.position.x, 0, 0.1f);
		}
		Assert.Equal(new[] { 2, 1, 0, 3, -1 }, shown);
		Assert.Equal(1, Time.timeScale);
		Assert.True(rig.music.activeSelf);
	}

	[Theory]
	[InlineData(13, "Score1")]
	[InlineData(14, "Score4")]
	public void CollectiblesStompAndFinishAddUpAndTheBestRunIsKept(int buildIndex, string key)
	{
		// A seed is worth 10 (the fall test saves 10 for one seed) and the Dash worm stomp 100
		// (see EnemyTests). So 3 × 10 + special + 100 = 180 leaves 50 for the special, matching
		// the pow50 popup.
		Course(buildIndex);
		CountDown();
		DashScore score = rig.Get<DashScore>();
		foreach (GameObject seed in seeds)
			StandIn.TriggerEnter(rig.apple, seed);
		StandIn.TriggerEnter(rig.apple, special);
		Assert.True(score.pow50.activeSelf);
		StandIn.TriggerEnter(rig.apple, stomp);
		// The label catches up after about a second, by which time the special, the worm and the
		// popup are gone.
		StandIn.Run(1.1f);
		Assert.Equal("180", Text(score.scoreLabel));
		Assert.False(special.activeSelf || worm.activeSelf || score.pow50.activeSelf);

		// The finish turns the controller off and adds 250, so the label reads 430 after 2.1 s. 4
		// s later the score is saved under Score1 for build 13 or Score4 for build 14.
		StandIn.TriggerEnter(rig.apple, finish);
		Assert.False(finish.activeSelf);
		Assert.False(rig.Get<DashController_Lightning>().enabled);
		StandIn.Run(2.1f);
		Assert.Equal("430", Text(score.scoreLabel));
		StandIn.Run(4);
		Assert.Equal(430, PlayerPrefs.GetInt(key));
		Assert.Equal("Last Run: 430", Text(score.scoreGUI));
		Assert.Equal("High Score: 430", Text(score.highScoreGUI));
		Assert.True(rig.won.activeSelf);
		Assert.True(score.newHighScoreGUI.activeSelf);

		// A second run with only the finish bonus keeps the best score.
		Course(buildIndex);
		CountDown();
		StandIn.TriggerEnter(rig.apple, finish);
		// Only the 250 finish bonus this time. Being under 430, it shows as the last run but
		// leaves the saved best alone.
		StandIn.Run(6.1f);
		Assert.Equal(430, PlayerPrefs.GetInt(key));
		Assert.Equal("Last Run: 250", Text(rig.Get<DashScore>().scoreGUI));
		Assert.Equal("High Score: 430", Text(rig.Get<DashScore>().highScoreGUI));
	}

	[Fact]
	public void FallingOutOfTheCourseEndsTheRunAndSavesItsScore()
	{
		Course();
		CountDown();
		DashController_Lightning dash = rig.Get<DashController_Lightning>();
		StandIn.TriggerEnter(rig.apple, seeds[0]);
		// Leaving the bounds trigger takes control away at once. After 1.1 s the life is 0 and
		// time is frozen again. Only a second later do the lost and won screens appear together,
		// with the one seed's 10 saved.
		StandIn.TriggerExit(rig.apple, rig.bounds);
		Assert.False(dash.canControl);
		StandIn.Run(1.1f);
		Assert.Equal(0, rig.Get<AppleLife_Dash>().currentLife);
		Assert.Equal(0.0001f, Time.timeScale);
		Assert.False(rig.lost.activeSelf);
		StandIn.Run(1);
		Assert.True(rig.lost.activeSelf && rig.won.activeSelf);
		Assert.Equal(10, PlayerPrefs.GetInt("Score1"));
	}

	[Fact]
	public void EnteringTheCaveFadesOutMovesAppleAndCameraInsideAndFadesBack()
	{
		// Builds its own scene instead of calling Course: a cave entrance trigger, a second and a
		// third camera, a cave start at x = 500, and the objects the entrance hides or shows.
		Dash_EnterCave cave = null;
		GameObject entrance = null;
		StandIn.Scene(13, "Dash", () =>
		{
			rig = new Rig("Dash");
			entrance = Make("CaveEntrance");
			entrance.AddComponent<BoxCollider>().isTrigger = true;
			cave = entrance.AddComponent<Dash_EnterCave>();
			cave.camera2 = Make("Camera2").AddComponent<Camera>();
			cave.camera2.gameObject.AddComponent<CameraFade>();
			cave.camera3 = Make("Camera3").AddComponent<Camera>();
			cave.caveStartPosition = Make("CaveStart").transform;
			cave.caveStartPosition.position = new Vector3(500, 0, 0);
			cave.caveCameraPosition = Make("CaveCamera").transform;
			cave.caveCameraPosition.position = new Vector3(490, 6, -15);
			cave.rearPosition = new[] { Make("Rear0"), Make("Rear1") };
			cave.collectibles = new[] { Make("Seeds"), Make("CaveSeeds"), Make("BonusSeeds") };
		});
		StandIn.Load(13);
		CountDown();
		Assert.False(cave.camera3.enabled);
		Assert.False(cave.collectibles[1].activeSelf || cave.collectibles[2].activeSelf);
		CameraFade fade = cave.camera2.GetComponent<CameraFade>();

		// Half a second after entry the overlay is about half faded (alpha 0.4–0.6). By 1.02 s
		// camera2 hangs from the apple, the apple is at the cave start, the rear and outside seeds
		// are hidden and the cave seeds shown. One more second clears the overlay with camera2
		// facing the apple.
		StandIn.TriggerEnter(rig.apple, entrance);
		StandIn.Run(0.5f);
		Assert.InRange(fade.currentScreenOverlayColor.a, 0.4f, 0.6f);
		StandIn.Run(0.52f);
		Assert.Equal(rig.apple.transform, cave.camera2.transform.parent);
		Assert.InRange(rig.apple.transform.position.x, 500, 501);
		Assert.False(cave.rearPosition[0].activeSelf || cave.rearPosition[1].activeSelf || cave.collectibles[0].activeSelf);
		Assert.True(cave.collectibles[1].activeSelf);
		StandIn.Run(1);
		Assert.Equal(0, fade.currentScreenOverlayColor.a, 3);
		Near((rig.apple.transform.position - cave.camera2.transform.position).normalized, cave.camera2.transform.forward);
	}

	/// <summary>
	/// Vectors count as equal when they differ by less than 0.01 in length. The failure message
	/// prints both.
	/// </summary>
	static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.True((expected - actual).magnitude < 0.01f, "expected " + expected + ", was " + actual);
	}
}
