// The host's part, played by a console program: it builds the three levels as their scenes hold them,
// runs the frames and passes on the player's input, typed as commands (see the README).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
	/// <summary>
	/// Each level object by its given name, plus clones found later by name; entries stay after
	/// destruction so show and send answer "gone" instead of "unknown object", and the table is
	/// emptied on every level load.
	/// </summary>
	static readonly Dictionary<string, GameObject> objects = new Dictionary<string, GameObject>();
	/// <summary>
	/// Members declared on these bases, such as name, transform or a Behaviour's enabled, are left
	/// out of show; Collider's own enabled is declared on Collider and still appears.
	/// </summary>
	static readonly Type[] engineBases = { typeof(Object), typeof(Component), typeof(Behaviour) };

	public static void Main()
	{
		Start();
		// Frames run only inside wait, so game time stands still while a command is being read.
		for (string line; (line = Console.ReadLine()) != null;)
			Command(line);
	}

	public static void Start()
	{
		// Numbers typed in wait and send, and floats printed by show, use '.' whatever the
		// machine's locale; tests match strings such as fillAmount=0.5.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// Start can run more than once in a process, since each test calls it, so the static time
		// scale is set back to 1.
		Time.timeScale = 1;
		Application.levels = new[] { Level("LoadingScreen", LoadingScreen), Level("HelpScreen", HelpLevel), Level("TutorialLevel", TutorialLevel) };
		Application.LoadLevel(0);
	}

	public static void Command(string line)
	{
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		var target = words.Length > 1 ? Find(words[1]) : null;
		var argument = words.Length == 4 ? Argument(words[3], words[2]) : null;
		switch (words.FirstOrDefault())
		{
			case "load" when words.Length == 2 && int.TryParse(words[1], out int level) && level >= 0 && level < Application.levels.Length:
				Application.LoadLevel(level);
				break;
			case "wait" when words.Length == 2 && float.TryParse(words[1], out float seconds):
				// Whole 0.02-second frames, rounded: wait 3.1 runs 155 frames, and a negative time
				// runs none.
				for (int frame = 0; frame < Math.Round(seconds * 50); frame++)
					PlayerLoop.Frame(0.02f);
				break;
			case "show" or "send" when words.Length > 1 && target is null:
				Console.WriteLine("unknown object: " + words[1]);
				break;
			// For a message not starting with OnCollision, a known object without a Collider also
			// makes the argument null and is reported here.
			case "send" when words.Length == 4 && argument is null:
				Console.WriteLine("unknown object: " + words[3]);
				break;
			case "show" when words.Length == 2:
				Console.WriteLine(Show(words[1], target));
				break;
			// A destroyed object still resolves through the table, so it is reported gone instead
			// of being sent to.
			case "send" when words.Length is 3 or 4 && !target:
				Console.WriteLine(words[1] + ": gone");
				break;
			case "send" when words.Length is 3 or 4:
				// SendMessage falls back to a set_ property setter, so send Slider value 2 sets
				// the slider's value to 2.
				target.SendMessage(words[2], argument);
				break;
			case null:
				break;
			default:
				Console.WriteLine("unknown command: " + line);
				break;
		}
	}

	// A number or true/false is a control's value; an object's name is its collider, or a collision.
	static object Argument(string word, string message)
	{
		// Tried in this order, so a word that parses as true/false or as a number is never looked
		// up as an object.
		if (bool.TryParse(word, out bool flag))
			return flag;
		if (float.TryParse(word, out float number))
			return number;
		var other = Find(word);
		if (other is null)
			return null;
		return message.StartsWith("OnCollision") ? new Collision { gameObject = other } : other.GetComponent<Collider>();
	}

	// A live object of the level by that name, else a live one made since (a clone), else the gone one.
	static GameObject Find(string name)
	{
		objects.TryGetValue(name, out var known);
		if (known)
			return known;
		// GameObject.Find sees only active objects, so an inactive clone is never found, while
		// inactive objects the level made are reached through the table.
		var found = GameObject.Find(name);
		return found ? objects[name] = found : known;
	}

	static string Show(string name, GameObject g)
	{
		if (!g)
			return name + ": gone";
		var t = g.transform;
		// Each component follows as " | Type" with its public fields and properties read by
		// reflection, so a getter such as Animator.state runs on every show.
		return name + ": " + (g.activeSelf ? "active" : "inactive") + " position " + t.position + " rotation " + t.rotation + " scale " + t.localScale
			+ string.Concat(g.GetComponents<Component>().Select(c => " | " + c.GetType().Name + string.Concat(c.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance)
				.Where(m => !engineBases.Contains(m.DeclaringType) && m is FieldInfo or PropertyInfo)
				.Select(m => " " + m.Name + "=" + Format(m is FieldInfo f ? f.GetValue(c) : ((PropertyInfo)m).GetValue(c))))));
	}

	/// <summary>
	/// Order matters: Component before Object, so a reference to a component prints its object's
	/// name, and string before IEnumerable, so text is not split into characters; an Animator's
	/// bools holding rotate=true print as [[rotate, True]].
	/// </summary>
	static string Format(object value) => value switch
	{
		null => "none",
		Component c => c.gameObject.name,
		Object o => o.name,
		string s => s,
		IEnumerable e => "[" + string.Join(", ", e.Cast<object>().Select(Format)) + "]",
		_ => value.ToString()
	};

	static (string, Action) Level(string name, Action build) => (name, () =>
	{
		objects.Clear();
		Console.WriteLine("level loaded: " + name);
		build();
	});

	/// <summary>
	/// Build runs before any script wakes, since Load calls Awake only after build returns, so the
	/// fields set on scripts here are in place by Awake.
	/// </summary>
	static GameObject Make(string name, bool active = true, string tag = "Untagged", float x = 0, float y = 0, float z = 0)
	{
		var g = new GameObject(name) { tag = tag };
		g.SetActive(active);
		g.transform.position = new Vector3(x, y, z);
		return objects[name] = g;
	}

	static T Make<T>(string name, bool active = true) where T : Component, new() => Make(name, active).AddComponent<T>();

	static void LoadingScreen()
	{
		Make<gamplaymanager>("LoadingManager");
		var bar = Make<Image>("LoadingBar").gameObject.AddComponent<LoadingPercentage2>();
		bar._MyText = Make<Text>("LoadingText");
	}

	static void HelpLevel()
	{
		var help = Make<HelpScreen>("HelpScreen");
		help.camera1 = Make("Camera1");
		help.camera2 = Make("Camera2", false);
		help.camera3 = Make("Camera3", false);
		help.textInformation = new[] { Make("Hint1"), Make("Hint2", false), Make("Hint3", false) };
	}

	static void TutorialLevel()
	{
		var cart = Make<PlayerCart>("Player");
		cart.gameObject.tag = "Player";
		cart.slider = Make<Slider>("Slider").gameObject;
		cart.horseSounds = new[] { new AudioClip { name = "Steps" }, new AudioClip { name = "Neighing" } };
		cart.gameObject.AddComponent<AudioSource>();
		cart.gameObject.AddComponent<Animation>();
		cart.gameObject.AddComponent<BoxCollider>();
		Make("CuttingWheel", tag: "CuttingWheel").AddComponent<BoxCollider>().gameObject.AddComponent<Animator>();
		Make("WheatPosition", tag: "WheatPosition", x: 10, y: 1, z: 10);
		Make("Grass", tag: "Grass");
		Make("Rock");

		var field = Make<CheckingForWheat>("Field");
		field.text = Make<Text>("PercentText").gameObject;
		field.destinationPoint = Make("Destination");
		field.arrowPointer = Make("Arrow");
		field.textShow = Make<Animator>("MissionText").gameObject;
		field.wheatDrop = Make("WheatDrop");
		field.pointDrop = Make("PointDrop", x: 10, y: 3, z: 10);
		field.grainDropping = new AudioClip { name = "Grain" };
		field.wheatStone = Make("WheatStone");
		field.arrowZaeem = Make("ArrowZaeem");
		var cuttingButton = Make("CuttingButton", false);
		var handAnimation = Make("HandAnimation", false);
		// The three patches share one cutting button and hand animation; SetParent only lists each
		// under Field's transform, giving it a childCount of 3.
		for (int i = 1; i <= 3; i++)
		{
			var patch = Make<FieldDrop>("Wheat" + i);
			patch.cuttingButton = cuttingButton;
			patch.handAnimation = handAnimation;
			patch.gameObject.AddComponent<BoxCollider>();
			patch.transform.SetParent(field.transform);
		}

		var farmer = Make<FarmerAI>("Farmer");
		farmer.transform.position = new Vector3(0, 0, 20);
		farmer.gameObject.AddComponent<Animator>();
		farmer.destinationPoint = new[] { Make("FarmerPoint1", z: 26), Make("FarmerPoint2", x: 6, z: 26) };
		farmer.ragdObject = Make("Ragdoll");
		var harvester = Make<HarvesterAI>("Harvester");
		harvester.transform.position = new Vector3(-20, 0, 0);
		harvester.objectRef = new[] { Make("HarvesterPoint1", x: -20, z: 4), Make("HarvesterPoint2", x: -20, z: 8), Make("HarvesterPoint3", x: -20, z: 12) };

		var gameManager = Make<GameManager>("GameManager");
		gameManager.levelClearPanel = Make("LevelClearPanel", false);
		gameManager.gameOverPanel = Make("GameOverPanel", false);
		var parking = Make<SwitchPlayer>("ParkingZone");
		parking.parking = Make<Image>("ParkingFill").gameObject;
		parking.gameManager = gameManager.gameObject;
		parking.dumpTruckThings1 = Make("Truck");
		// These objects serve both the parking zone and the game manager, so the manager's current
		// camera and controls start as the truck's.
		parking.dumpTruckThings2 = gameManager.currentCamera = Make("TruckCamera");
		parking.dumpTruckThings3 = gameManager.currentControls = Make<CanvasGroup>("TruckControls").gameObject;
		parking.cartThings1 = Make("Cart", false);
		parking.cartThings2 = Make("CartCamera", false);
		// The cart controls start hidden and unclickable, the opposite of the CanvasGroup defaults
		// the truck controls keep.
		var cartControls = Make<CanvasGroup>("CartControls", false);
		cartControls.alpha = 0;
		cartControls.interactable = cartControls.blocksRaycasts = false;
		parking.cartThings3 = cartControls.gameObject;
		parking.sacks = Make("Sacks");
		parking.levelClearCondition = Make("LevelClearCondition", false);

		var menu = Make<Animator>("MenuPanel");
		menu.states["Open"] = "isOpen";
		menu.gameObject.AddComponent<CanvasGroup>();
		menu.gameObject.AddComponent<Menu>();
	}
}
