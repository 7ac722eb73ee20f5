using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

// The start: plays the engine's part for three scenes (splash, main menu, first story level) and
// prints what the game's own objects show after each step. Engine scenes are not here, so what
// each scene holds is registered in code; the trigger contacts the physics would find are
// delivered by Touching below.
static class Program
{
	static GameObject[] panels;
	static GameObject apple, worm, icon;
	static readonly List<GameObject> zones = new List<GameObject>();

	/// <summary>
	/// Every object gets a tag, "Untagged" unless one is given. The scripts find several of these
	/// objects by tag, so these tags must match the ones they look for.
	/// </summary>
	static GameObject Make(string name, string tag = "Untagged", GameObject parent = null)
	{
		GameObject go = new GameObject(name);
		go.tag = tag;
		if (parent != null)
			go.transform.parent = parent.transform;
		return go;
	}

	static GameObject[] Many(string name, int count, GameObject parent)
	{
		// Names run from name0 to name(count-1). Many("leaf", 9, world1) gives leaf0 to leaf8, all
		// under world1.
		return Enumerable.Range(0, count).Select(i => Make(name + i, "Untagged", parent)).ToArray();
	}

	static void Splash()
	{
		Make("Splash").AddComponent<FadeOutSplashScreen>();
		Make("Plugins").AddComponent<PluginsManager>();
	}

	static void Menu()
	{
		Make("Menu Camera", "MainCamera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
		GameObject menuButtons = Make("menuButtons"), worldSelect = Make("worldSelect"), loading = Make("loadingScreen");
		GameObject story = Make("buttonPlayStory"), dash = Make("buttonPlayDash"), world1 = Make("world1", "Untagged", worldSelect);
		// Active prints these panels in this order and skips any that are inactive or destroyed.
		panels = new[] { menuButtons, story, dash, worldSelect, loading };

		MenuStartup startup = Make("Startup").AddComponent<MenuStartup>();
		startup.menuButtons = menuButtons;
		startup.worldSelect = worldSelect;
		startup.loadingScreen = loading;
		startup.playStoryButton = story;
		startup.playDashButton = dash;

		MenuButtonLock locks = Make("GameController", "GameController").AddComponent<MenuButtonLock>();
		locks.worlds = new[] { world1 };
		locks.leafs = Many("leaf", 9, world1);
		locks.buttons = Many("button", 9, world1);
		locks.babyGreens = Many("babyGreen", 10, world1);
		locks.yellowSeeds = Many("yellowSeed", 9, world1);

		MenuButton_Play play = Make("Play").AddComponent<MenuButton_Play>();
		play.menuButtons = menuButtons;
		play.buttonPlayStory = story;
		play.buttonPlayDash = dash;
		StoryModeButton storyMode = story.AddComponent<StoryModeButton>();
		storyMode.worldSelectUI = worldSelect;
		storyMode.buttonPlayStory = story;
		storyMode.buttonPlayDash = dash;

		icon = Make("Level1Icon", "Untagged", world1);
		icon.AddComponent<BoxCollider>().size = new Vector3(2, 2, 1);
		ButtonID id = icon.AddComponent<ButtonID>();
		id.who = "levels";
		// 3 is the build index that Main registers for Level1.
		id.idLevel = 3;
		MenuButtonLoadLevel loader = Make("LevelLoader").AddComponent<MenuButtonLoadLevel>();
		// Camera.main finds the camera tagged MainCamera, so this line must run after the menu
		// camera above is made.
		loader.loadCam = Camera.main;
		loader.loadingScreen = loading;
	}

	static void Level()
	{
		// Clearing first keeps a reload of the level from holding zones left over from an earlier
		// load.
		zones.Clear();
		GameObject cam = Make("Main Camera", "MainCamera");
		cam.AddComponent<Camera>();
		cam.transform.position = new Vector3(0, 5, -20);
		AppleGameManager manager = cam.AddComponent<AppleGameManager>();
		manager.gameMenuWon = Make("gameMenuWon");
		manager.gameMenuLost = Make("gameMenuLost");
		manager.completeUI = Make("completeUI");
		// AppleLife looks up the "GameController" tag to reach its pause script, so this object
		// carries ApplePauseButton.
		Make("GameController", "GameController").AddComponent<ApplePauseButton>().pauseMenu = Make("pauseMenu");
		Make("LeftArrow", "leftArrow").AddComponent<GUITexture>().pixelInset = new Rect(20, 20, 100, 75);
		Make("RightArrow", "rightArrow").AddComponent<GUITexture>().pixelInset = new Rect(138, 20, 100, 75);
		GameObject music = Make("gameMusic");
		music.AddComponent<AudioSource>();
		GameObject stars = StandIn.Prefab("Stars");

		apple = Make("Apple", "Parent");
		apple.AddComponent<AudioSource>();
		apple.AddComponent<CameraTargetAttributes>();
		RedController controller = apple.AddComponent<RedController>();
		controller.spawnPoint = Make("SpawnPoint").transform;
		controller.gameMusic = music;
		AppleLife life = apple.AddComponent<AppleLife>();
		// AppleLife reads hearts 0 to 2 directly and uses both the Animation and the Renderer of
		// each one.
		life.healthHeart = Many("heart", 3, null);
		foreach (GameObject heart in life.healthHeart)
		{
			heart.AddComponent<Animation>();
			heart.AddComponent<Renderer>();
		}
		life.gameMusic = music;
		apple.AddComponent<EnemyDestroyPlayer>();
		ApplePickup pickup = apple.AddComponent<ApplePickup>();
		pickup.starParticles = stars.transform;
		pickup.gameMusic = music;
		apple.AddComponent<RedAnimation>();
		Make("Player", "Player", apple).AddComponent<Animation>();
		Make("Flash", "ColorFlash", apple).AddComponent<Renderer>();

		GameObject green = Make("GreenApple");
		green.transform.position = new Vector3(40, 0, 0);
		green.AddComponent<BoxCollider>();
		green.AddComponent<Rigidbody>().useGravity = false;
		pickup.greenParent = green;
		pickup.animatedControlledApple = Make("AnimatedApple", "Untagged", apple);
		pickup.animatedControlledApple.AddComponent<Animation>();
		Make("GreenModel", "greenApple", green).AddComponent<Animation>();
		zones.Add(Make("Pickup", "Pickup", green));
		// At local zero the box is centred on the green apple at (40, 0, 0). With size (2, 4, 2)
		// it covers x 39 to 41 and y -2 to 2.
		zones[0].transform.localPosition = Vector3.zero;
		zones[0].AddComponent<BoxCollider>().size = new Vector3(2, 4, 2);

		worm = Make("Worm");
		worm.transform.position = new Vector3(23, 0, 0);
		worm.AddComponent<Rigidbody>().useGravity = false;
		worm.AddComponent<AudioSource>();
		worm.AddComponent<Animation>();
		WormPatrol patrol = worm.AddComponent<WormPatrol>();
		patrol.speed = 1;
		patrol.pathpoint = new[] { null, Make("WormWaypoint").transform };
		patrol.pathpoint[1].position = new Vector3(27, 0, 0);
		GameObject stomp = Make("WormDeathTrigger", "EnemyDeathTrigger", worm);
		// Raised 2 above the worm, the stomp box covers x 21 to 25 and y 1.5 to 2.5 while the worm
		// is at (23, 0, 0). The apple's centre must be about 2 higher than the worm's to enter it.
		stomp.transform.localPosition = new Vector3(0, 2, 0);
		stomp.AddComponent<BoxCollider>().size = new Vector3(4, 1, 4);
		WormDeathTrigger death = stomp.AddComponent<WormDeathTrigger>();
		death.worm = worm;
		death.wormStarParticles = stars.transform;
		zones.Add(stomp);
	}

	// The physics' part: a trigger is entered when the apple's position comes inside its box.
	static void Touching()
	{
		// The loop walks a copy because zones are removed inside it.
		foreach (GameObject zone in zones.ToList())
		{
			// A destroyed zone compares as false in Unity and is skipped, and so is an inactive
			// one.
			if (!zone || !zone.activeInHierarchy)
				continue;
			// Only the apple's centre is tested, against an axis-aligned box around the zone's
			// position. Rotation, scale and the apple's own size are ignored.
			Vector3 d = apple.transform.position - zone.transform.position, half = zone.GetComponent<BoxCollider>().size * 0.5f;
			if (Mathf.Abs(d.x) <= half.x && Mathf.Abs(d.y) <= half.y && Mathf.Abs(d.z) <= half.z)
			{
				// Removing the zone before the trigger call makes each zone fire once, even if the
				// apple stays inside.
				zones.Remove(zone);
				StandIn.TriggerEnter(apple, zone);
			}
		}
	}

	static void Play(float seconds)
	{
		// Each frame stands for 0.02 seconds, with at least one frame. 1.1 seconds gives 55 frames
		// and 0.02 gives 1.
		for (int i = 0; i < Math.Max(1, (int)Math.Round(seconds / 0.02f)); i++)
		{
			StandIn.Frame();
			// Contacts are checked only in the level, the only scene that fills zones.
			if (SceneManager.GetActiveScene().buildIndex == 3)
				Touching();
		}
	}

	static string Active()
	{
		return string.Join(", ", panels.Where(p => p && p.activeInHierarchy).Select(p => p.name));
	}

	static void Main()
	{
		StandIn.Reset();
		StandIn.Scene(0, "Splash", Splash);
		StandIn.Scene(2, "MainMenu", Menu);
		StandIn.Scene(3, "Level1", Level);
		StandIn.Load(0);

		Play(1.1f);
		Console.WriteLine("1. Splash shown for one second: scene " + SceneManager.GetActiveScene().buildIndex + ", active panels: " + Active());

		GameObject.Find("Play").SendMessage("OnClick");
		Console.WriteLine("2. Play clicked: active panels: " + Active());
		GameObject.Find("buttonPlayStory").SendMessage("OnClick");
		Console.WriteLine("   Story clicked: active panels: " + Active());

		// Holding and releasing one frame apart makes a single click at the centre of the screen.
		StandIn.Mouse(new Vector3(Screen.width / 2, Screen.height / 2, 0));
		StandIn.Hold(0);
		Play(0.02f);
		StandIn.Release(0);
		Console.WriteLine("3. Level icon clicked: active panels: " + Active());
		Play(2.02f);
		Console.WriteLine("   Two seconds later: scene " + SceneManager.GetActiveScene().buildIndex + " (" + SceneManager.GetActiveScene().name + ")");

		StandIn.Axis("Horizontal", 1);
		Play(1.0f);
		StandIn.Hold("A");
		Play(0.02f);
		StandIn.Release("A");
		Console.WriteLine("4. The apple walks right and jumps: apple at " + apple.transform.position + ", worm at " + worm.transform.position);
		Play(0.8f);
		Console.WriteLine("   It lands on the worm and bounces: apple at " + apple.transform.position + ", worm patrolling: " + worm.GetComponent<WormPatrol>().enabled);
		Play(1.0f);
		Console.WriteLine("   The worm pops: worm active: " + worm.activeSelf);

		StandIn.Axis("Horizontal", 0);
		Play(0.5f);
		Console.WriteLine("5. The apple reaches the green apple: apple at " + apple.transform.position + ", PlayerPrefs Level2Unlocked = " + PlayerPrefs.GetInt("Level2Unlocked"));
		Play(8.2f);
		// GameObject.Find returns only active objects, so these checks report whether each menu is
		// showing.
		Console.WriteLine("   After the celebration: won menu active: " + (GameObject.Find("gameMenuWon") != null) + ", level complete shown: " + (GameObject.Find("completeUI") != null));
	}
}
