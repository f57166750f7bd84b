// The start: plays Unity's part. It builds the prefabs in code as the editor's inspector would wire them
// (blank placeholder art), loads the first scene (World and the UI root with its Anchor), runs frames,
// delivers typed taps and prints the screen as text.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using AssemblyCSharp;
using SimpleGame;

/// <summary>
/// Stands in for the Unity editor and runtime: builds every prefab in code, loads the scene, turns
/// typed commands into messages and frames, and renders the screen as text.
/// </summary>
public static class GameHost
{
	/// <summary>
	/// Printed by Program at start and by Execute for any unknown command word.
	/// </summary>
	public const string Commands = "commands: send OBJECT MESSAGE [ARG] | back | mouse X Y | wait SECONDS | quit";
	/// <summary>
	/// Wire fills only fields whose type comes from the same assembly as GameObject.
	/// </summary>
	static readonly Assembly engine = typeof(GameObject).Assembly;

	// Points the settings at the data, registers the prefabs, loads the first scene and runs its first frame.
	public static void Start(string resourcesPath, string prefsPath)
	{
		Simulation.Reset();
		Simulation.ResourcesPath = resourcesPath;
		Simulation.PlayerPrefsPath = prefsPath;
		// The flag stays on while the prefab templates and both scene templates are built, and is
		// cleared before Load makes the scene copies.
		Simulation.BuildingPrefab = true;
		RegisterPrefabs();
		GameObject root = Node("UI Root", null);
		root.AddComponent<UIRoot>();
		Node("Anchor", root.transform);
		GameObject spinner = Node("Spinner", root.transform);
		spinner.SetActive(false);
		GameObject world = Node("World", null);
		World w = world.AddComponent<World>();
		// Set before Wire, so Wire finds the field non-null and leaves it; it points at the hidden
		// Spinner under UI Root.
		w.spinner = spinner.transform;
		Wire(w);
		Simulation.BuildingPrefab = false;
		// UI Root with its Anchor is loaded before World; ScreenManager finds the screens' parent
		// by the name Anchor.
		Load(root);
		Load(world);
		Simulation.Step();
	}

	static void Load(GameObject sceneObject)
	{
		// Instantiate adds a (Clone) suffix to the copy's name; restoring the template's name lets
		// plain-name lookups such as UI Root find it.
		UnityEngine.Object.Instantiate(sceneObject).name = sceneObject.name;
	}

	static GameObject Node(string name, Transform parent)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		return go;
	}

	static T Child<T>(GameObject parent, string name) where T : Component
	{
		return (T)Child(parent, name, typeof(T));
	}

	static GameObject Prefab(string name, params Type[] types)
	{
		// Each component is wired as soon as it is added; the template is registered under
		// prefabs/NAME, the path ResourcesManager.LoadPrefab asks for.
		GameObject go = Node(name, null);
		foreach (Type t in types)
		{
			Wire(go.AddComponent(t));
		}
		Simulation.RegisterPrefab("prefabs/" + name, go);
		return go;
	}

	// A child for each empty field of an engine or NGUI type, and a blank asset for art.
	static void Wire(Component c)
	{
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
		{
			// Skips private fields without SerializeField, fields already set, and types from
			// other assemblies; value-type fields are never null, so they are always skipped.
			if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.GetValue(c) != null || f.FieldType.Assembly != engine)
			{
				continue;
			}
			Type t = f.FieldType;
			// Each created child takes the field's name and sits under the component's object;
			// other types, such as Texture2D, stay null.
			if (t == typeof(GameObject)) f.SetValue(c, Node(f.Name, c.transform));
			else if (t == typeof(Transform)) f.SetValue(c, Node(f.Name, c.transform).transform);
			else if (t == typeof(UIAtlas)) f.SetValue(c, Atlas(f.Name, Frames(f.Name)));
			else if (t == typeof(Material)) f.SetValue(c, new Material(Shader.Find("Unlit/Transparent Colored")) { mainTexture = new Texture2D(64, 64) });
			else if (t == typeof(AudioClip)) f.SetValue(c, new AudioClip());
			else if (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract) f.SetValue(c, Child(c.gameObject, f.Name, t));
		}
	}

	static Component Child(GameObject parent, string name, Type t)
	{
		Component c = Node(name, parent.transform).AddComponent(t);
		// Wiring the new component fills its own empty fields in turn, so one call builds a whole
		// subtree.
		Wire(c);
		return c;
	}

	// The sprite names a blank atlas holds: the marks of dd.json, the animations' frames, the handle's frames.
	static IEnumerable<string> Frames(string atlas)
	{
		switch (atlas)
		{
			case "marksAtlas": return "cherry lemon orange plum bell seven bar1 bar2 bar3 wild bonus".Split(' ');
			case "handleAtlas": return Enumerable.Range(0, 10).Select(i => "handle_" + i.ToString("00"));
			// Any other field name gets a_scatter_01 to 03, a_wild_01 to 03, a_bonus_01 to 03 and
			// blank: ten sprites.
			default: return new[] { "a_scatter_", "a_wild_", "a_bonus_" }.SelectMany(p => Enumerable.Range(1, 3).Select(i => p + i.ToString("00"))).Concat(new[] { "blank" });
		}
	}

	static UIAtlas Atlas(string name, IEnumerable<string> sprites)
	{
		UIAtlas atlas = Node(name, null).AddComponent<UIAtlas>();
		atlas.texture = new Texture2D(256, 256);
		foreach (string s in sprites)
		{
			// Every sprite shares one 160 by 160 rectangle at the origin of the blank 256 by 256
			// texture.
			atlas.spriteList.Add(new UIAtlas.Sprite { name = s, outer = new Rect(0, 0, 160, 160) });
		}
		return atlas;
	}

	static void RegisterPrefabs()
	{
		// Prefab has already wired ScreenSlots, so tutorial and bonusParticales exist as children
		// to hide here.
		GameObject slots = Prefab("slots", typeof(ScreenSlots));
		ScreenSlots screen = slots.GetComponent<ScreenSlots>();
		screen.tutorial.SetActive(false);
		screen.bonusParticales.SetActive(false);
		UISlotController controller = Child<UISlotController>(slots, "SlotController");
		controller.m_lines_manager = Child<UILinesManager>(controller.gameObject, "LinesManager");
		controller.feedbackLabel.gameObject.SetActive(false);
		UISpinButton spin = Child<UISpinButton>(slots, "SpinButton");
		spin.labelSpin.text = "SPIN";
		// This BoxCollider is the one Execute checks before sending to the button.
		spin._collider = spin.gameObject.AddComponent<BoxCollider>();
		SpinButtonManager auto = Child<SpinButtonManager>(slots, "AutoSpinButton");
		auto.pressedTime = 1;
		// Alpha 0 keeps the AUTO label out of Screen's listing.
		auto.labelAuto.alpha = 0;
		auto.labelAuto.text = "AUTO";
		auto.labelSpin.text = "SPIN";
		Locked(Child<BetCountManager>(slots, "Bet").gameObject);
		Locked(Child<LinesCountManager>(slots, "Lines").gameObject);
		Child<WinManager>(slots, "Win");
		BonusByTimerButton bonus = Child<BonusByTimerButton>(slots, "BonusButton");
		bonus.timerView = Child<TimerView>(bonus.gameObject, "timerView");
		UISprite handle = Child<UISprite>(slots, "Handle");
		HandelAnimationCotroller pull = handle.gameObject.AddComponent<HandelAnimationCotroller>();
		Wire(pull);
		// handle_00 is the first frame Frames gives an atlas field named handleAtlas.
		handle.atlas = pull.handleAtlas;
		handle.spriteName = "handle_00";
		screen.Hundle = handle.gameObject;
		Child<Payout>(slots, "Payout");
		Child<UIExtraAnimation>(slots, "ExtraAnimation").slotController = controller;
		Child<FPSCounter>(slots, "FPS");

		Prefab("wnd_level_up", typeof(Window_LevelUp));
		Window_WinMegaWin mega = Prefab("wnd_mega_win", typeof(Window_WinMegaWin)).GetComponent<Window_WinMegaWin>();
		mega.moneyLabel.AddComponent<UILabel>();
		// Wire never fills Texture2D fields, so each win window gets one blank texture here.
		mega.textures = new[] { new Texture2D(64, 64) };
		Window_WinBigWin big = Prefab("wnd_big_win", typeof(Window_WinBigWin)).GetComponent<Window_WinBigWin>();
		big.moneyLabel.AddComponent<UILabel>();
		big.textures = new[] { new Texture2D(64, 64) };
		Prefab("wnd_bonus_by_timer", typeof(Window_BonusByTimer));
		Prefab("wnd_bonus_game", typeof(Window_BonusGame));
		Prefab("wnd_wheel_fortune", typeof(Window_WheelOfFortune), typeof(GUIWheelOfFortuneHandler));
		Prefab("wnd_win_wheel_fortune", typeof(Window_WheelOfFortuneResult));
		GameObject buy = Prefab("wnd_add_found", typeof(Window_BuyCoins));
		buy.GetComponent<Window_BuyCoins>().watchVideoLocker = Child<UISpinButtonLocker>(buy, "ButtonWatch");
		Prefab("wnd_add_gems", typeof(WindowBase));
		GameObject shop = Prefab("wnd_shop", typeof(Window_ExtraShop));
		for (int i = 1; i <= 3; i++)
		{
			Child<BuyButtonCommands>(shop, "Button (buy)_" + i);
		}
		Prefab("wnd_rate_us", typeof(Window_RateUs));
		GameObject promo = Prefab("wnd_promo", typeof(Window_Promo));
		Window_Promo wp = promo.GetComponent<Window_Promo>();
		wp.DraggablePanel.AddComponent<UIDraggablePanel>();
		wp.blankItem = Child<PromoItem>(wp.grid.gameObject, "Item");
		wp.blankItem.gameObject.SetActive(false);
		GameObject settings = Prefab("wnd_settings", typeof(Window_Settings));
		Window_Settings ws = settings.GetComponent<Window_Settings>();
		// Each checkbox reports to the named method on the settings window's root object.
		Receiver(ws.checkboxMusic, settings, "OnCheckMusic");
		Receiver(ws.checkboxSound, settings, "OnCheckSound");
		Receiver(ws.checkboxHandle, settings, "OnCheckHundle");
		Prefab("wnd_help", typeof(Window_Help));
		Prefab("wnd_banner", typeof(Window_Banner));
	}

	// A button with its own collider, which its locker turns off while the reels turn.
	static void Locked(GameObject button)
	{
		// Execute refuses to send to a button whose BoxCollider is disabled.
		button.AddComponent<BoxCollider>();
		button.AddComponent<UISpinButtonLocker>();
	}

	static void Receiver(UICheckbox box, GameObject target, string function)
	{
		box.eventReceiver = target;
		box.functionName = function;
	}

	// One typed command: send OBJECT MESSAGE [ARG] (a name with spaces in double quotes), back, mouse X Y, wait SECONDS, quit. False on quit.
	public static bool Execute(string line)
	{
		// Quoted words keep their spaces and lose their quotes: send "Button (buy)_1" OnClick
		// gives send, Button (buy)_1 and OnClick.
		string[] w = Regex.Matches(line, "\"[^\"]*\"|\\S+").Select(m => m.Value.Trim('"')).ToArray();
		if (w.Length == 0)
		{
			Simulation.Step();
			return true;
		}
		switch (w[0])
		{
			case "send":
				if (w.Length < 3)
				{
					Console.WriteLine("usage: send OBJECT MESSAGE [ARG]");
					break;
				}
				// Screen prefabs keep the (Clone) suffix, hence the second lookup; GameObject.Find
				// sees only active objects.
				GameObject go = GameObject.Find(w[1]) ?? GameObject.Find(w[1] + "(Clone)");
				// GetComponentInParent also checks the object itself, so UI Root and anything
				// under it is accepted.
				if (go == null || go.GetComponentInParent<UIRoot>() == null)
				{
					Console.WriteLine("no active object " + w[1]);
					break;
				}
				BoxCollider box = go.GetComponent<BoxCollider>();
				if (box != null && !box.enabled)
				{
					Console.WriteLine(w[1] + " is locked: its collider is off");
					break;
				}
				if (w.Length > 3)
					go.SendMessage(w[2], Argument(w[3]), SendMessageOptions.DontRequireReceiver);
				else
					go.SendMessage(w[2], SendMessageOptions.DontRequireReceiver);
				Simulation.Step();
				break;
			case "back":
				Simulation.PressKey(KeyCode.Escape);
				Simulation.Step();
				break;
			case "mouse":
				Input.mousePosition = new Vector3(float.Parse(w[1]), float.Parse(w[2]), 0);
				Simulation.Step();
				break;
			case "wait":
				Simulation.Run(w.Length > 1 ? float.Parse(w[1]) : 1);
				break;
			case "quit":
				return false;
			default:
				Console.WriteLine(Commands);
				break;
		}
		// Any command other than quit still ends the loop if the game asked to quit.
		return !Simulation.QuitRequested;
	}

	static object Argument(string a)
	{
		bool b;
		int i;
		float f;
		// Tried in order, so true becomes a bool, 5 an int and 2.5 a float; a word naming an
		// active object becomes that object, anything else stays a string.
		if (bool.TryParse(a, out b)) return b;
		if (int.TryParse(a, out i)) return i;
		if (float.TryParse(a, out f)) return f;
		GameObject go = GameObject.Find(a);
		return go != null ? (object)go : a;
	}

	// The screen as text: the coins, each reel's visible marks, the open windows and every active label.
	public static string Screen()
	{
		StringBuilder sb = new StringBuilder();
		// The 0.## format drops zero decimals: 1000 prints as 1000, 12.5 as 12.5.
		sb.AppendFormat("coins: {0:0.##}\n", World.player.get_monets());
		if (UISlotController.instance != null && UISlotController.instance.barabans != null)
		{
			sb.Append("reels:");
			foreach (UIBaraban b in UISlotController.instance.barabans)
			{
				// Each reel lists the sprite names of its visible result marks.
				sb.Append(" [" + string.Join(" ", b.GetSpritesResult().Select(s => s.markInfo.spriteName)) + "]");
			}
			sb.Append(UISlotController.isPlaying ? " turning\n" : "\n");
		}
		sb.Append("windows: " + string.Join(" ", UnityEngine.Object.FindObjectsOfType(typeof(WindowBase)).Select(x => ((WindowBase)x).gameObject.name.Replace("(Clone)", ""))) + "\n");
		foreach (UILabel label in UnityEngine.Object.FindObjectsOfType(typeof(UILabel)))
		{
			if (!string.IsNullOrEmpty(label.text) && label.alpha > 0)
			{
				sb.AppendFormat("  {0}: {1}\n", Path(label.transform), label.text);
			}
		}
		return sb.ToString();
	}

	static string Path(Transform t)
	{
		string p = t.name;
		// Climbs up to Anchor, which is not included; without an Anchor above, it runs to the
		// scene root.
		for (t = t.parent; t != null && t.name != "Anchor"; t = t.parent)
		{
			// Only ancestors lose (Clone): labelSpin under SpinButton under slots(Clone) gives
			// slots/SpinButton/labelSpin.
			p = t.name.Replace("(Clone)", "") + "/" + p;
		}
		return p;
	}
}
