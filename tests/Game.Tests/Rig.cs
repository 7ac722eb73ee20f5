/*
 * Builds, in code, the objects a level scene holds around the player for the tests. The
 * constructor creates the camera with AppleGameManager and its menus, the level objects, the
 * hearts and the tagged apple with its two models. It then adds the row of scripts that the form
 * name picks, and offers every shared part to each of those scripts through Wire by field name.
 * Level registers a scene whose build step runs the constructor, loads that scene and plays one
 * frame. It returns the Rig that the closure captured. Get and Script read components back off the
 * apple.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

// What a level scene holds around the player, built in code as the level scenes hold it: the
// apple tagged "Parent" in one of its forms with the scripts that its controller works with, its
// red model "Player" and form model "Player2", the power-up, the arrows, the music, the hearts,
// the pause button and the main camera with AppleGameManager and the camera follow. Call inside
// StandIn.Build or a registered scene.
public class Rig
{
	/// <summary>
	/// Public handles that the tests assert on, all filled by the constructor; won, lost and
	/// complete are the same objects the manager holds.
	/// </summary>
	public GameObject apple, red, form, powerup, music, pauseMenu, camera, won, lost, complete, key, cage, bounds;
	public GameObject[] hearts, heartParents;
	public Behaviour life, damage;
	/// <summary>
	/// The row of scripts chosen by the form name; it is fixed for the rig's lifetime.
	/// </summary>
	readonly Type[] set;

	/// <summary>
	/// Runs parallel to the rows of scripts: "Camo" is at index 2 and picks the third row. A name
	/// not in this list gives -1, and scripts[-1] throws IndexOutOfRangeException.
	/// </summary>
	public static readonly string[] Forms = { "Red", "Yellow", "Camo", "Pink", "Stone", "Vampire", "Dash" };

	/// <summary>
	/// Slots 0 to 4 follow the order Script documents, with two exceptions: the Camo row has
	/// CamoShoot as a sixth slot, and the Dash row holds DashScore in slot 4 instead of a key cage.
	/// </summary>
	static readonly Type[][] scripts =
	{
		new[] { typeof(RedController), typeof(AppleLife), typeof(EnemyDestroyPlayer), typeof(RedAnimation), typeof(KeyCage) },
		new[] { typeof(PlatformerController), typeof(AppleLife_Yellow), typeof(Platformer_EnemyDestroyPlayer), typeof(RedYellowAnimation), typeof(KeyCage_Yellow) },
		new[] { typeof(CamoController), typeof(AppleLife_Camo), typeof(EnemyDestroyPlayer_Camo), typeof(RedCamoAnimation), typeof(KeyCage_Camo), typeof(CamoShoot) },
		new[] { typeof(PinkController), typeof(AppleLife_Pink), typeof(EnemyDestroyPlayer_Pink), typeof(RedPinkAnimation), typeof(KeyCage_Pink) },
		new[] { typeof(StoneController), typeof(AppleLife_Stone), typeof(EnemyDestroyPlayer_Stone), typeof(RedStoneAnimation), typeof(KeyCage_Stone) },
		new[] { typeof(VampireController), typeof(AppleLife_Vampire), typeof(EnemyDestroyPlayer_Vampire), typeof(RedVampireAnimation), typeof(KeyCage_Vampire) },
		new[] { typeof(DashController_Lightning), typeof(AppleLife_Dash), typeof(Dash_EnemyDestroyPlayer), typeof(DashAnimation), typeof(DashScore) },
	};

	public static GameObject Make(string name, string tag = "Untagged", GameObject parent = null)
	{
		GameObject go = new GameObject(name);
		go.tag = tag;
		if (parent != null)
			go.transform.parent = parent.transform;
		return go;
	}

	// Sets the named field where the script has one of the value's type.
	public static void Wire(object script, string field, object value)
	{
		// Looks only at instance fields, public or not, reached from the script's runtime type.
		FieldInfo f = script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		// Skips silently when the field is absent or its type cannot hold the value, so one loop
		// can offer every part to every script. For example, the hearts array lands only in a
		// field that can hold a GameObject[]. A null value is never set, because IsInstanceOfType
		// returns false for null.
		if (f != null && f.FieldType.IsInstanceOfType(value))
			f.SetValue(script, value);
	}

	public static GameObject Label(string name, GameObject parent = null)
	{
		GameObject go = Make(name, "Untagged", parent);
		go.AddComponent<UILabel>();
		return go;
	}

	// Loads a level scene with this build index that holds the player in the given form and what
	// `extra` adds, and runs its first frame (the Starts).
	public static Rig Level(string formName, Action<Rig> extra = null, int index = 3)
	{
		// Stays null until StandIn.Load runs the registered build step, so the scene must be
		// registered before the load.
		Rig rig = null;
		StandIn.Scene(index, "Level", () =>
		{
			rig = new Rig(formName);
			if (extra != null)
				extra(rig);
		});
		StandIn.Load(index);
		StandIn.Frame();
		return rig;
	}

	// An object with a trigger box collider.
	public static GameObject Trigger(string name, string tag = "Untagged")
	{
		GameObject go = Make(name, tag);
		go.AddComponent<BoxCollider>().isTrigger = true;
		return go;
	}

	/// <summary>
	/// Reads only from the apple itself, not from its children.
	/// </summary>
	public T Get<T>()
	{
		return apple.GetComponent<T>();
	}

	// The form's script in a slot: 0 controller, 1 life, 2 enemy damage, 3 animation, 4 key cage.
	public Component Script(int slot)
	{
		// Slot 5 exists only for Camo; other forms throw on it.
		return apple.GetComponent(set[slot]);
	}

	public Rig(string formName)
	{
		set = scripts[Array.IndexOf(Forms, formName)];
		// The MainCamera tag lets code find this object through Camera.main.
		camera = Make("Main Camera", "MainCamera");
		camera.AddComponent<Camera>().transform.position = new Vector3(0, 0, -20);
		camera.AddComponent<YellowCameraScrolling>();
		camera.AddComponent<YellowCameraFocus>();
		AppleGameManager manager = camera.AddComponent<AppleGameManager>();
		manager.gameMenuWon = won = Make("gameMenuWon");
		manager.gameMenuLost = lost = Make("gameMenuLost");
		manager.completeUI = complete = Make("completeUI");
		// The rectangle spans -1000 to 1000 on both axes (origin -1000, size 2000).
		Make("Level").AddComponent<LevelAttributes>().bounds = new Rect(-1000, -1000, 2000, 2000);
		pauseMenu = Make("pauseMenu");
		// Tests find the pause button through the "GameController" tag.
		Make("GameController", "GameController").AddComponent<ApplePauseButton>().pauseMenu = pauseMenu;
		// Left arrow covers pixels 20 to 120 across; the right one starts at 138, so the two never
		// overlap.
		Make("LeftArrow", "leftArrow").AddComponent<GUITexture>().pixelInset = new Rect(20, 20, 100, 75);
		Make("RightArrow", "rightArrow").AddComponent<GUITexture>().pixelInset = new Rect(138, 20, 100, 75);
		music = Make("gameMusic");
		music.AddComponent<AudioSource>();
		powerup = Make("Powerup", "Powerup");
		// Placed at x 1000, far from the apple at the origin, so nothing touches it unless a test
		// moves it.
		powerup.transform.position = new Vector3(1000, 0, 0);
		powerup.AddComponent<BoxCollider>();
		bounds = Make("LevelBounds");
		// A trigger, so a test can signal leaving the level with a trigger exit on it.
		bounds.AddComponent<BoxCollider>().isTrigger = true;
		cage = Make("Cage", "Cage");
		key = Make("Key", "Key");
		key.AddComponent<BoxCollider>();
		GameObject animatedKey = Make("AnimatedKey", "Untagged", key);
		animatedKey.AddComponent<Animation>();
		// Three hearts named Heart0 to Heart2, each given the Animation and Renderer the life
		// scripts reach for.
		hearts = Enumerable.Range(0, 3).Select(i => Make("Heart" + i)).ToArray();
		foreach (GameObject heart in hearts)
		{
			heart.AddComponent<Animation>();
			heart.AddComponent<Renderer>();
		}

		apple = Make("Apple", "Parent");
		apple.layer = 9;
		apple.AddComponent<CharacterController>();
		apple.AddComponent<AudioSource>();
		apple.AddComponent<CameraTargetAttributes>();
		// The red model and the form model each get a flash child with its own tag.
		red = Make("Player", "Player", apple);
		red.AddComponent<Animation>();
		Make("Flash", "ColorFlash", red).AddComponent<Renderer>();
		form = Make("Player2", "Player2", apple);
		form.AddComponent<Animation>();
		Make("Flash2", "ColorFlash2", form).AddComponent<Renderer>();
		if (formName == "Camo")
		{
			// Added before the script loop so that the loop's GetComponent finds it and adds no
			// second CamoShoot.
			CamoShoot shoot = apple.AddComponent<CamoShoot>();
			shoot.camera1 = camera.GetComponent<Camera>();
			shoot.camera2 = Make("Camera2").AddComponent<Camera>();
			shoot.missileLabel = Label("missileLabel");
			shoot.firePoint = Make("FirePoint", "Untagged", apple);
			shoot.missilePrefab = StandIn.Prefab("Missile").transform;
			// The missile prefab gets a Rigidbody without gravity.
			shoot.missilePrefab.gameObject.AddComponent<Rigidbody>().useGravity = false;
		}
		GameObject propeller = Make("Propeller");
		propeller.AddComponent<AudioSource>();
		if (formName == "Dash")
			DashParts(apple.AddComponent<DashScore>());
		// One of each part, shared by the scripts that name it.
		Transform spawn = Make("SpawnPoint").transform;
		// Named Heart0Parent and so on, but created at the root, not as parents of the hearts.
		heartParents = hearts.Select(h => Make(h.name + "Parent")).ToArray();
		GameObject camoUI = Make("camoUI"), camoLabel = Make("camoLabel"), collectiblesUI = Make("collectiblesUI");
		GameObject woodParticle = StandIn.Prefab("WoodParticle");
		foreach (Type t in set)
		{
			// Adds each type in the row once, reusing one already on the apple.
			Component script = apple.GetComponent(t) ?? apple.AddComponent(t);
			Wire(script, "spawnPoint", spawn);
			Wire(script, "gameMusic", music);
			Wire(script, "levelBounds", bounds);
			Wire(script, "healthHeart", hearts);
			Wire(script, "healthParent", heartParents);
			Wire(script, "animatedKey", animatedKey);
			Wire(script, "cam", camera.transform);
			Wire(script, "camoUI", camoUI);
			Wire(script, "camoLabel", camoLabel);
			Wire(script, "propeller", propeller);
			Wire(script, "propellerMusic", propeller);
			Wire(script, "woodParticle", woodParticle);
			// Four colours alternating white and black.
			Wire(script, "colors", new[] { Color.white, Color.black, Color.white, Color.black });
			Wire(script, "collectiblesUI", collectiblesUI);
		}
		// Cast to Behaviour so tests can switch the life (slot 1) and enemy-damage (slot 2)
		// scripts on and off.
		life = (Behaviour)apple.GetComponent(set[1]);
		damage = (Behaviour)apple.GetComponent(set[2]);
	}

	void DashParts(DashScore score)
	{
		// Four countdown objects, CountDown0 to CountDown3; the five popups below each get an
		// Animation.
		score.dashCountDown = Enumerable.Range(0, 4).Select(i => Make("CountDown" + i)).ToArray();
		score.pow50 = Make("pow50");
		score.pow100 = Make("pow100");
		score.finishGUI = Make("finishGUI");
		score.completionBonusGUI = Make("completionBonusGUI");
		score.newHighScoreGUI = Make("newHighScoreGUI");
		foreach (GameObject popup in new[] { score.pow50, score.pow100, score.finishGUI, score.completionBonusGUI, score.newHighScoreGUI })
			popup.AddComponent<Animation>();
		score.scoreLabel = Label("scoreLabel");
		score.scoreGUI = Label("scoreGUI");
		score.highScoreGUI = Label("highScoreGUI");
		score.starParticles = StandIn.Prefab("Stars").transform;
		score.finishLookAt = Make("FinishLookAt").transform;
	}
}
