// The example does the Unity engine's part for the game: it builds each level that the game loads,
// feeds the player's typed input to the scripts and prints what the player would see. Art and sound
// are blank placeholders named after their role.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// Plays the engine host: Build is the level hook handed to Application.Boot, Command turns typed
/// lines into input and frames, and Show prints the state that Build recorded in the static fields
/// below.
/// </summary>
public static class Program {

	const string Usage = "usage: click X Y | key Space|P | axis Horizontal|Vertical|Swim|Bubble VALUE | wait N";
	static readonly string[] Axes = { "Horizontal", "Vertical", "Swim", "Bubble" };

	/// <summary>
	/// These point at objects of the level last built; Show tests each with the engine's bool
	/// conversion, which is false once Load has removed the object, so a stale object from an
	/// earlier level is skipped.
	/// </summary>
	static GameObject instructions;
	static GUIText bag;
	static MissionAdmin panel;
	/// <summary>
	/// Cleared by each Build and filled by Fish; a caught fish stays listed until it is destroyed,
	/// and Show's f =&gt; f filter then drops it.
	/// </summary>
	static List<FishController> fish = new List<FishController> ();

	public static void Main () {
		Start ();
		// ReadLine gives null at end of input, which ends the program.
		for (string line; (line = Console.ReadLine ()) != null; )
			Command (line);
	}

	// A new game on the title screen.
	public static void Start () {
		// With the invariant culture, float.TryParse accepts "0.5" and the Vector3 and F0 formats
		// print with a dot on any machine; the tests compare these strings.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Application.Boot (Build, "StartScene");
		Show ();
	}

	// A click or a key also runs the frame that sees it.
	public static void Command (string line) {
		// RemoveEmptyEntries lets words be separated by several spaces.
		string[] w = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		float x = 0, y = 0;
		int n = 0;
		KeyCode key = 0;
		// A click is seen only by the next frame, and Input.EndFrame clears it afterwards, so the
		// frame is run here; both coordinates must parse or the line is refused.
		if (w.Length == 3 && w [0] == "click" && float.TryParse (w [1], out x) && float.TryParse (w [2], out y)) {
			Input.Click (x, y);
			Application.RunFrame ();
		} else if (w.Length == 2 && w [0] == "key" && Enum.TryParse (w [1], out key) && Enum.IsDefined (key)) {
			Input.PressKey (key);
			Application.RunFrame ();
		} else if (w.Length == 3 && w [0] == "axis" && Axes.Contains (w [1]) && float.TryParse (w [2], out x)) {
			// An axis runs no frame and stays at its value until it is set again, so "axis Swim 1"
			// followed by "wait 10" swims for ten frames.
			Input.SetAxis (w [1], x);
		} else if (w.Length == 2 && w [0] == "wait" && int.TryParse (w [1], out n) && n >= 0) {
			// "wait 0" runs nothing but still prints; a negative count is refused.
			for (int i = 0; i < n; i++) Application.RunFrame ();
		} else {
			Console.WriteLine (Usage);
			// A refused line prints only the usage, not the state.
			return;
		}
		Show ();
	}

	static void Show () {
		StringBuilder s = new StringBuilder ("level " + Application.loadedLevelName + "\n");
		if (instructions) s.Append ("instructions " + instructions.transform.position + "\n");
		GameObject lure = GameObject.FindGameObjectWithTag ("Lure");
		// AsPrefab took the lure prefabs out of the scene, so the tag search finds only a lure
		// copied into play; Lure gives every lure an Animator, so GetComponent does not return
		// null here.
		if (lure) s.AppendFormat ("lure {0} heading {1:F0} pitch {2:F0}{3}\n", lure.transform.position, lure.transform.eulerAngles.y, lure.transform.eulerAngles.x,
			lure.GetComponent<Animator> ().GetBool ("IsSwimming") ? " swimming" : "");
		foreach (FishController f in fish.Where (f => f))
			s.Append ("fish " + f.fish_type + " " + f.transform.position + (f.trapped ? " trapped" : "") + "\n");
		if (bag) s.Append ("bag " + bag.text + "\n");
		// The panel prints only while its renderer is on and after its weight text has been set.
		if (panel && panel.renderer.enabled && panel.weight_text.text != null) {
			// The inner Trim drops padding around the text, and the outer one drops the trailing
			// space left when text and mark are empty; a shown weight tick adds its material name,
			// as in "weight 0g / 100g Cross".
			s.Append (("weight " + panel.weight_text.text.Trim () + Mark (panel.TicketWeight_Quad)).Trim () + "\n");
			s.Append (("status " + panel.acomplished_text.text).Trim () + "\n");
			// Fish_QuadArray and TicketFish_QuadArray are paired by index; a hidden goal quad is
			// an unused slot and prints nothing.
			for (int i = 0; i < panel.Fish_QuadArray.Length; i++)
				if (panel.Fish_QuadArray [i].renderer.enabled)
					s.Append ("goal " + panel.Fish_QuadArray [i].renderer.material.name + Mark (panel.TicketFish_QuadArray [i]) + "\n");
		}
		Console.Write (s);
	}

	static string Mark (GameObject quad) {
		// An unshown tick gives an empty mark, so the line ends at the goal or weight.
		return quad.renderer.enabled ? " " + quad.renderer.material.name : "";
	}

	// The level hook: the objects that each level holds.
	static void Build (string level) {
		fish.Clear ();
		// Every level gets a camera tagged MainCamera, which is what Camera.main looks for.
		GameObject camera = Make ("Camera", "MainCamera", 0, 0, 0);
		camera.AddComponent<Camera> ();
		if (level == "StartScene") {
			GameObject info = Make ("LureInformation", "LureInformation", 0, 0, 0);
			info.AddComponent<LureInfo> ();
			info.AddComponent<MissionInfo> ();
			GameObject menu = Make ("Menu", "Untagged", 0, 0, 0);
			// AsPrefab takes the info object out of the scene, so Load does not wake its scripts,
			// and it takes part in play only through copies made from LureInfo_prefab.
			menu.AddComponent<StartGame> ().LureInfo_prefab = info.AsPrefab ();
			// The camera sits at the origin facing +z; a click at (200, 300) on the 800 × 600
			// screen casts a ray with direction about (-0.385, 0, 1), which reaches x ≈ -3.85 at z
			// = 10, inside this box's span from -5 to -1.
			Box (Make ("PlayButton", "Untagged", -3, 0, 10), 4, 2, 1);
			Box (Make ("InstructionsButton", "Untagged", 3, 0, 10), 4, 2, 1);
			// Starts above the view at y 10; Show prints its position while it exists.
			instructions = Make ("Instructions", "Untagged", 0, 10, 12);
			menu.AddComponent<DisplayControls> ().Instructions = instructions;
		} else if (level == "LevelManager") {
			// OnGame is false for the panel built on its own for the result screen.
			Panel (false);
		} else if (level == "Credits") {
			Make ("Credits", "Untagged", 0, 0, 0).AddComponent<CreditsControl> ();
		} else {
			// Every other name must be a Level member; Enum.Parse throws ArgumentException for an
			// unknown one.
			Dive (camera, (Level) Enum.Parse (typeof (Level), level));
		}
	}

	static void Dive (GameObject camera, Level level) {
		GameObject water = Make ("Water", "Untagged", 0, 0, 0);
		// The dive camera starts 2 above and 6 behind the origin.
		camera.transform.position = new Vector3 (0, 2, -6);
		camera.AddComponent<CameraController> ().CameraSpeed = 5;
		CameraUnderwater underwater = camera.AddComponent<CameraUnderwater> ();
		underwater.WaterPlane = water.transform;
		underwater.WaterDensity = 5;
		// Setting the parent keeps the bag's world position, and from then on the bag moves with
		// the camera.
		Make ("Bag", "Bag", 2, -1.5f, 4).transform.parent = camera.transform;

		GameObject bubble = Make ("Bubble", "Bubble", 0, 0, 0);
		bubble.AddComponent<Rigidbody> ();
		// A trigger box makes overlaps send OnTriggerEnter instead of OnCollisionEnter.
		Box (bubble, 1, 1, 1).isTrigger = true;
		Bubble b = bubble.AddComponent<Bubble> ();
		b.DistanceTime = 2;
		b.CaptureTime = 5;
		b.BubblePop_Clip = Clip ("BubblePop");
		// Made a prefab before the lures take it as bubble_prefab, so only bubbles copied during
		// play are in the scene.
		bubble.AsPrefab ();

		GameController game = Make ("GameController", "GameController", 0, 0, 0).AddComponent<GameController> ();
		// The chained assignment gives the controller and Show one shared GUIText.
		game.BagText = bag = Make ("BagText", "Untagged", 0, 0, 0).AddComponent<GUIText> ();
		game.Worm_prefab = Lure ("Worm", bubble);
		game.Fish_prefab = Lure ("Fish", bubble);
		game.Penguin_prefab = Lure ("Penguin", bubble);
		Panel (true);

		GameObject caustics = Make ("Caustics", "CameraProjector", 0, 0, 0);
		caustics.AddComponent<Projector> ().material = new Material { name = "Caustics" };
		caustics.AddComponent<AnimatedProjector> ().frames = Enumerable.Range (0, 3).Select (i => new Texture2D { name = "Caustic" + i }).ToArray ();
		GameObject reel = Make ("ReelOrigin", "Untagged", 0, 0, -5);
		// A 2 × 2 × 2 trigger box 5 units behind the origin.
		Box (reel, 2, 2, 2).isTrigger = true;
		reel.AddComponent<ReelOrigin> ();

		// Fish around the start, out of immediate reach: type, x, z, heading.
		if (level == Level.Aquarium) {
			Fish (FishType.Plankton_A, 0, 7, 180);
			Fish (FishType.Plankton_B, -10, 4, 180);
			Fish (FishType.Plankton_C, 10, 4, 0);
			Fish (FishType.Small_A, 0, 20, 180);
		} else if (level == Level.Lake) {
			Fish (FishType.Small_A, 0, 8, 0);
			Fish (FishType.Small_A, -10, 6, 180);
			Fish (FishType.Small_A, 10, 6, 0);
			Fish (FishType.Plankton_A, -10, 16, 180);
			Fish (FishType.Plankton_B, 10, 16, 0);
			Fish (FishType.Big_A, 0, 30, 180);
		} else {
			Fish (FishType.Big_A, 0, 9, 0);
			Fish (FishType.Big_A, -12, 8, 180);
			Fish (FishType.Small_A, 12, 8, 0);
			Fish (FishType.Small_A, -12, 20, 180);
			Fish (FishType.Small_A, 12, 20, 0);
			Fish (FishType.Shark_A, 0, 38, 180);
		}
	}

	static GameObject Lure (string name, GameObject bubble) {
		// Tagged Lure; after AsPrefab at the end, only copies are found by that tag.
		GameObject o = Make (name, "Lure", 0, 0, 0);
		o.AddComponent<Rigidbody> ();
		Box (o, 1, 1, 2);
		o.AddComponent<Animator> ();
		o.AddComponent<AudioSource> ().clip = Clip ("Swim");
		LureController c = o.AddComponent<LureController> ();
		c.swim_speed = 5;
		c.rotation_speed = 3;
		c.max_inclination = 45;
		c.fire_rate = 0.5f;
		// All three lures share the one bubble prefab.
		c.bubble_prefab = bubble;
		o.AddComponent<CatchFish> ().Catch_Clip = Clip ("Catch");
		return o.AsPrefab ();
	}

	// Hunt ranges against the lure sizes 1, 3 and 5, and weights in grams that let every mission be met.
	static void Fish (FishType type, float x, float z, float heading) {
		// Every plankton type gets kind 0; a later type gets its distance from Plankton_C, which
		// indexes the four-entry tables below, so only the three types right after Plankton_C have
		// a row of their own.
		int kind = type <= FishType.Plankton_C ? 0 : type - FishType.Plankton_C;
		GameObject o = Make (type.ToString (), "Fish", x, 0, z);
		o.transform.rotation = Quaternion.Euler (0, heading, 0);
		// Scale kind + 1 also grows the collider, because its half size uses the world scale; kind
		// 2, for example, gives scale 3, a 1.5 × 1.5 × 3 box, 20000 g, a hunt range of 2 to 4,
		// vision range 8 and swim range 4.
		o.transform.localScale = new Vector3 (1, 1, 1) * (kind + 1);
		o.AddComponent<Rigidbody> ();
		Box (o, 0.5f, 0.5f, 1);
		FishController f = o.AddComponent<FishController> ();
		f.fish_type = type;
		f.fish_weight = new float[] { 40, 1200, 20000, 60000 } [kind];
		f.min_hunt_size = new float[] { 0, 1, 2, 4 } [kind];
		f.max_hunt_size = new float[] { 0.5f, 2, 4, 6 } [kind];
		f.swim_speed = 1;
		f.boost_speed = 3;
		f.rotation_speed = 5;
		f.vision_angle = 60;
		f.vision_range = 4 + 2 * kind;
		f.swim_range = 2 + kind;
		o.AddComponent<MoveToBag> ();
		// Registered so that Show prints it.
		fish.Add (f);
	}

	// The mission panel: five goal fish, their ticks, the weight tick and the two texts.
	static void Panel (bool onGame) {
		GameObject o = Make ("MissionPanel", "MissionDisplayer", 0, 0, 0);
		o.AddComponent<MeshRenderer> ();
		panel = o.AddComponent<MissionAdmin> ();
		panel.OnGame = onGame;
		panel.Fish_QuadArray = Enumerable.Range (0, 5).Select (i => Quad ("Fish" + i, o)).ToArray ();
		panel.TicketFish_QuadArray = Enumerable.Range (0, 5).Select (i => Quad ("Tick" + i, o)).ToArray ();
		panel.TicketWeight_Quad = Quad ("WeightTick", o);
		panel.weight_text = Quad ("WeightText", o).AddComponent<TextMesh> ();
		panel.acomplished_text = Quad ("StatusText", o).AddComponent<TextMesh> ();
		// One material per FishType name in enum order, so a goal quad's material name is the fish
		// type that Show prints.
		panel.FishAvatars_materials = Enum.GetNames (typeof (FishType)).Select (n => new Material { name = n }).ToArray ();
		panel.Ticket_material = new Material { name = "Ticket" };
		panel.Cross_material = new Material { name = "Cross" };
		panel.Reward_Clip = Clip ("Reward");
		panel.Fail_Clip = Clip ("Fail");
	}

	static GameObject Quad (string name, GameObject parent) {
		GameObject o = Make (name, "Untagged", 0, 0, 0);
		// Parented under the panel, keeping its position at the origin.
		o.transform.parent = parent.transform;
		o.AddComponent<MeshRenderer> ();
		return o;
	}

	static GameObject Make (string name, string tag, float x, float y, float z) {
		GameObject o = new GameObject (name) { tag = tag };
		o.transform.position = new Vector3 (x, y, z);
		return o;
	}

	static BoxCollider Box (GameObject o, float x, float y, float z) {
		BoxCollider box = o.AddComponent<BoxCollider> ();
		box.size = new Vector3 (x, y, z);
		return box;
	}

	static AudioClip Clip (string name) {
		// The Media stub prints "sound " followed by this name when the clip plays.
		return new AudioClip { name = name };
	}
}
