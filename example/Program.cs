// The host example: Unity's part of the game. It builds the scenes "menu", "levelselection" and
// "playscreen" as plain objects with the game's scripts on them, loads "menu", and takes the player's
// actions as typed commands, one a line, until the input ends or the game quits (see README.md).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Host that builds each scene from code under its name, loads the menu, and turns each typed line
/// into engine calls. Game time moves only when a command runs frames, so nothing changes between
/// commands.
/// </summary>
static class Program
{
	/// <summary>The menu background's material, an asset that outlasts its scene.</summary>
	static readonly Material background = new Material();

	static void Main(string[] args)
	{
		// Invariant culture for the whole process, so the F2 numbers that Describe prints use a
		// dot on any machine.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// Must come before any PlayerPrefs access: All reads the file once and caches it, so a
		// path set later would not be read.
		PlayerPrefs.FilePath = args.Length > 0 ? args[0] : "PlayerPrefs.txt";
		Engine.Register("menu", Menu);
		Engine.Register("levelselection", LevelSelection);
		Engine.Register("playscreen", PlayScreen);
		Load("menu");
		string line;
		// Stops at the end of input, where ReadLine gives null, or once Application.Quit has set
		// Engine.quit. Frame also does nothing after quit.
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			// Everything after '#' is dropped and runs of spaces split into words, so "wait 2  #
			// settle" gives ["wait", "2"], and a blank or comment-only line gives no words. Any
			// exception, such as a missing argument, a bad number or an unknown command, is
			// printed, and the loop goes on with the next line.
			try { Command(line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries)); }
			catch (Exception e) { Console.WriteLine("cannot run '" + line + "': " + e.Message); }
		}
	}

	/// <summary>
	/// Runs one frame right after the build, so the new behaviours get Start and a first Update
	/// before the next command; LoadScene has already run Awake.
	/// </summary>
	static void Load(string scene)
	{
		Engine.LoadScene(scene);
		Engine.Frame();
	}

	static void Command(string[] w)
	{
		if (w.Length == 0) return;
		// Four commands name an active object in w[1]. GameObject.Find gives the first match in
		// creation order, so if two active objects share a name, the one built earlier is used.
		// Other commands leave o null.
		GameObject o = w[0] is "click" or "hold" or "trigger" or "drag"
			? GameObject.Find(w[1]) ?? throw new ArgumentException("no active object " + w[1]) : null;
		switch (w[0])
		{
			case "load": Load(w[1]); break;
			// Engine.Run rounds the seconds to whole 1/30 s frames: "wait 1" runs 30 frames, and
			// "wait 0.01" runs none.
			case "wait": Engine.Run(Number(w[1])); break;
			case "click":
				// Touch returns false and sends nothing for a disabled button; a frame still runs
				// in either case.
				if (!o.GetComponent<tk2dButton>().Touch()) Console.WriteLine(w[1] + " is disabled: the touch does nothing");
				Engine.Frame();
				break;
			case "hold":
				// Presses, runs w[2] seconds of frames with the pointer held, then releases, so
				// "hold X 2" keeps it down for 60 frames. The object needs components that
				// implement both handler interfaces.
				o.GetComponent<IPointerDownHandler>().OnPointerDown(new PointerEventData());
				Engine.Run(Number(w[2]));
				o.GetComponent<IPointerUpHandler>().OnPointerUp(new PointerEventData());
				break;
			case "key":
				// The key is held for exactly one frame and is cleared afterwards. Enum.Parse is
				// case-sensitive here, so only "Escape" parses.
				Input.held.Add(Enum.Parse<KeyCode>(w[1]));
				Engine.Frame();
				Input.held.Clear();
				break;
			// Sends the message straight to the first active Player-tagged object, with o's
			// Collider (null if it has none), and runs no frame.
			case "trigger": GameObject.FindWithTag("Player").SendMessage("OnTriggerEnter", o.GetComponent<Collider>()); break;
			case "hit":
				// Targets by tag, not by name: in playscreen, "hit gameover" collides with
				// hurdle1, the first of the eight hurdles tagged that way.
				GameObject other = GameObject.FindWithTag(w[1]) ?? throw new ArgumentException("no active object tagged " + w[1]);
				GameObject.FindWithTag("Player").SendMessage("OnCollisionEnter", new Collision(other));
				break;
			case "drag":
				// Puts the pointer at the object's screen point through the main camera, then
				// moves it to pixel (w[2], w[3]). Down, drag and up all happen with no frame
				// between them. With the menu camera at (0, 0, -10), a Logo at (0, 2) starts at
				// pixel (640, 504), because one world unit is 72 pixels.
				Input.mousePosition = Camera.main.WorldToScreenPoint(o.transform.position);
				o.SendMessage("OnMouseDown");
				Input.mousePosition = new Vector3(Number(w[2]), Number(w[3]), 0);
				o.SendMessage("OnMouseDrag");
				o.SendMessage("OnMouseUp");
				break;
			case "show":
				// Objects includes inactive objects, unlike Find, and every object with that name
				// is printed.
				foreach (GameObject shown in Engine.Objects.Where(x => x.name == w[1])) Console.WriteLine(Describe(shown));
				break;
			// Keys come out in ordinal order.
			case "prefs": Console.WriteLine("PlayerPrefs: " + string.Join(", ", PlayerPrefs.All.Select(p => p.Key + "=" + p.Value))); break;
			default: throw new ArgumentException("unknown command");
		}
	}

	static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

	/// <summary>
	/// Builds one line from the transform and whichever known components the object has. An object
	/// with both an Image and a tk2dSprite prints two colours. The offset is the x of _MainTex,
	/// which is 0 until something sets it.
	/// </summary>
	static string Describe(GameObject o)
	{
		Transform t = o.transform;
		string s = o.name + ": active " + o.activeSelf + ", position " + Text(t.position) + ", rotation " + Text(t.rotation.eulerAngles) + ", scale " + Text(t.localScale);
		if (o.GetComponent<Image>() is Image image) s += ", colour " + Text(image.color);
		if (o.GetComponent<tk2dSprite>() is tk2dSprite sprite) s += ", colour " + Text(sprite.color);
		if (o.GetComponent<tk2dClippedSprite>() is tk2dClippedSprite clipped) s += $", clip ({clipped.ClipRect.x:F2}, {clipped.ClipRect.y:F2}, {clipped.ClipRect.width:F2}, {clipped.ClipRect.height:F2})";
		if (o.GetComponent<tk2dButton>() is tk2dButton button) s += ", enabled " + button.enabled;
		if (o.GetComponent<tk2dTextMesh>() is tk2dTextMesh mesh) s += ", text " + mesh.text;
		if (o.GetComponent<Rigidbody>() is Rigidbody body) s += ", kinematic " + body.isKinematic;
		if (o.GetComponent<ParticleSystem>() is ParticleSystem particles) s += ", playing " + particles.isPlaying;
		if (o.GetComponent<Renderer>() is Renderer renderer)
		{
			s += ", order " + renderer.sortingOrder;
			if (renderer.sharedMaterial != null) s += $", offset {renderer.sharedMaterial.GetTextureOffset("_MainTex").x:F2}";
		}
		return s;
	}

	static string Text(Vector3 v) => $"({v.x:F2}, {v.y:F2}, {v.z:F2})";
	static string Text(Color c) => $"({c.r:F2}, {c.g:F2}, {c.b:F2}, {c.a:F2})";

	/// <summary>
	/// Sets the parent before localPosition, so x, y and z are relative to the parent. The
	/// GameObject constructor has already registered the object with the engine.
	/// </summary>
	static GameObject Obj(string name, float x = 0, float y = 0, float z = 0, GameObject parent = null)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent?.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// On a touch, the button sends message to target; argument, when set, becomes the message's
	/// parameter (the level buttons pass 1 to 8).
	/// </summary>
	static GameObject Button(string name, GameObject target, string message, float x = 0, float y = 0, GameObject parent = null, object argument = null)
	{
		GameObject go = Obj(name, x, y, 0, parent);
		tk2dButton button = go.AddComponent<tk2dButton>();
		button.targetObject = target;
		button.messageName = message;
		button.messageArgument = argument;
		return go;
	}

	/// <summary>
	/// z defaults to -10, so a camera looking along +z sees objects at z 0. The MainCamera tag is
	/// what Camera.main searches for.
	/// </summary>
	static GameObject MainCamera(string name, float x = 0, float y = 0, float z = -10)
	{
		GameObject go = Obj(name, x, y, z);
		go.tag = "MainCamera";
		go.AddComponent<Camera>();
		return go;
	}

	static void Menu()
	{
		MainCamera("Main Camera");
		GameObject menu = Obj("MainMenu");
		menu.AddComponent<MainMenuEfftecs>();
		Button("Play", menu, "btnPlay", 0, -6);
		Button("RateUs", menu, "btnRateUs", 0, -6).AddComponent<ButtonEffect>();
		Button("Fun", menu, "btnFun", 5, -3).AddComponent<ScaleBtnEffect>();
		Button("PrivacyPolicy", menu, "PrivacyPolicy", -5, -3);
		GameObject privacy = Obj("Privacy");
		// A y scale of 0 hides the panel without deactivating it, so while it stays active its
		// Accept and VisitWebsite buttons can still be found and clicked.
		privacy.transform.localScale = new Vector3(1, 0, 1);
		Button("Accept", menu, "Accept", 0, -1, privacy);
		Button("VisitWebsite", menu, "VisitWebsite", 0, 1, privacy);
		GameObject dialog = Obj("Dialog", 0, -6);
		Button("Yes", menu, "btnYes", -1, 0, dialog);
		Button("No", menu, "btnNo", 1, 0, dialog);

		TsAdsManager ads = Obj("TsAdsManager").AddComponent<TsAdsManager>();
		ads.PSBannerID = "ca-app-pub-0000000000000000/1000000001";
		ads.PSInterstitialID = "ca-app-pub-0000000000000000/1000000002";
		ads.PSUnityID = "1000003";
		ads.GooglePackage = "com.example.limoparking";
		ads.BannerPosition = AMPosition.Bottom;
		ads.GameAccount = AccountName.RenbeBex;
		ads.GameGenre = GameType.Game2D;
		Button("MoreFun", ads.gameObject, "LoadMoreFun", 5, -4);

		Obj("BgSound").AddComponent<BgSoundController>();
		// Its material is the static field, so any texture offset set on it carries over when the
		// menu is loaded again.
		GameObject bg = Obj("background", 0, 0, 10);
		bg.AddComponent<Renderer>().sharedMaterial = background;
		bg.AddComponent<bgScrollling>().speed = 0.1f;
		foreach (string name in new[] { "collision", "partical1" })
		{
			GameObject particles = Obj(name, 0, 0, 0, bg);
			particles.AddComponent<ParticleSystem>();
			particles.AddComponent<Renderer>();
		}
		Obj("wheel", -5, 2).AddComponent<Rotation>();
		GameObject stars = Obj("stars", 0, 4);
		stars.AddComponent<tk2dSprite>();
		stars.AddComponent<BlinkEffect>();
		Obj("clouds", 0, 3).AddComponent<ScrollScript>();
		Drag logo = Obj("Logo", 0, 2).AddComponent<Drag>();
		logo.ActionDownEvent += () => Console.WriteLine("Logo: drag down");
		logo.ActionMoveEvent += () => Console.WriteLine("Logo: drag move");
		logo.ActionUpEvent += () => Console.WriteLine("Logo: drag up");
	}

	/// <summary>
	/// Builds eight pages with only Level1 active. Each page holds its button, whose argument is
	/// its number from 1 to 8, and a lock drawn in front at z -1. Buttons on inactive pages cannot
	/// be found by click.
	/// </summary>
	static void LevelSelection()
	{
		MainCamera("Main Camera");
		GameObject selection = Obj("LevelSelection");
		LevelsScript2 levels = selection.AddComponent<LevelsScript2>();
		levels.Levels = new GameObject[8];
		levels.locks = new GameObject[8];
		for (int i = 0; i < 8; i++)
		{
			levels.Levels[i] = Obj("Level" + (i + 1));
			levels.Levels[i].SetActive(i == 0);
			Button("btnLevel" + (i + 1), selection, "btnLevel", 0, 0, levels.Levels[i], i + 1);
			levels.locks[i] = Obj("lock" + (i + 1), 0, 0, -1, levels.Levels[i]);
		}
		Button("Left", selection, "leftBtnFunc", -6, 0).AddComponent<LeftArrowEffect>();
		Button("Right", selection, "rightBtnFunc", 6, 0);
		Obj("hand", 0, 2).AddComponent<DownArrowEffect>();
		levels.loadingMenu = Obj("loadingMenu");
		levels.filling = Obj("filling", 0, -2, 0, levels.loadingMenu);
		// A clip width of 0 starts the fill bar empty.
		levels.filling.AddComponent<tk2dClippedSprite>().ClipRect = new Rect(0, 0, 0, 1);
		Obj("spinner", 0, 0, 0, levels.loadingMenu).AddComponent<LoopRotate>();
		// Deactivated after its children are built. LoadScene runs Awake only for objects active
		// in the hierarchy, so the spinner is not awoken until the loading menu is shown.
		levels.loadingMenu.SetActive(false);
	}

	/// <summary>
	/// This scene has no separate "Main Camera": the chase camera carries the MainCamera tag, so
	/// Camera.main is that camera.
	/// </summary>
	static void PlayScreen()
	{
		GameObject car = Obj("car", 759, 0.0766f, 713.9f);
		car.tag = "Player";
		car.AddComponent<Rigidbody>();
		car.AddComponent<BoxCollider>();
		car.AddComponent<BikeControl>();
		CollisionScript mission = car.AddComponent<CollisionScript>();
		GameObject parking = Obj("intermediate");
		parking.AddComponent<BoxCollider>();
		GameObject camera = MainCamera("camera", 759, 20, 700);
		RearLookAt look = camera.AddComponent<RearLookAt>();
		look.target = car.transform;
		GameObject map = Obj("map");
		GameObject arrow = Obj("arrow", 0, 3);
		arrow.AddComponent<ArrowEffect>();
		GameObject[] hurdles = Enumerable.Range(1, 8).Select(i => Obj("hurdle" + i)).ToArray();
		foreach (GameObject hurdle in hurdles) hurdle.tag = "gameover";
		Obj("TrafficCar", 600, 0.9f, 300).tag = "TrafficCar";
		GameObject anim = Obj("anim");
		GameObject fade = Obj("fadeImg");
		fade.AddComponent<Image>().color = new Color(1, 1, 1, 0);
		fade.SetActive(false);

		play game = Obj("play").AddComponent<play>();
		// play and CollisionScript receive the same objects, so a change one makes to them is seen
		// by the other.
		game.m_camera = mission.m_camera = camera;
		game.levels_hurdles = hurdles;
		game.dumyLimo = mission.dumyLimo = Obj("dumyLimo");
		game.parkingPoint = mission.parkingPoint = parking;
		game.car = mission.car = car;
		game.map = mission.map = map;
		game.decoration = mission.decoration = Obj("decoration");
		game.whiteLimo = mission.whiteLimo = Obj("whiteLimo");
		game.decorateLimo = mission.decorateLimo = Obj("decorateLimo");
		game.arrow = arrow;
		mission.anim = anim;
		mission.bridal = Obj("bridal", 0, 0, 0, anim);
		mission.anim2 = Obj("anim2");
		mission.p_anim = Obj("p_anim");
		mission.man = Obj("man");
		mission.fadeImg = fade;

		// Four on-screen controls, each pointing at the car. In this scene, no other object is
		// named Left or Right.
		foreach (string control in new[] { "Gas", "Brake", "Left", "Right" })
		{
			GameObject pedal = Obj(control);
			pedal.AddComponent<Image>();
			pedal.AddComponent<Controller_bike_zee>().PLAYER = car;
		}
		GameObject hud = Obj("tk2dCamera");
		hud.AddComponent<tk2dcam>();
		Obj("timer", 0, 4, 0, hud).AddComponent<tk2dTextMesh>();
		// Several screens repeat the names goto_menu and replay_game. Find takes the first active
		// one in build order, so while the pause screen is active, "click goto_menu" hits its
		// button, and "click replay_game" hits the level-complete screen's button.
		Button("pause_button", game.gameObject, "pause_game", 6, 4, hud);
		GameObject screen = Obj("pause_screen", 0, 10);
		Button("resume_game", game.gameObject, "resume_game", 0, 0, screen);
		Button("goto_menu", game.gameObject, "goto_menu", 0, -1, screen);
		screen = Obj("level_complete_screen", 0, 10);
		Button("next_level", game.gameObject, "next_level", 1, -1, screen);
		Button("replay_game", game.gameObject, "replay_game", 0, -1, screen);
		Button("goto_menu", game.gameObject, "goto_menu", -1, -1, screen);
		screen = Obj("game_over_screen_1", 0, 10);
		Button("replay_game", game.gameObject, "replay_game", 0, -1, screen);
		Button("goto_menu", game.gameObject, "goto_menu", -1, -1, screen);
		screen = Obj("game_complete_screen", 0, 10);
		Button("game_finished", game.gameObject, "game_finished", 0, -1, screen);
		screen = Obj("RateUsScreen", 0, 10);
		Button("RateUs", game.gameObject, "RateUs", 1, -1, screen);
		Button("NoThanks", game.gameObject, "NoThanks", -1, -1, screen);
	}
}
