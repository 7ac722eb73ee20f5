/*
 * Each test builds a numbered level scene around a Rig and adds hint or quest components to its
 * apple. It then drives contacts, hits and button clicks through StandIn and checks which panels
 * are active and what Time.timeScale is. A shown hint holds time at 0.0001 until its button puts
 * it back to 1. Some hints come back on every contact, while others show once or are kept off by
 * PlayerPrefs flags that survive a reload. The last test walks the level 4 wizard through the
 * intro, the acorn deliveries and the final spell.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Rig;

// Jobs 15 and 17: the hint pop-ups that freeze the level until their button is clicked, and the
// wizard of level 4 with the acorn quest.
public class PopUpTests : StandInTest
{
	/// <summary>
	/// Registers a scene builder under the given index, loads that scene and steps one frame before
	/// returning. The builder creates a Rig of the given form and hands its apple to more. The
	/// returned rig is the one made inside the builder, so it stays null until StandIn.Load runs
	/// the builder.
	/// </summary>
	static Rig Level(int index, string form, System.Action<GameObject> more)
	{
		Rig rig = null;
		StandIn.Scene(index, "Level", () =>
		{
			rig = new Rig(form);
			more(rig.apple);
		});
		StandIn.Load(index);
		StandIn.Frame();
		return rig;
	}

	/// <summary>
	/// SendMessage calls OnClick on every component of the button object, so this reaches whichever
	/// button script the test attached.
	/// </summary>
	static void Click(GameObject button)
	{
		button.SendMessage("OnClick");
	}

	/// <summary>
	/// Reports a controller hit from the apple into the other object, passing the same fixed pair
	/// of direction vectors every time.
	/// </summary>
	static void Hit(Rig rig, GameObject other)
	{
		StandIn.ControllerHit(rig.apple, other, Vector3.right, Vector3.left);
	}

	[Fact]
	public void PowerUpHintShowsUntilContinueAndOnlyOnceInLevel65()
	{
		GameObject yellowUI = null, button = null;
		// The builder adds the yellow hint to the apple and a separate continue button, and the
		// panel must start hidden.
		Rig rig = Level(65, "Yellow", apple =>
		{
			yellowUI = Make("yellowUI");
			apple.AddComponent<UI_Yellow>().yellowUI = yellowUI;
			button = Make("ContinueButton");
			button.AddComponent<ContinueButtonYellow>();
		});
		Assert.False(yellowUI.activeSelf);

		// One frame is stepped after the hit before checking the panel and the 0.0001 time scale.
		// Clicking continue then restores a time scale of 1 and stores NoShowDrappela as 1.
		Hit(rig, rig.powerup);
		StandIn.Frame();
		Assert.True(yellowUI.activeSelf);
		Assert.Equal(0.0001f, Time.timeScale);
		Click(button);
		StandIn.Frame();
		Assert.Equal(1, Time.timeScale);
		Assert.False(yellowUI.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("NoShowDrappela"));

		// Reloading reruns the builder, so yellowUI and button now point at fresh objects. The
		// stored NoShowDrappela flag keeps the panel closed and time at 1.
		StandIn.Load(65);
		StandIn.Frame();
		Hit(rig, rig.powerup);
		StandIn.Frame();
		Assert.False(yellowUI.activeSelf);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void SeedPlatformAndKeyHintsFreezeUntilTheirButtonsAndCanBeTurnedOff()
	{
		CollectFirstSeedUI hints = null;
		GameObject platform = null, seed = null, goOn = null, dontShow = null;
		// All three hint panels and the pause platform are fields of one CollectFirstSeedUI. The
		// seed is a trigger sphere, while the platform is a solid box that is hit.
		Rig rig = Level(5, "Red", apple =>
		{
			hints = apple.AddComponent<CollectFirstSeedUI>();
			hints.goldenSeedUI = Make("goldenSeedUI");
			hints.pauseUI = Make("pauseUI");
			hints.keyUI = Make("keyUI");
			hints.pausePlatform = platform = Make("PausePlatform");
			platform.AddComponent<BoxCollider>();
			seed = Make("Seed", "seed");
			seed.AddComponent<SphereCollider>().isTrigger = true;
			goOn = Make("SeedContinue");
			goOn.AddComponent<GoldenSeedContinueButton>().goldenSeedMenu = hints.goldenSeedUI;
			dontShow = Make("DontShow");
			dontShow.AddComponent<DontShowTutorials>().tutorialUI = hints.pauseUI;
		});
		Animation idle = rig.red.GetComponent<Animation>();
		Assert.False(hints.goldenSeedUI.activeSelf || hints.pauseUI.activeSelf || hints.keyUI.activeSelf);

		StandIn.TriggerEnter(rig.apple, seed);
		Assert.True(hints.goldenSeedUI.activeSelf);
		Assert.Equal(0.0001f, Time.timeScale);
		// The idle clip's speed is raised before the click, so the check below shows that
		// continuing sets it back to 1.
		idle["RedIdle"].speed = 10000;
		Click(goOn);
		Assert.False(hints.goldenSeedUI.activeSelf);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(1, idle["RedIdle"].speed);
		// A second seed contact opens nothing, so the seed hint shows only once.
		StandIn.TriggerEnter(rig.apple, seed);
		Assert.False(hints.goldenSeedUI.activeSelf);
		Assert.Equal(1, Time.timeScale);

		// The key hint opens on every contact; the platform hint once.
		Hit(rig, rig.key);
		Assert.True(hints.keyUI.activeSelf);
		// The key hint has no button in this scene, so the test closes it by hand before hitting
		// the key again.
		hints.keyUI.SetActive(false);
		Hit(rig, rig.key);
		Assert.True(hints.keyUI.activeSelf);
		hints.keyUI.SetActive(false);

		Hit(rig, platform);
		Assert.True(hints.pauseUI.activeSelf);
		Assert.Equal(0.0001f, Time.timeScale);
		// DontShow closes the platform hint and restores time without logging errors. After it,
		// hitting the key no longer opens the key hint either.
		Click(dontShow);
		Assert.False(hints.pauseUI.activeSelf);
		Assert.Equal(1, Time.timeScale);
		Assert.Empty(StandIn.Errors);
		Hit(rig, rig.key);
		Assert.False(hints.keyUI.activeSelf);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void JumpPadHintShowsOnceUntilLevel4IsUnlockedAndHowToPlayReplacesTheTutorial()
	{
		JumpPadUI hint = null;
		GameObject pad = null;
		// The setup is kept as a delegate so the same level can be rebuilt after the unlock flag
		// is set.
		System.Action<GameObject> build = apple =>
		{
			hint = apple.AddComponent<JumpPadUI>();
			hint.jumpUI = Make("jumpUI");
			hint.jumpPad = pad = Make("JumpPad", "jumpPad");
			pad.AddComponent<BoxCollider>();
		};
		Rig rig = Level(5, "Red", build);
		Assert.False(hint.jumpUI.activeSelf);
		Hit(rig, pad);
		Assert.True(hint.jumpUI.activeSelf);
		Assert.Equal(0.0001f, Time.timeScale);
		// Closed by hand, the hint does not return on a second hit in the same load.
		hint.jumpUI.SetActive(false);
		Hit(rig, pad);
		Assert.False(hint.jumpUI.activeSelf);

		// With Level4Unlocked stored as 1, a fresh load of level 5 keeps the jump pad hint closed
		// and time at 1.
		PlayerPrefs.SetInt("Level4Unlocked", 1);
		rig = Level(5, "Red", build);
		Hit(rig, pad);
		Assert.False(hint.jumpUI.activeSelf);
		Assert.Equal(1, Time.timeScale);

		// ShowTutorials is tried outside the level. Its click hides the tutorial panel and shows
		// the how-to-play panel, which starts inactive.
		GameObject tutorial = Make("tutorialUI"), howToPlay = Make("howToPlayUI");
		howToPlay.SetActive(false);
		ShowTutorials show = Make("ShowTutorials").AddComponent<ShowTutorials>();
		show.tutorialUI = tutorial;
		show.howToPlayUI = howToPlay;
		Click(show.gameObject);
		Assert.False(tutorial.activeSelf);
		Assert.True(howToPlay.activeSelf);
	}

	[Fact]
	public void ThreeAcornsBroughtToTheWizardMakeHimCastAndRaiseTheJumpPads()
	{
		AcornCollect quest = null;
		GameObject button = null;
		Rig rig = Level(6, "Yellow", apple =>
		{
			quest = apple.AddComponent<AcornCollect>();
			// The three acorns and the wizard zone are trigger spheres, because the apple only
			// enters them.
			quest.acorns = Enumerable.Range(0, 3).Select(i => Make("Acorn" + i)).ToArray();
			quest.wizardZone = Make("WizardZone");
			foreach (GameObject zone in quest.acorns.Append(quest.wizardZone))
				zone.AddComponent<SphereCollider>().isTrigger = true;
			quest.jumpPads = Enumerable.Range(0, 3).Select(i => Make("JumpPad" + i)).ToArray();
			quest.powerTree = Enumerable.Range(0, 2).Select(i => Make("PowerTree" + i)).ToArray();
			quest.wizardUI = Make("wizardUI");
			// The labels and the button are children of wizardUI, so their activeInHierarchy
			// follows the panel.
			quest.wizardLabel1 = Make("wizardLabel1", "Untagged", quest.wizardUI);
			quest.wizardLabel2 = Make("wizardLabel2", "Untagged", quest.wizardUI);
			quest.wizardLabel3 = Make("wizardLabel3", "Untagged", quest.wizardUI);
			quest.wizardLabel4 = Make("wizardLabel4", "Untagged", quest.wizardUI);
			quest.wizardLabel5 = Make("wizardLabel5", "Untagged", quest.wizardUI);
			quest.wizardUIButton = Make("wizardUIButton", "Untagged", quest.wizardUI);
			quest.sprite = Make("sprite");
			quest.thunderball = Make("thunderball");
			quest.acornParticle = StandIn.Prefab("AcornParticle");
			quest.explosion = StandIn.Prefab("Explosion");
			quest.introCameraStartPoint = Make("IntroStart").transform;
			quest.introCameraEndPoint = Make("IntroEnd").transform;
			// The intro camera must end exactly on this point once the intro has run.
			quest.introCameraEndPoint.position = new Vector3(60, 0, -20);
			quest.cameraIntro = Make("IntroCamera").AddComponent<Camera>();
			quest.wizardParent = Make("WizardTree");
			// The wizard tree starts with every constraint frozen, yet at the end of the test it
			// must be moving upward.
			quest.wizardParent.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
			quest.wizardApple = Make("Wizard", "Untagged", quest.wizardParent);
			quest.wizardApple.AddComponent<Animation>();
			button = quest.wizardUIButton;
			// The button script gets only the panel, labels 1, 2 and 5 and the wizard, which are
			// the parts its clicks deal with.
			WizardLevel4Button click = button.AddComponent<WizardLevel4Button>();
			click.wizardUI = quest.wizardUI;
			click.wizardLabel1 = quest.wizardLabel1;
			click.wizardLabel2 = quest.wizardLabel2;
			click.wizardLabel5 = quest.wizardLabel5;
			click.wizardApple = quest.wizardApple;
		});
		// During the intro the player controller and the main camera are off and the intro camera
		// is on. After 9.1 seconds this is reversed.
		Camera main = rig.camera.GetComponent<Camera>();
		PlatformerController controller = rig.Get<PlatformerController>();
		Assert.False(quest.wizardUI.activeSelf || quest.thunderball.activeSelf);
		Assert.All(quest.jumpPads.Concat(quest.powerTree), o => Assert.False(o.activeSelf));
		Assert.False(controller.enabled);
		Assert.False(main.enabled);
		Assert.True(quest.cameraIntro.enabled);
		StandIn.Run(9.1f);
		Assert.True(controller.enabled);
		Assert.True(main.enabled);
		Assert.Equal(quest.introCameraEndPoint.position, quest.cameraIntro.transform.position);

		// Coming empty-handed, then the first acorn, bring frozen words that the panel's button closes.
		StandIn.TriggerEnter(rig.apple, quest.wizardZone);
		// A frame is stepped before each click while the panel holds time at 0.0001.
		Assert.True(quest.wizardLabel1.activeInHierarchy && button.activeInHierarchy);
		Assert.Equal(0.0001f, Time.timeScale);
		StandIn.Frame();
		Click(button);
		Assert.Equal(1, Time.timeScale);
		StandIn.TriggerEnter(rig.apple, quest.acorns[0]);
		Assert.False(quest.acorns[0].activeSelf);
		Assert.True(quest.wizardLabel5.activeInHierarchy && button.activeInHierarchy);
		Assert.Equal(0.0001f, Time.timeScale);
		StandIn.Frame();
		Click(button);
		Assert.Equal(1, Time.timeScale);
		Assert.False(quest.wizardUI.activeSelf);

		// With one acorn delivered, label 3 appears with no button and control is taken away for a
		// while. After 4.1 seconds the panel has closed on its own and control is back.
		StandIn.TriggerEnter(rig.apple, quest.wizardZone);
		Assert.True(quest.wizardLabel3.activeSelf && quest.wizardUI.activeSelf);
		Assert.False(controller.enabled);
		StandIn.Run(4.1f);
		Assert.True(controller.enabled);
		Assert.False(quest.wizardUI.activeSelf);
		// The second acorn brings label 4. The test then waits 3.1 seconds before fetching the
		// third.
		StandIn.TriggerEnter(rig.apple, quest.acorns[1]);
		StandIn.TriggerEnter(rig.apple, quest.wizardZone);
		Assert.True(quest.wizardLabel4.activeSelf && quest.wizardUI.activeSelf);
		StandIn.Run(3.1f);
		StandIn.TriggerEnter(rig.apple, quest.acorns[2]);
		// With all three acorns, label 2, the button and the sprite show, and time freezes.
		StandIn.TriggerEnter(rig.apple, quest.wizardZone);
		Assert.True(quest.wizardLabel2.activeSelf && quest.wizardUIButton.activeSelf && quest.sprite.activeSelf);
		Assert.Equal(0.0001f, Time.timeScale);

		StandIn.Frame();
		// The click starts the thunderball and takes away control. By 5.1 seconds the jump pads
		// and power trees are up, the thunderball is gone and control returns, and the wizard tree
		// is rising. Two seconds later the tree is hidden.
		Click(button);
		Assert.Equal(1, Time.timeScale);
		Assert.True(quest.thunderball.activeSelf);
		Assert.False(controller.canControl);
		StandIn.Run(5.1f);
		Assert.All(quest.jumpPads.Concat(quest.powerTree), o => Assert.True(o.activeSelf));
		Assert.False(quest.thunderball.activeSelf);
		Assert.True(controller.canControl);
		Assert.True(quest.wizardParent.GetComponent<Rigidbody>().velocity.y > 0);
		StandIn.Run(2f);
		Assert.False(quest.wizardParent.activeSelf);
	}
}
