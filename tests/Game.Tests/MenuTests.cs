/*
 * Builds small Unity scenes through the StandIn and Rig helpers, drives them with frames, timed
 * runs, keys, mouse clicks, touches and OnClick messages, and asserts which objects are active,
 * which scene build index is loaded, and the scales, insets, audio and UI values that result. The
 * build lambdas assign into captured locals, so those locals hold values only after the Scene,
 * Load or Build call that runs the lambda. PlayerPrefs keys are set before the build, or before
 * the click or UpdateUserStatus call, because the lock icons are read from them at that moment.
 * MenuScene, Locks, Icon and LevelLoader are shared builders, and Active is the common assertion.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Rig;

// Jobs 3-10: cutscenes, main menu, world select, level icons, dash entry and the UI layout.
public class MenuTests : StandInTest
{
	/// <summary>
	/// Names run name0 to name(count-1) and line up with the array indices, so a count of 9 with
	/// "leaf" gives leaf0 to leaf8 and leafs[1] is "leaf1"; a null parent leaves the objects at the
	/// scene root.
	/// </summary>
	static GameObject[] Many(string name, int count, GameObject parent)
	{
		return Enumerable.Range(0, count).Select(i => Make(name + i, "Untagged", parent)).ToArray();
	}

	/// <summary>
	/// Checks activeSelf, not activeInHierarchy, so an object counts as active even when an
	/// ancestor such as the world is hidden; the message names the object and the state it should
	/// have had.
	/// </summary>
	static void Active(bool state, params GameObject[] objects)
	{
		foreach (GameObject go in objects)
			Assert.True(go.activeSelf == state, go.name + (state ? " should be active" : " should be inactive"));
	}

	static void Click(GameObject button)
	{
		// SendMessage calls OnClick on every component of that GameObject that has one, with no
		// raycast or pointer input involved, so the click works whatever the camera or screen
		// size.
		button.SendMessage("OnClick");
	}

	// The menu object tagged GameController with its MenuButtonLock, the icons of world 1 below it.
	static MenuButtonLock Locks(GameObject world)
	{
		// Counts are 9 leafs, 10 baby greens, 9 buttons and 9 yellow seeds. Leafs, greens and
		// seeds sit under their own group objects inside the world, while buttons and objectParent
		// are direct children, and worlds has one entry, so index 0 is world 1.
		MenuButtonLock locks = Make("GameController", "GameController").AddComponent<MenuButtonLock>();
		locks.worlds = new[] { world };
		locks.objectParents = new[] { Make("objectParent", "Untagged", world) };
		locks.leafs = Many("leaf", 9, Make("transparentLeafs", "Untagged", world));
		locks.babyGreens = Many("babyGreen", 10, Make("greenApples", "Untagged", world));
		locks.buttons = Many("button", 9, world);
		locks.yellowSeeds = Many("yellowSeed", 9, Make("yellowSeeds", "Untagged", world));
		return locks;
	}

	static void MenuScene(Action build)
	{
		// The camera is created before the test's build runs, so Camera.main already resolves
		// inside it, as LevelLoader and the dash test need; the scene gets build index 2, so a
		// later buildIndex of 2 means the menu is still loaded.
		StandIn.Scene(2, "MainMenu", () =>
		{
			Make("Menu Camera", "MainCamera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
			build();
		});
		StandIn.Load(2);
	}

	// Job 3
	static IntroSlideManager Intro()
	{
		IntroSlideManager intro = null;
		// The callback only runs during Load(1), so intro stays null until then.
		StandIn.Scene(1, "Intro", () =>
		{
			intro = Make("Intro").AddComponent<IntroSlideManager>();
			intro.slides = Many("slide", 5, null);
			intro.label = Many("label", 8, null);
			intro.audioController = Make("Music");
			// The clip is 80 s long, longer than the 68.9 s the playback test runs, so the music
			// can still be checked while it fades.
			intro.audioController.AddComponent<AudioSource>().clip = StandIn.Clip("introMusic", 80);
		});
		StandIn.Load(1);
		return intro;
	}

	static SlideChange Ending()
	{
		SlideChange ending = null;
		// Build creates the objects in the current scene without registering a scene index.
		StandIn.Build(() =>
		{
			ending = Make("Ending").AddComponent<SlideChange>();
			ending.gameWonUI = Make("gameWonUI");
			ending.menuMusic = Make("menuMusic");
			// The first ending test reads this AudioSource's volume after the won menu appears.
			ending.menuMusic.AddComponent<AudioSource>();
			ending.slide = Make("slide");
			ending.label = Make("label");
		});
		return ending;
	}

	[Fact]
	public void IntroShowsOnlyItsFirstCaptionAndAKeySkipsToLevelOne()
	{
		IntroSlideManager intro = Intro();
		Active(true, intro.label[0]);
		Active(false, intro.slides.Concat(intro.label.Skip(1)).ToArray());
		// One frame passes before Escape is held, so the key press lands in a later frame than the
		// intro's first one.
		StandIn.Frame();
		StandIn.Hold(KeyCode.Escape);
		StandIn.Frame();
		// The skip goes to build index 3, the same scene the timed playback reaches.
		Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
	}

	[Fact]
	public void IntroPlaysItsSlidesAndLoadsLevelOneAfterSixtyNineSeconds()
	{
		IntroSlideManager intro = Intro();
		AudioSource music = intro.audioController.GetComponent<AudioSource>();
		// At 5.1 s the first caption is gone, the first slide shows and the music is playing.
		StandIn.Run(5.1f);
		Active(false, intro.label[0]);
		Active(true, intro.slides[0]);
		Assert.True(music.isPlaying);
		// At 5.1 + 63.8 = 68.9 s the intro scene (index 1) is still loaded with every slide and
		// label hidden and the volume at most 0.1; at 69.1 s index 3 is loaded, so the load lands
		// between those two times.
		StandIn.Run(63.8f);
		Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
		Active(false, intro.slides.Concat(intro.label).ToArray());
		Assert.InRange(music.volume, 0, 0.1f);
		StandIn.Run(0.2f);
		Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
	}

	[Fact]
	public void EndingSlideRevealsTheWonMenuAfterItsCaptionOrAtATouch()
	{
		SlideChange ending = Ending();
		Active(false, ending.gameWonUI);
		// The won menu stays hidden from the start, and the caption shows by 2.1 s.
		StandIn.Run(2.1f);
		Active(true, ending.label);
		// By 2.1 + 17.5 = 19.6 s the won menu has replaced the slide and caption, and 2 s later
		// the menu music volume reads exactly 0.
		StandIn.Run(17.5f);
		Active(true, ending.gameWonUI);
		Active(false, ending.slide, ending.label);
		StandIn.Run(2);
		Assert.Equal(0, ending.menuMusic.GetComponent<AudioSource>().volume);

		// Reset keeps the objects and elapsed time of the first half out of the touch half.
		StandIn.Reset();
		ending = Ending();
		StandIn.Run(3);
		// A single Began touch 3 s in, long before the 19.6 s caption end, brings up the won menu
		// within one frame.
		StandIn.Touches(new Touch { position = new Vector2(10, 10), phase = TouchPhase.Began });
		StandIn.Frame();
		Active(true, ending.gameWonUI);
		Active(false, ending.slide, ending.label);
	}

	// Job 4
	[Fact]
	public void MenuStartsOnItsButtonsAndEachButtonSwapsItsPanels()
	{
		GameObject buttons = null, worm = null, logo = null, story = null, dash = null, logoStory = null, logoDash = null, back = null;
		GameObject howTo = null, menuBG = null, credits = null, bonus = null, world = null, dashUI = null, loading = null;
		// Time scale starts near zero, the value the lost menu in PlayerTests leaves. The
		// assertion after the first frame shows that the menu start-up puts it back to 1.
		Time.timeScale = 0.0001f;
		MenuScene(() =>
		{
			buttons = Make("menuButtons");
			worm = Make("worm");
			logo = Make("logo");
			menuBG = Make("menuBG");
			MenuStartup startup = Make("Startup").AddComponent<MenuStartup>();
			startup.menuButtons = buttons;
			startup.playStoryButton = story = Make("buttonPlayStory");
			startup.playDashButton = dash = Make("buttonPlayDash");
			startup.playStoryLogo = logoStory = Make("logoStory");
			startup.playStoryDash = logoDash = Make("logoDash");
			startup.mainBackButton = back = Make("mainBackButton");
			startup.howToPlay = howTo = Make("howToPlay");
			startup.creditsUI = credits = Make("creditsUI");
			startup.worldSelect = Make("worldSelect");
			startup.worldAssets = new[] { world = Make("worldAsset") };
			startup.dashUI = dashUI = Make("dashUI");
			startup.loadingScreen = loading = Make("loadingScreen");
			startup.babyGreens = Make("babyGreens");
			startup.yellowSeeds = Make("yellowSeeds");

			MenuButton_Play play = Make("Play", "Untagged", buttons).AddComponent<MenuButton_Play>();
			play.menuButtons = buttons;
			play.worm = worm;
			play.logo = logo;
			play.buttonPlayStory = story;
			play.buttonPlayDash = dash;
			play.logoStory = logoStory;
			play.logoDash = logoDash;
			play.mainBackButton = back;
			BackToMainButton toMain = back.AddComponent<BackToMainButton>();
			toMain.logoStory = logoStory;
			toMain.logoDash = logoDash;
			toMain.storyButton = story;
			toMain.dashButton = dash;
			toMain.mainMenuButtons = buttons;
			toMain.thisBackButton = back;
			toMain.logoMain = logo;
			toMain.worm = worm;
			HowToPlayButton how = Make("HowToPlay", "Untagged", buttons).AddComponent<HowToPlayButton>();
			how.howToPlay = howTo;
			how.mainMenu = buttons;
			how.menuBG = menuBG;
			how.worm = worm;
			how.logo = logo;
			CreditsButton creditsButton = Make("Credits", "Untagged", buttons).AddComponent<CreditsButton>();
			creditsButton.creditsUI = credits;
			creditsButton.mainUI = buttons;
			creditsButton.worm = worm;
			// bonus is assigned inside the argument, so Continue is made as a child of
			// bonusPurchasedUI, which stays active from the build.
			ContinueMenu next = Make("Continue", "Untagged", bonus = Make("bonusPurchasedUI")).AddComponent<ContinueMenu>();
			next.bonusPurchasedUI = bonus;
			next.mainMenuButtons = buttons;
		});
		StandIn.Frame();
		Assert.Equal(1f, Time.timeScale);
		Active(true, buttons, worm, logo);
		// Every panel hooked to MenuStartup is hidden on the first frame, including the world
		// asset and the loading screen.
		Active(false, story, dash, logoStory, logoDash, back, howTo, credits, world, dashUI, loading);

		// GameObject.Find returns only active objects, so Play has to be found while its parent,
		// menuButtons, is still shown.
		Click(GameObject.Find("Play"));
		Active(true, story, dash, logoStory, logoDash, back);
		Active(false, buttons, worm, logo);
		Click(back);
		Active(true, buttons, worm, logo);
		Active(false, story, dash, logoStory, logoDash, back);

		Click(GameObject.Find("HowToPlay"));
		Active(true, howTo);
		Active(false, buttons, worm, menuBG, logo);
		// How To Play hid the buttons, so the test shows them again; otherwise Find could not
		// reach Credits, which is their child.
		NGUITools.SetActive(buttons, true);
		Click(GameObject.Find("Credits"));
		Active(true, credits);
		Active(false, buttons, worm);
		Click(GameObject.Find("Continue"));
		Active(true, buttons);
		Active(false, bonus);
	}

	[Fact]
	public void MenuWormWalksItsWaypointsCarryingTheAppleOnlyTowardTheFirst()
	{
		GameObject worm = null, apple = null;
		StandIn.Build(() =>
		{
			worm = Make("worm");
			worm.AddComponent<Rigidbody>().useGravity = false;
			WormPatrolMenu patrol = worm.AddComponent<WormPatrolMenu>();
			patrol.apple = apple = Make("apple");
			// Index 0 is left null and is never assigned in this test. The worm heads first for
			// wp1 at z 10 and then for wp2 at z -10.
			patrol.pathpoint = new[] { null, Make("wp1").transform, Make("wp2").transform };
			patrol.pathpoint[1].position = new Vector3(0, 0, 10);
			patrol.pathpoint[2].position = new Vector3(0, 0, -10);
		});
		StandIn.Run(0.1f);
		Active(true, apple);
		// At 5 units per second the worm reaches wp1 around 2.0 s, so by 2.1 s it has put the
		// apple away. Walking back at -5, it reaches z -10 near 6.0 s.
		Assert.Equal(new Vector3(0, 0, 5), worm.GetComponent<Rigidbody>().velocity);
		StandIn.Run(2);
		Active(false, apple);
		StandIn.Run(1);
		Assert.Equal(-5, worm.GetComponent<Rigidbody>().velocity.z, 3);
		// Past the last waypoint the worm walks back to where it started.
		StandIn.Run(4.5f);
		Active(false, apple);
		Assert.Equal(5, worm.GetComponent<Rigidbody>().velocity.z, 3);
		Assert.InRange(worm.transform.position.z, -10, 0);
	}

	// Job 5
	[Fact]
	public void WorldSelectOpensFromStoryIntoAWorldAndBackRefreshingTheLocks()
	{
		// With only Level2Unlocked saved, opening story mode shows buttons[0] but not buttons[1].
		PlayerPrefs.SetInt("Level2Unlocked", 1);
		GameObject ui = null, list = null, world = null, menuBG = null, story = null, mainUI = null, worm = null, dashButton = null, dashBG = null;
		MenuButtonLock locks = null;
		MenuScene(() =>
		{
			ui = Make("worldSelectUI");
			list = Make("worldList", "Untagged", ui);
			world = Make("world1", "Untagged", ui);
			locks = Locks(world);
			menuBG = Make("menuBG");
			mainUI = Make("mainUI");
			worm = Make("worm");
			dashButton = Make("dashButton");
			StoryModeButton storyMode = (story = Make("buttonPlayStory")).AddComponent<StoryModeButton>();
			storyMode.worldSelectUI = ui;
			storyMode.menuBG = menuBG;
			storyMode.buttonPlayStory = story;
			storyMode.dashBG = dashBG = Make("dashBG");
			WorldSelectButton open = Make("World1Button", "Untagged", list).AddComponent<WorldSelectButton>();
			open.worldSelect = list;
			open.world = world;
			open.mainMenuBackground = menuBG;
			WorldBackButton worldBack = Make("WorldBack", "Untagged", world).AddComponent<WorldBackButton>();
			worldBack.currentWorld = world;
			worldBack.worldSelect = list;
			WorldSelectBackButton listBack = Make("ListBack", "Untagged", list).AddComponent<WorldSelectBackButton>();
			listBack.worldSelect = list;
			listBack.mainUI = mainUI;
			listBack.worm = worm;
			WorldSelectBackNew backNew = Make("BackNew", "Untagged", ui).AddComponent<WorldSelectBackNew>();
			backNew.worldSelectUI = ui;
			backNew.mainUIAssets = new[] { menuBG, worm };
			backNew.dashAssets = new[] { dashButton, null };
			// ui is hidden after the build, so the story click is what shows it; the list and
			// world1 are its children and keep their own active flags.
			ui.SetActive(false);
		});
		StandIn.Frame();

		Click(story);
		Active(true, ui, world, dashBG, locks.buttons[0]);
		Active(false, locks.buttons[1], menuBG, story);
		// Level3Unlocked is saved after the story click's lock refresh, so buttons[1] only appears
		// once World1Button refreshes the locks again.
		PlayerPrefs.SetInt("Level3Unlocked", 1);
		Click(GameObject.Find("World1Button"));
		Active(true, world, locks.buttons[1]);
		Active(false, list, menuBG);
		Click(GameObject.Find("WorldBack"));
		Active(true, list);
		Active(false, world);
		Click(GameObject.Find("ListBack"));
		Active(true, mainUI, worm);
		Active(false, list);
		worm.SetActive(false);
		// worm and dashButton are hidden by hand, so BackNew has to show them again. dashAssets
		// holds a null entry, and the test expects the click to show dashButton all the same.
		dashButton.SetActive(false);
		Click(GameObject.Find("BackNew"));
		Active(true, menuBG, worm, dashButton);
		Active(false, ui);
	}

	// Job 6
	[Fact]
	public void LockIconsFollowTheSavedLevelsAndSeedsOnlyWhileWorldOneIsOpen()
	{
		// With these keys, LevelNUnlocked maps to icon index N-2 (Level2 shows buttons[0] and
		// babyGreens[0] and hides leafs[0]), and SeedN with value 2 maps to yellowSeeds[N-1].
		PlayerPrefs.SetInt("Level2Unlocked", 1);
		PlayerPrefs.SetInt("Seed1", 2);
		MenuButtonLock locks = null;
		StandIn.Build(() => locks = Locks(Make("world1")));
		StandIn.Frame();
		Active(true, locks.buttons[0], locks.babyGreens[0], locks.leafs[1], locks.yellowSeeds[0], locks.objectParents[0]);
		Active(false, locks.leafs[0], locks.buttons[1], locks.babyGreens[1], locks.yellowSeeds[1]);

		PlayerPrefs.SetInt("Level3Unlocked", 1);
		// world 1 is hidden before the refresh. The unchanged buttons[1] and leafs[1] show that
		// UpdateUserStatus leaves the icons alone while the world is closed, and objectParents[0]
		// is hidden.
		locks.worlds[0].SetActive(false);
		locks.UpdateUserStatus();
		Active(false, locks.objectParents[0], locks.buttons[1]);
		Active(true, locks.leafs[1]);
	}

	[Fact]
	public void EmptySavesLockEveryLevelAndEachKeyUnlocksItsOwnIcon()
	{
		MenuButtonLock locks = null;
		StandIn.Build(() => locks = Locks(Make("world1")));
		StandIn.Frame();
		Active(true, locks.leafs);
		Active(false, locks.buttons.Concat(locks.babyGreens).Concat(locks.yellowSeeds).ToArray());

		// Keys Level2 to Level11 cover indices 0 to 9, enough for the ten baby greens as well as
		// the nine buttons and leafs.
		for (int n = 2; n <= 11; n++)
			PlayerPrefs.SetInt("Level" + n + "Unlocked", 1);
		for (int n = 1; n <= 9; n++)
			PlayerPrefs.SetInt("Seed" + n, 2);
		locks.UpdateUserStatus();
		Active(false, locks.leafs);
		Active(true, locks.buttons.Concat(locks.babyGreens).Concat(locks.yellowSeeds).ToArray());
	}

	// Job 7
	static GameObject Icon(string who, int idLevel)
	{
		GameObject icon = Make("Icon");
		// A 2 x 2 box at the origin lies on the ray through the screen centre from the camera that
		// MenuScene places at z -10 facing +z.
		icon.AddComponent<BoxCollider>().size = new Vector3(2, 2, 1);
		ButtonID id = icon.AddComponent<ButtonID>();
		id.who = who;
		id.idLevel = idLevel;
		return icon;
	}

	static GameObject LevelLoader()
	{
		MenuButtonLoadLevel loader = Make("LevelLoader").AddComponent<MenuButtonLoadLevel>();
		// LevelLoader has to be called inside a MenuScene build, after the camera exists, or
		// Camera.main is null.
		loader.loadCam = Camera.main;
		loader.loadingScreen = Make("loadingScreen");
		loader.loadingScreen.SetActive(false);
		loader.woohoo = StandIn.Asset<AudioClip>("woohoo");
		return loader.loadingScreen;
	}

	static void ClickScreenCentre()
	{
		// Integer division puts the pointer on the centre pixel. The button is held for one frame,
		// and no frame runs after the release.
		StandIn.Mouse(new Vector3(Screen.width / 2, Screen.height / 2, 0));
		StandIn.Hold(0);
		StandIn.Frame();
		StandIn.Release(0);
	}

	[Fact]
	public void ClickOnALevelIconShowsLoadingAndLoadsItsLevelTwoSecondsLater()
	{
		GameObject loading = null;
		MenuScene(() =>
		{
			Icon("levels", 5);
			loading = LevelLoader();
		});
		StandIn.Frame();
		ClickScreenCentre();
		Active(true, loading);
		// Exactly one clip is played at a point, and it is the loader's woohoo.
		Assert.Equal("woohoo", StandIn.ClipsAtPoint.Single().Key.name);
		// At 1.9 s the menu (index 2) is still loaded; by 2.0 s the level given by the icon's
		// idLevel, 5, has replaced it.
		StandIn.Run(1.9f);
		Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
		StandIn.Run(0.1f);
		Assert.Equal(5, SceneManager.GetActiveScene().buildIndex);
	}

	[Fact]
	public void ClickOnAWorldIconLoadsNothing()
	{
		GameObject loading = null;
		MenuScene(() =>
		{
			// The same click on an icon whose who is "worlds" plays no sound, shows no loading
			// screen and loads nothing even after 2.1 s.
			Icon("worlds", 5);
			loading = LevelLoader();
		});
		StandIn.Frame();
		ClickScreenCentre();
		StandIn.Run(2.1f);
		Active(false, loading);
		Assert.Empty(StandIn.ClipsAtPoint);
		Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
	}

	// Job 8
	[Theory]
	[InlineData("FujiDashButton", 13)]
	[InlineData("OtherDash", 14)]
	public void DashButtonFadesToBlackThenLoadsTheDashLevelOfItsName(string name, int level)
	{
		GameObject howTo = null;
		MenuScene(() =>
		{
			Camera.main.gameObject.AddComponent<CameraFade>();
			LoadDashLevel1 button = Make(name).AddComponent<LoadDashLevel1>();
			button.howToDashButton = howTo = Make("howToDashButton");
			button.woohoo = StandIn.Asset<AudioClip>("woohoo");
		});
		StandIn.Frame();
		Click(GameObject.Find(name));
		Active(false, howTo);
		Assert.Equal("woohoo", StandIn.ClipsAtPoint.Single().Key.name);
		StandIn.Run(1.9f);
		Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
		// At 1.9 s the menu is still loaded, but the fade overlay alpha on the main camera is
		// already between 0.9 and 1.
		Assert.InRange(Camera.main.GetComponent<CameraFade>().currentScreenOverlayColor.a, 0.9f, 1);
		StandIn.Run(0.2f);
		Assert.Equal(level, SceneManager.GetActiveScene().buildIndex);
	}

	[Fact]
	public void HowToDashShowsTheDashBackgroundAndHideDashAssetsKeepsTheDashButtonsHidden()
	{
		GameObject bg = null, dashBG = null, dashLock = null, button = null;
		GameObject[] dashButtons = null;
		MenuButtonLock locks = null;
		StandIn.Build(() =>
		{
			locks = Locks(Make("world1"));
			dashButtons = Many("dashButton", 3, null);
			HowToDash how = (button = Make("HowToDash")).AddComponent<HowToDash>();
			how.BG = bg = Make("BG");
			how.dashBG = dashBG = Make("dashBG");
			dashBG.SetActive(false);
			how.dashButtons = dashButtons;
			// gameManager points at the lock controller, so the HowToDash click can disable
			// MenuButtonLock.
			how.gameManager = locks.gameObject;
		});
		StandIn.Frame();
		Click(button);
		Active(true, dashBG);
		Active(false, bg, button);
		Active(false, dashButtons);
		Assert.False(locks.enabled);

		// The lock is enabled again so that HideDashAssets turning it off can be seen.
		locks.enabled = true;
		StandIn.Build(() =>
		{
			HideDashAssets hide = Make("HideDashAssets").AddComponent<HideDashAssets>();
			hide.dashButtons = dashButtons;
			hide.gameManager = locks.gameObject;
			hide.dashLock = dashLock = Make("dashLock");
		});
		// A dash button is shown after the build but before the frame, so the assertion shows
		// HideDashAssets hides it on that frame along with the dash lock.
		dashButtons[1].SetActive(true);
		StandIn.Frame();
		Active(false, dashButtons.Concat(new[] { dashLock }).ToArray());
		Assert.False(locks.enabled);
	}

	// Job 9: pop-up text, texture swap, background scaled by name (three names), text, UI root.
	static GameObject[] Scaled(int width, int height)
	{
		// The screen size is set before the build, so the scaling components see it from their
		// first frame. Indices are 0 popUp, 1 res, 2 to 4 the three named backgrounds and logo, 5
		// text and 6 the UIRoot.
		StandIn.ScreenSize(width, height);
		GameObject[] ui = null;
		StandIn.Build(() =>
		{
			ui = new[] { "popUp", "res", "Background_Main", "BackgroundVultaire", "Logo", "text", "collectibles" }.Select(n => Make(n)).ToArray();
			ui[0].AddComponent<ChangePopUpTextSize>();
			ui[1].AddComponent<Renderer>();
			ui[1].AddComponent<ChangeRes>().Gui_Change = StandIn.Asset<Texture2D>("Gui_Change");
			for (int i = 2; i <= 4; i++)
				ui[i].AddComponent<ChangeScale>();
			ui[5].AddComponent<ChangeTextSize>();
			ui[6].AddComponent<UIRoot>();
			ui[6].AddComponent<CollectiblesResize3GS>();
		});
		StandIn.Frame();
		return ui;
	}

	[Fact]
	public void UiScalesToTheSizesListedForA1024Screen()
	{
		StandIn.Build(() => Make("guiRect").AddComponent<GUITexture>().pixelInset = new Rect(0, 0, 100, 75));
		// GetScreenRect is added after the build to the existing guiTexture with a 100 x 75 inset;
		// its console lines are captured during the frame that Scaled runs.
		GameObject.Find("guiRect").AddComponent<GetScreenRect>();
		StringWriter log = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(log);
		GameObject[] ui;
		try
		{
			ui = Scaled(1024, 768);
		}
		finally
		{
			// Console output is restored in finally, so a failing build still leaves Console
			// writing to its usual output for later tests.
			Console.SetOut(console);
		}
		Assert.Equal(new Vector3(90, 90, 1), ui[0].transform.localScale);
		Assert.Equal(new Vector3(1500, -600, 0), ui[0].transform.localPosition);
		Assert.Equal("Gui_Change", ui[1].GetComponent<Renderer>().material.mainTexture.name);
		// The x scales follow the name order: Background_Main 170, BackgroundVultaire 2.9, Logo
		// 50.
		Assert.Equal(new[] { 170, 2.9f, 50 }, ui.Skip(2).Take(3).Select(g => g.transform.localScale.x));
		Assert.Equal(new Vector3(50, 50, 1), ui[5].transform.localScale);
		Assert.False(ui[6].GetComponent<UIRoot>().automatic);
		Assert.Equal(580, ui[6].GetComponent<UIRoot>().manualHeight);
		Assert.Contains("This gui element is 100 pixel wide.", log.ToString());
		Assert.Contains("This gui element is 75 pixel tall.", log.ToString());
	}

	[Fact]
	public void UiKeepsItsEditorValuesOnUnlistedScreensAndWidensBy26At1136()
	{
		GameObject[] ui = Scaled(1366, 768);
		// At 1366 x 768, a size not in the lists, every object keeps a scale of one, res gets no
		// texture, and UIRoot stays automatic with a manualHeight of 720.
		Assert.All(ui, g => Assert.Equal(Vector3.one, g.transform.localScale));
		Assert.Null(ui[1].GetComponent<Renderer>().material.mainTexture);
		Assert.True(ui[6].GetComponent<UIRoot>().automatic);
		Assert.Equal(720, ui[6].GetComponent<UIRoot>().manualHeight);

		ui = Scaled(1136, 640);
		// At 1136 x 640 only the x scale of res changes: 1 + 26 = 27, still with no texture swap.
		Assert.Equal(new Vector3(27, 1, 1), ui[1].transform.localScale);
		Assert.Null(ui[1].GetComponent<Renderer>().material.mainTexture);
	}

	// Job 10: left arrow, right arrow, joystick.
	static Rect[] Insets(int width, int height)
	{
		StandIn.ScreenSize(width, height);
		GUITexture[] textures = null;
		StandIn.Build(() =>
		{
			textures = new[] { Make("LeftArrow", "leftArrow"), Make("RightArrow", "rightArrow"), Make("Joystick") }.Select(g => g.AddComponent<GUITexture>()).ToArray();
			textures[0].gameObject.AddComponent<ArrowLeftScale>();
			textures[1].gameObject.AddComponent<ArrowScaleRight>();
			textures[2].gameObject.AddComponent<ChangeJoystickSize>();
		});
		// The insets are read straight after Build with no StandIn.Frame, so they are the values
		// set while building.
		return textures.Select(t => t.pixelInset).ToArray();
	}

	[Fact]
	public void ArrowsAndJoystickTakeTheirInsetsForA1024Screen()
	{
		// At 1024 the right arrow starts at x 138, which is 18 pixels past the left arrow's xMax
		// of 20 + 100 = 120.
		Assert.Equal(new[] { new Rect(20, 20, 100, 75), new Rect(138, 20, 100, 75), new Rect(150, 60, 258, 225) }, Insets(1024, 768));
	}

	[Theory]
	[InlineData(480, 320)]
	[InlineData(854, 480)]
	[InlineData(1280, 800)]
	[InlineData(1920, 1080)]
	[InlineData(2048, 1536)]
	[InlineData(2560, 1600)]
	public void RightArrowMatchesTheLeftArrowAndSitsBesideIt(int width, int height)
	{
		Rect[] insets = Insets(width, height);
		Rect left = insets[0], right = insets[1];
		Assert.NotEqual(new Rect(), left);
		Assert.Equal(new[] { left.y, left.width, left.height }, new[] { right.y, right.width, right.height });
		// For other sizes the right arrow may start anywhere from the left arrow's right edge to
		// one arrow width beyond it, so at 1024 the 138 lies within 120 to 220.
		Assert.InRange(right.x, left.xMax, left.xMax + left.width);
	}
}
