/*
 * Plays story levels built around the player and checks the menus, the time scale, the active
 * scene's build index and the PlayerPrefs keys. Each test loads a level through the local Level,
 * optionally adding Goal's pickup and seeds from the callback, then fires triggers, clicks or runs
 * time. Goal stores the objects it makes in fields, and the tests read those fields after Level
 * returns.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Rig;

// Jobs 11-14 and 16: the win and lose menus, the pause menu, the level goal with its save, the
// golden seeds and the level-1 flyover, each played in a story level built around the player.
public class StoryLevelTests : StandInTest
{
	/// <summary>
	/// Set only when a test's callback calls Goal; in other tests they stay null.
	/// </summary>
	GameObject green, goal, label, seedParticle;
	GameObject[] seeds;

	// Loads the level with this build index: the ad plugin kept from the boot scene, the player in
	// the given form and whatever else the test adds.
	Rig Level(int index, string form = "Red", System.Action more = null)
	{
		Rig rig = null;
		StandIn.Scene(index, "Level", () =>
		{
			rig = new Rig(form);
			if (more != null)
				more();
		});
		// Built once outside the level scene, only when no "Plugins" object can be found, so
		// repeated loads in one test reuse it.
		if (!GameObject.Find("Plugins"))
			StandIn.Build(() => Make("Plugins").AddComponent<PluginsManager>());
		StandIn.Load(index);
		StandIn.Frame();
		return rig;
	}

	// The level's goal and seeds on the apple, as a story level holds them: the green apple with
	// its "Pickup" zone, the seed label and ten golden seeds.
	void Goal(GameObject apple)
	{
		// Must run from the callback after the Rig constructor, because it finds gameMusic by name
		// and is given the "Parent"-tagged apple.
		ApplePickup pickup = apple.AddComponent<ApplePickup>();
		green = Make("GreenApple");
		green.transform.position = new Vector3(40, 0, 0);
		green.AddComponent<BoxCollider>();
		// No gravity, so the green apple stays at x 40 until the pickup moves it.
		green.AddComponent<Rigidbody>().useGravity = false;
		Make("GreenModel", "greenApple", green).AddComponent<Animation>();
		// Entering this trigger child, tagged "Pickup", counts as reaching the goal.
		goal = Make("Pickup", "Pickup", green);
		goal.AddComponent<BoxCollider>().isTrigger = true;
		pickup.greenParent = green;
		pickup.gameMusic = GameObject.Find("gameMusic");
		pickup.starParticles = StandIn.Prefab("Stars").transform;
		pickup.animatedControlledApple = Make("AnimatedApple", "Untagged", apple);
		pickup.animatedControlledApple.AddComponent<Animation>();

		SeedManager manager = apple.AddComponent<SeedManager>();
		label = Rig.Label("SeedLabel");
		label.tag = "Label";
		manager.seedParticle = seedParticle = Make("SeedParticle");
		// Starts not emitting; collecting all ten seeds is expected to turn emission on.
		seedParticle.AddComponent<ParticleEmitter>().emit = false;
		// Ten seeds tagged "seed", each with a trigger sphere and a SeedDestroy.
		seeds = Enumerable.Range(0, 10).Select(i => Make("Seed" + i, "seed")).ToArray();
		foreach (GameObject seed in seeds)
		{
			seed.AddComponent<SphereCollider>().isTrigger = true;
			seed.AddComponent<SeedDestroy>().seedParticle = StandIn.Prefab("SeedSparkle");
		}
	}

	static void Click(GameObject button)
	{
		// Reaches every component on the object that has an OnClick method.
		button.SendMessage("OnClick");
	}

	/// <summary>
	/// Seconds is the delay before the lost menu appears: the test checks it is hidden at seconds
	/// minus 0.1 and shown by seconds plus 0.1 (for Red, 7.9 and 8.1).
	/// </summary>
	[Theory]
	[InlineData("Red", 8)]    // AppleLife reaches the manager through AppleGameManager.SP
	[InlineData("Yellow", 6)] // AppleLife_Yellow through Camera.main
	public void FallingOutOfTheLevelShowsTheLostMenuAndAnInterstitial(string form, float seconds)
	{
		Rig rig = Level(5, form);
		Assert.False(rig.lost.activeSelf);
		Assert.False(rig.won.activeSelf);
		Assert.False(rig.complete.activeSelf);

		StandIn.TriggerExit(rig.apple, rig.bounds);
		StandIn.Run(seconds - 0.1f);
		Assert.False(rig.lost.activeSelf);
		StandIn.Run(0.2f);
		Assert.True(rig.lost.activeSelf);
		Assert.False(rig.won.activeSelf);
		Assert.Contains("displayInterstitial", Prime31.AdMobAndroid.calls);
	}

	[Fact]
	public void WinNeedsEveryPickupAndLossOnTheDashLevelsShowsBothMenus()
	{
		// Two objects tagged "Pickup", so the win takes two FoundMinis calls, and only one
		// interstitial is shown.
		Rig rig = Level(5, "Red", () => { Make("PickupA", "Pickup"); Make("PickupB", "Pickup"); });
		AppleGameManager.SP.FoundMinis();
		Assert.False(rig.won.activeSelf);
		AppleGameManager.SP.FoundMinis();
		Assert.True(rig.won.activeSelf);
		Assert.True(rig.complete.activeSelf);
		Assert.Single(Prime31.AdMobAndroid.calls, "displayInterstitial");

		// A level with no "Pickup" object (the dash levels) wins on its first FoundMinis.
		rig = Level(6);
		AppleGameManager.SP.FoundMinis();
		Assert.True(rig.won.activeSelf);

		rig = Level(13, "Dash");
		AppleGameManager.SP.SetGameOver();
		Assert.True(rig.lost.activeSelf);
		// On this Dash level, game over shows the lost and won menus together.
		Assert.True(rig.won.activeSelf);
	}

	[Fact]
	public void WinningTheWorldOneBossReturnsToTheMenuAfterTwoSeconds()
	{
		// On level 12, FoundMinis shows no menu; the scene changes to index 2 between 1.9 and 2.1
		// seconds.
		Rig rig = Level(12);
		AppleGameManager.SP.FoundMinis();
		Assert.False(rig.won.activeSelf);
		Assert.False(rig.complete.activeSelf);
		// Nothing in the game receives the camera's fadeOut: the engine logs it and goes on.
		Assert.Contains(StandIn.Errors, e => e.Contains("fadeOut"));
		StandIn.Run(1.9f);
		Assert.Equal(12, SceneManager.GetActiveScene().buildIndex);
		StandIn.Run(0.2f);
		Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
	}

	[Fact]
	public void PauseResumeAndQuitToTheMenu()
	{
		Rig rig = Level(5);
		GameObject pauseButton = GameObject.FindWithTag("GameController");
		GameObject resume = Make("Resume"), quit = Make("MainMenu");
		resume.AddComponent<ResumeGameButton>().pauseMenu = rig.pauseMenu;
		quit.AddComponent<MainMenuButton>();
		rig.pauseMenu.SetActive(false);

		// Pausing sets the time scale to 0 and resuming sets it back to 1.
		Click(pauseButton);
		Assert.Equal(0, Time.timeScale);
		Assert.True(rig.pauseMenu.activeSelf);
		Click(resume);
		Assert.Equal(1, Time.timeScale);
		Assert.False(rig.pauseMenu.activeSelf);

		Click(pauseButton);
		// Quitting restores the time scale at once, but the scene changes only on the next frame.
		Click(quit);
		Assert.Equal(1, Time.timeScale);
		StandIn.Frame();
		Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
	}

	[Fact]
	public void ReachingTheGreenAppleSavesTheUnlockAndSeedThenWins()
	{
		Rig rig = Level(5, "Red", () => Goal(GameObject.FindWithTag("Parent")));
		// Forced true so that reaching the goal also writes the seed key.
		rig.Get<ApplePickup>().gotAllSeeds = true;

		StandIn.TriggerEnter(rig.apple, goal);
		// From the theory rows, a level with index n unlocks Level(n-1) and writes Seed(n-2);
		// index 5 gives Level4Unlocked and Seed3.
		Assert.Equal(1, PlayerPrefs.GetInt("Level4Unlocked"));
		Assert.Equal(2, PlayerPrefs.GetInt("Seed3"));
		// The celebration cannot be paused.
		Click(GameObject.FindWithTag("GameController"));
		Assert.Equal(1, Time.timeScale);

		// By 2.2 s the music is off and the green apple moves upward; the won menu appears between
		// 8.0 and 8.2 s.
		StandIn.Run(2.2f);
		Assert.False(rig.music.activeSelf);
		Assert.True(goal.GetComponent<Collider>().isTrigger);
		Assert.True(green.GetComponent<Rigidbody>().velocity.y > 0);
		StandIn.Run(5.8f);
		Assert.False(green.activeSelf);
		Assert.False(rig.won.activeSelf);
		StandIn.Run(0.2f);
		Assert.True(rig.won.activeSelf);
		Assert.True(rig.complete.activeSelf);
	}

	[Theory]
	[InlineData(3, "Level2Unlocked", "Seed1")]
	[InlineData(11, "Level10Unlocked", "Seed9")]
	[InlineData(12, "Level11Unlocked", null)]
	[InlineData(56, "GameBeat", null)]
	public void EachLevelSavesItsOwnUnlockAndSeedOnlyWithAllSeeds(int index, string unlock, string seed)
	{
		Rig rig = Level(index, "Red", () => Goal(GameObject.FindWithTag("Parent")));
		StandIn.TriggerEnter(rig.apple, goal);
		Assert.Equal(1, PlayerPrefs.GetInt(unlock));
		// Rows with a null seed skip this check; the others show no seed key is written without
		// all seeds.
		if (seed != null)
			Assert.False(PlayerPrefs.HasKey(seed));
	}

	[Fact]
	public void TenGoldenSeedsCountOnTheLabelAndSetGotAllSeeds()
	{
		Rig rig = Level(5, "Red", () => Goal(GameObject.FindWithTag("Parent")));
		Assert.False(seedParticle.activeSelf);

		// After three seeds the label reads "3 / 10" and gotAllSeeds stays false; the remaining
		// seven bring it to "10 / 10".
		foreach (GameObject seed in seeds.Take(3))
			StandIn.TriggerEnter(rig.apple, seed);
		Assert.Equal("3 / 10", label.GetComponent<UILabel>().text);
		Assert.False(seeds[0].activeSelf);
		Assert.False(rig.Get<ApplePickup>().gotAllSeeds);

		foreach (GameObject seed in seeds.Skip(3))
			StandIn.TriggerEnter(rig.apple, seed);
		Assert.Equal("10 / 10", label.GetComponent<UILabel>().text);
		Assert.True(rig.Get<ApplePickup>().gotAllSeeds);
		Assert.True(seedParticle.activeSelf);
		Assert.True(seedParticle.GetComponent<ParticleEmitter>().emit);

		StandIn.TriggerEnter(rig.apple, goal);
		Assert.Equal(2, PlayerPrefs.GetInt("Seed3"));
	}

	[Fact]
	public void LevelOneFlyoverHidesThePlayerThenHandsBackControlFrozen()
	{
		Level1GameIntro intro = null;
		GameObject start = null, end = null;
		Camera camera2 = null;
		// These locals are assigned inside the build callback, which runs during the load.
		Rig rig = Level(3, "Red", () =>
		{
			intro = Make("Intro").AddComponent<Level1GameIntro>();
			intro.gameObject.AddComponent<AudioSource>();
			intro.camera1 = Camera.main;
			intro.camera2 = camera2 = Make("IntroCamera").AddComponent<Camera>();
			intro.introCameraStartPoint = (start = Make("IntroStart")).transform;
			intro.introCameraEndPoint = (end = Make("IntroEnd")).transform;
			end.transform.position = new Vector3(100, 20, -30);
			intro.showTutorial = Make("showTutorial");
			intro.howToPlayUI = Make("howToPlayUI");
			intro.mainAudio = StandIn.Asset<AudioClip>("MainTheme");
		});
		RedController controller = rig.Get<RedController>();
		Component[] renderers = rig.apple.GetComponentsInChildren(typeof(Renderer));
		Assert.False(intro.showTutorial.activeSelf);
		Assert.False(intro.howToPlayUI.activeSelf);
		Assert.True(camera2.enabled);
		Assert.False(intro.camera1.enabled);
		Assert.False(controller.canControl);
		Assert.All(renderers, r => Assert.False(((Renderer)r).enabled));
		Assert.Equal(0.2f, intro.GetComponent<AudioSource>().volume);
		Assert.True(intro.GetComponent<AudioSource>().isPlaying);

		StandIn.Run(4.98f);
		// IntroStart sits at the origin and IntroEnd at (100, 20, -30), so at about 5 seconds the
		// camera is near their midpoint (50, 10, -15).
		Assert.True(Vector3.Distance(new Vector3(50, 10, -15), camera2.transform.position) < 0.5f);
		StandIn.Run(3.1f);
		Assert.All(renderers, r => Assert.True(((Renderer)r).enabled));
		Assert.Equal(60, controller.movement.gravity);
		StandIn.Run(2f);
		Assert.True(intro.showTutorial.activeSelf);
		Assert.True(intro.camera1.enabled);
		Assert.False(camera2.enabled);
		Assert.True(controller.canControl);
		// The idle speed of 10000 multiplied by this time scale of 0.0001 gives 1.
		Assert.Equal(0.0001f, Time.timeScale);
		Assert.Equal(10000, rig.red.GetComponent<Animation>()["RedIdle"].speed, 0);
		Assert.Equal(end.transform.position, camera2.transform.position);
	}
}
