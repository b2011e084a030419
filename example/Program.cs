/*
 * Builds the menu and level scenes in code, registers their builders with Host by level index,
 * then drives the game from the console. Main loads level 0 and steps two frames so that the menu
 * exists before the first state line is printed. Each input line then does one of three things: it
 * clicks a menu button, it sets the four player axes and steps the given number of frames, or it
 * prints the usage. State reads the scene back through the object names that Scenes gives (Menu,
 * ButtonsPrefs, Pre_Bomb, Door), so renaming one of them in Scenes breaks the lookups in Program.
 */
using System;
using UnityEngine;

/// <summary>
/// The scenes and prefabs, built in code as the engine's scene files would hold them.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// The new object sits at z 0. Parenting goes through the transform's parent setter, which
	/// keeps the world position, so x and y stay world coordinates even for children.
	/// </summary>
	public static GameObject Make(string name, float x, float y, string tag = "Untagged", GameObject parent = null)
	{
		var o = new GameObject(name);
		o.tag = tag;
		o.transform.position = new Vector3(x, y, 0);
		if (parent != null)
			o.transform.parent = parent.transform;
		return o;
	}

	public static T Add<T>(GameObject o) where T : Component
	{
		return o.AddComponent<T>();
	}

	/// <summary>
	/// Trigger by default. Host reports an overlap only when at least one collider is a trigger and
	/// one side has a Rigidbody2D, so a player's solid box still meets the trigger boxes of the
	/// ground, plate and pads.
	/// </summary>
	public static BoxCollider2D Box(GameObject o, float width, float height, bool trigger = true)
	{
		BoxCollider2D box = o.AddComponent<BoxCollider2D>();
		box.size = new Vector2(width, height);
		box.isTrigger = trigger;
		return box;
	}

	/// <summary>
	/// These indices are what Application.LoadLevel(int) looks up; loading an index that is not
	/// registered here logs an error and loads nothing.
	/// </summary>
	public static void RegisterAll()
	{
		Host.Register(0, "menu", Menu);
		Host.Register(2, "level2", () => Level(3));
		Host.Register(3, "level3", () => Level(3));
	}

	public static void Menu()
	{
		GameObject menu = Make("Menu", 0, 0);
		Add<Animator>(menu);
		Menu_Choose choose = Add<Menu_Choose>(menu);
		choose.ButtonsNoPrefs = Make("ButtonsNoPrefs", 0, 0, "Untagged", menu);
		choose.ButtonsPrefs = Make("ButtonsPrefs", 0, 0, "Untagged", menu);
		foreach (GameObject group in new[] { choose.ButtonsNoPrefs, choose.ButtonsPrefs })
		{
			// Each button group gets its own new-game button, pointing at the same menu with the
			// same bool name.
			StartNewGame start = Add<StartNewGame>(Make("NewGameButton", 0, 0, "Untagged", group));
			start.Menu = menu;
			start.BoolName = "NewGame";
		}
		Add<ContinueGame>(Make("ContinueButton", 0, 0, "Untagged", choose.ButtonsPrefs)).Menu = menu;
	}

	public static GameObject Player(string tag, bool one)
	{
		// The tag picks the name: "pA" gives PlayerA, and any other tag gives PlayerB.
		GameObject p = Make(tag == "pA" ? "PlayerA" : "PlayerB", 0, 0, tag);
		Character c = Add<Character>(p);
		c.one = one;
		Rigidbody2D body = Add<Rigidbody2D>(p);
		// Host divides the velocity by 1 + drag·deltaTime every step, so a drag of 50 stops the
		// player soon after the force stops.
		body.drag = 50;
		// Solid rather than trigger, so the player only meets trigger boxes.
		Box(p, 1, 1, false);
		Add<Animator>(p);
		Add<AudioSource>(p);
		Add<SpriteRenderer>(p);
		c.BombLight = Make("BombLight", 0, 0, "Untagged", p);
		Add<Animator>(c.BombLight);
		Add<SpriteRenderer>(c.BombLight);
		c.myShadow = Add<SpriteRenderer>(Make("Shadow", 0, -0.5f, "Untagged", p));
		c.vacumDirection = Make("VacumDirection", 0, 0, "Untagged", p).transform;
		// Takes the player and its children out of the scene, so only copies made by Instantiate
		// run.
		return Host.MakePrefab(p);
	}

	public static GameObject MusicPrefab()
	{
		GameObject m = Make("Music", 0, 0, "Music");
		Add<AudioSource>(m);
		MusicStay music = Add<MusicStay>(m);
		music.music1 = new AudioClip { name = "music1" };
		music.music2 = new AudioClip { name = "music2" };
		music.music3 = new AudioClip { name = "music3" };
		music.musicEndLevel = new AudioClip { name = "musicEndLevel" };
		music.soundCutSceneLvl2 = new AudioClip { name = "soundCutSceneLvl2" };
		return Host.MakePrefab(m);
	}

	/// <summary>
	/// The camera, the start points, the bomb and the game manager that every level holds.
	/// </summary>
	public static Scr_GameManager Base(float bx)
	{
		GameObject cam = Make("Main Camera", 0, 0, "MainCamera");
		Add<Camera>(cam);
		Add<Camdistance>(cam).Speed = 10;
		Make("Pre_PlayerStartA", 0, 0);
		// bx is player B's start x; Level passes 6, which matches the second pad at x 6.
		Make("Pre_PlayerStartB", bx, 0);
		GameObject bomb = Make("Pre_Bomb", 0, 0);
		Scr_FonctionDistanceAB distance = Add<Scr_FonctionDistanceAB>(bomb);
		distance.rougeProche = 1;
		distance.jauneProche = 3;
		distance.vert = 9;
		distance.jauneLoin = 12;
		Add<Animator>(bomb);
		Add<AudioSource>(bomb);
		Scr_GameManager manager = Add<Scr_GameManager>(Make("GameManager", 0, 0));
		manager.cam = cam;
		manager.prePlayerA = Player("pA", true);
		manager.prePlayerB = Player("pB", false);
		manager.preMusic = MusicPrefab();
		return manager;
	}

	/// <summary>
	/// A level: ground under the players' way, a plate that opens the door, and a pad for each
	/// player leading to destination.
	/// </summary>
	public static void Level(int destination)
	{
		Base(6);
		// A 16 by 16 box centred at (3, 5) spans x −5 to 11 and y −3 to 13, so both start points,
		// the plate, the pads and the door all lie inside it.
		Box(Make("Ground", 3, 5, "Ground"), 16, 16);
		GameObject door = Make("Door", 3, 12);
		Add<Animator>(door);
		Add<AudioSource>(door);
		Scr_Exit exit = Add<Scr_Exit>(door);
		GameObject plate = Make("Plate", 0, 5);
		Box(plate, 1, 1);
		Add<Animator>(plate);
		Add<AudioSource>(plate);
		// Standing on the plate drives the door's Scr_Exit through the button's activables list.
		Add<Scr_Buttons>(plate).activables.Add(exit);
		foreach (float x in new[] { 0f, 6f })
		{
			GameObject pad = Make("Pad", x, 10);
			Box(pad, 1, 1);
			Add<AudioSource>(pad);
			// Both pads teleport to the same destination level.
			Add<Scr_Teleport>(pad).destinationLevel = destination;
		}
	}
}

public static class Program
{
	/// <summary>
	/// On level 0 this reports only which menu button group is shown. Elsewhere it relies on
	/// Object's bool conversion, so a player that is missing or destroyed prints "-".
	/// </summary>
	static string State()
	{
		if (Application.loadedLevel == 0)
			return "level 0 | menu: " + (GameObject.Find("ButtonsPrefs") != null ? "new game, continue" : "new game");
		Scr_GameManager gm = Scr_GameManager.Instance();
		GameObject a = gm.PlayerA, b = gm.PlayerB;
		return string.Format("level {0} | A {1} B {2} | bomb {3} | camera {4:F1} | door {5} | SesameEnd {6} | isDiying {7} | LevelSave {8}",
			Application.loadedLevel, a ? a.transform.position.ToString() : "-", b ? b.transform.position.ToString() : "-",
			GameObject.Find("Pre_Bomb").GetComponent<Scr_FonctionDistanceAB>().ColorState,
			Camera.main ? Camera.main.orthographicSize : 0,
			GameObject.Find("Door").GetComponent<Animator>().GetBool("OpenDoor") ? "open" : "closed",
			gm.SesameEnd, gm.isDiying, PlayerPrefs.HasKey("LevelSave") ? PlayerPrefs.GetInt("LevelSave").ToString() : "none");
	}

	/// <summary>
	/// Clicks the menu button of that kind that is shown, then sends the menu animation's event.
	/// </summary>
	static void Click<T>(string menuEvent) where T : Component
	{
		// Clicks only act on the menu level; elsewhere the command just reprints the state.
		if (Application.loadedLevel != 0)
			return;
		// ButtonsPrefs is checked first, so when both groups are shown, the button under
		// ButtonsPrefs is the one clicked.
		foreach (string group in new[] { "ButtonsPrefs", "ButtonsNoPrefs" })
		{
			GameObject shown = GameObject.Find(group);
			T button = shown ? shown.GetComponentInChildren<T>() : null;
			if (button != null)
			{
				button.gameObject.SendMessage("OnClick");
				GameObject.Find("Menu").SendMessage(menuEvent);
				Host.Step(2);
				return;
			}
		}
	}

	public static void Main()
	{
		Scenes.RegisterAll();
		Application.LoadLevel(0);
		Host.Step(2);
		Console.WriteLine(State());
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			// A null separator array splits on any whitespace, and empty entries are dropped.
			string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			int frames = 0;
			if (line.Trim() == "new")
				Click<StartNewGame>("NewGame");
			else if (line.Trim() == "continue")
				Click<ContinueGame>("ContinueGame");
			else if (words.Length == 5 && Array.TrueForAll(words, w => float.TryParse(w, out _)) && int.TryParse(words[4], out frames))
			{
				string[] axes = { "P1Horizontal", "P1Vertical", "P2Horizontal", "P2Vertical" };
				for (int i = 0; i < 4; i++)
					Host.SetAxis(axes[i], float.Parse(words[i]));
				Host.Step(frames);
			}
			else
			{
				Console.WriteLine("commands: new | continue | P1X P1Y P2X P2Y FRAMES | quit");
				// Skips the state line after an unknown command.
				continue;
			}
			Console.WriteLine(State());
		}
	}
}
