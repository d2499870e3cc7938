// One test for each job in the game, played through the example as a player would, then the rules
// that the jobs rest on. The engine's state is static, so the tests run one at a time.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test drives Program through typed commands, reads what it printed, and looks at the scene
/// through the engine's internals.
/// </summary>
public class JobTests {

	/// <summary>
	/// Holds everything printed since the last Game; Play slices it per call.
	/// </summary>
	StringWriter output = new StringWriter ();

	// A new game on the title screen, then the player's commands; returns what was printed.
	string Game (params string[] commands) {
		// A fresh writer for each game keeps earlier tests' output out of this one.
		Console.SetOut (output = new StringWriter ());
		Program.Start ();
		return Play (commands);
	}

	string Play (params string[] commands) {
		// Play returns only what these commands printed: it notes the length before them and takes
		// the text after that point.
		int from = output.GetStringBuilder ().Length;
		foreach (string c in commands) Program.Command (c);
		return output.ToString ().Substring (from);
	}

	// Into Aquarium on the current mission, its scripts started.
	string Dive (params string[] commands) {
		// The click at (200, 300) hits the play button and loads Aquarium at the end of that
		// frame; the extra frame runs the new level's Start methods.
		return Game (new[] { "click 200 300", "wait 1" }.Concat (commands).ToArray ());
	}

	static GameObject Tagged (string tag) { return GameObject.FindGameObjectWithTag (tag); }
	static LureInfo Info { get { return Tagged ("LureInformation").GetComponent<LureInfo> (); } }
	static MissionInfo Missions { get { return Tagged ("LureInformation").GetComponent<MissionInfo> (); } }
	static Transform Lure { get { return Tagged ("Lure").transform; } }
	/// <summary>
	/// Ends the stage directly, skipping any play that would lead there.
	/// </summary>
	static void EndStage () { Tagged ("GameController").GetComponent<GameController> ().EndStage (); }
	/// <summary>
	/// Counts only objects in the scene, so prefabs, which AsPrefab took out, are never counted.
	/// </summary>
	static int Count (string tag) { return GameObject.scene.Count (o => o.tag == tag); }

	static FishController Fish (FishType type) {
		// First throws InvalidOperationException when no fish of that type is left in the scene.
		return GameObject.scene.Select (o => o.GetComponent<FishController> ()).First (f => f != null && f.fish_type == type);
	}

	[Fact]
	public void TitleScreen () {
		// Clicking (400, 550) casts a ray rising to y ≈ 4.8 at z = 10, above both buttons, which
		// span y -1 to 1, so the title screen stays.
		Game ("wait 2", "click 400 550");
		Assert.Equal ("StartScene", Application.loadedLevelName);
		Assert.Equal (1, Count ("LureInformation"));
		Play ("click 200 300");
		Assert.Equal ("Aquarium", Application.loadedLevelName);
		// Going back to the title must leave exactly one LureInformation and start again at
		// mission 1.
		Application.LoadLevel ("StartScene");
		Play ("wait 3");
		Assert.Equal (1, Count ("LureInformation"));
		Assert.Equal (1, Missions.CurrentMission.missionID);
	}

	[Fact]
	public void InstructionsPanel () {
		// The instructions button at (600, 300) slides the panel down to y -5 within 100 frames,
		// and a second click raises it back to 10.
		Assert.Contains ("instructions (0.0, -5.0, 12.0)", Game ("click 600 300", "wait 100"));
		Assert.Contains ("instructions (0.0, 10.0, 12.0)", Play ("click 600 300", "wait 100"));
	}

	[Fact]
	public void LevelStart () {
		Assert.Contains ("goal Plankton_A\ngoal Plankton_B\ngoal Plankton_C\n", Dive ());
		// Each level must give its own lure type and size; 40 g is put in the bag first to show
		// that loading a level empties it.
		foreach (var (level, lure, size) in new[] { ("Aquarium", LureType.Worm, 1f), ("Lake", LureType.Fish, 3f), ("OceanPit", LureType.Penguin, 5f) }) {
			Info.Add_ToBag (40, FishType.Plankton_A);
			Application.LoadLevel (level);
			Play ("wait 1");
			Assert.Equal ((lure, size), (Info.type, Info.LureSize));
			Assert.Equal ((0f, 0), (Info.CollectedWeight (), Info.CollectedFish ().Count));
			Assert.Equal (lure.ToString (), Tagged ("Lure").name);
		}
		// Mission 2 shows a weight goal of 100 g.
		Missions.AdvanceMission ();
		Application.LoadLevel ("Aquarium");
		Assert.Contains ("weight 100g\n", Play ("wait 2"));
	}

	[Fact]
	public void PausePanel () {
		Game ("wait 1");
		Missions.AdvanceMission ();
		Play ("click 200 300", "wait 1");
		// Space alone shows no panel; P shows it with a cross while the bag is under 100 g and a
		// ticket once 120 g is in.
		Assert.DoesNotContain ("weight", Play ("key Space"));
		string shown = Play ("key P");
		Assert.Contains ("weight 0g / 100g Cross\nstatus Uncomplete\n", shown);
		Info.Add_ToBag (120, FishType.Plankton_A);
		Assert.Contains ("weight 120g / 100g Ticket\nstatus Acomplished\n", Play ("key P", "key Space"));
	}

	[Fact]
	public void SteeringTheLure () {
		Dive ("axis Vertical 1", "wait 30", "axis Vertical 0");
		float pitch = Lure.eulerAngles.x;
		// Thirty frames of Vertical 1 bring the pitch close to the max_inclination of 45 set in
		// Program.
		Assert.InRange (pitch, 42, 45);
		Play ("axis Horizontal 1", "wait 10", "axis Horizontal 0");
		// Turning for 10 frames sets the heading to 30° and leaves the pitch unchanged.
		Assert.Equal (pitch, Lure.eulerAngles.x, 3);
		Assert.Equal (30, Lure.eulerAngles.y, 3);
		Vector3 start = Lure.position;
		string swimming = Play ("axis Swim 1", "wait 10");
		// The swim sound plays once over ten frames, because AudioSource.Play sounds only when the
		// source is not already playing.
		Assert.Single (swimming.Split ('\n'), l => l == "sound Swim");
		Assert.Contains (" swimming\n", swimming);
		// Ten frames at swim_speed 5 and 0.02 s per frame move the lure 10 × 0.02 × 5 = 1 unit
		// along its forward.
		Assert.Equal (0, Vector3.Distance (start + Lure.forward * 1, Lure.position), 3);
		Play ("axis Swim 0", "wait 1");
		start = Lure.position;
		Assert.DoesNotContain (" swimming\n", Play ("wait 10"));
		// After a frame to settle, a lure that is no longer swimming does not move.
		Assert.Equal (start, Lure.position);
	}

	[Fact]
	public void FiringBubbles () {
		Dive ("axis Bubble 1", "wait 1");
		GameObject bubble = Tagged ("Bubble");
		// The bubble appears more than 1 unit ahead of the lure and moves at 10 units a second
		// along z.
		Assert.True (Vector3.Dot (bubble.transform.position - Lure.position, Lure.forward) > 1);
		Assert.Equal (10, bubble.rigidbody.velocity.z, 3);
		Play ("wait 49");
		// By frame 50, one second of fixed time, a second bubble exists while the axis is still
		// held.
		Assert.Equal (2, Count ("Bubble"));
	}

	[Fact]
	public void TrappingAFish () {
		// A bubble fired straight ahead has trapped the first plankton within 30 frames.
		Dive ("axis Bubble 1", "wait 1", "axis Bubble 0", "wait 30");
		FishController plankton = Fish (FishType.Plankton_A);
		Assert.True (plankton.trapped);
		Vector3 held = plankton.transform.position;
		float heading = plankton.transform.eulerAngles.y;
		Play ("wait 5");
		// A trapped fish keeps its place but keeps turning.
		Assert.Equal (held, plankton.transform.position);
		Assert.NotEqual (heading, plankton.transform.eulerAngles.y);
		// 250 frames are 5 s at 0.02 s each, the CaptureTime set in Program, after which the
		// bubble pops and the fish swims free.
		Assert.Contains ("sound BubblePop", Play ("wait 250"));
		Assert.False (plankton.trapped);
		held = plankton.transform.position;
		Play ("wait 5");
		Assert.NotEqual (held, plankton.transform.position);
	}

	[Fact]
	public void ABubbleThatTrapsNothingPopsAfterDistanceTime () {
		// The lure is turned away first so the bubble meets no fish; after 96 frames (1.92 s) it
		// is still there, and by 106 (2.12 s) it has popped, which brackets the DistanceTime of 2
		// s.
		Dive ("axis Horizontal 1", "wait 30", "axis Horizontal 0", "axis Bubble 1", "wait 1", "axis Bubble 0", "wait 95");
		Assert.Equal (1, Count ("Bubble"));
		Assert.Contains ("sound BubblePop", Play ("wait 10"));
		Assert.Equal (0, Count ("Bubble"));
	}

	[Fact]
	public void Catching () {
		Dive ("axis Bubble 1", "wait 1", "axis Bubble 0", "wait 25", "axis Swim 1");
		FishController plankton = Fish (FishType.Plankton_A);
		string seen = "";
		for (int i = 0; i < 100 && !seen.Contains ("sound Catch"); i++) seen = Play ("wait 1");
		// A caught plankton weighs 40 g, the kind-0 weight in Program's table.
		Assert.Contains ("bag 40 g", seen);
		Assert.Equal ((40f, FishType.Plankton_A), (Info.CollectedWeight (), Info.CollectedFish ().Single ()));
		Play ("axis Swim 0");
		Vector3 bag = Tagged ("Bag").transform.position;
		float size = plankton.transform.localScale.magnitude, away = Vector3.Distance (plankton.transform.position, bag);
		Play ("wait 3");
		// After the catch the fish shrinks and closes on the bag, and 40 frames later it has been
		// destroyed.
		Assert.True (plankton.transform.localScale.magnitude < size && Vector3.Distance (plankton.transform.position, bag) < away);
		Play ("wait 40");
		Assert.False (plankton);
	}

	[Fact]
	public void FishBehaviour () {
		Dive ();
		FishController circling = Fish (FishType.Plankton_C);
		Vector3 start = circling.transform.position;
		Play ("wait 380");
		// The circling fish is 4 to 5 units from its start after 380 frames and back within 1.5 of
		// it after 800.
		Assert.InRange (Vector3.Distance (start, circling.transform.position), 4, 5);
		Play ("wait 420");
		Assert.InRange (Vector3.Distance (start, circling.transform.position), 0, 1.5f);

		// Each Dive starts a new game, so the fish are back at their starting places.
		Dive ("axis Swim 1", "wait 122", "axis Swim 0", "wait 5");
		FishController hunter = Fish (FishType.Small_A);
		// The hunter chases the lure at its boost speed.
		Assert.Equal (hunter.boost_speed, hunter.rigidbody.velocity.magnitude, 3);
		Assert.True (Vector3.Dot (hunter.rigidbody.velocity, Lure.position - hunter.transform.position) > 0);

		Dive ("axis Swim 1", "wait 25", "axis Swim 0", "wait 20");
		FishController prey = Fish (FishType.Plankton_A);
		Assert.Equal (prey.boost_speed, prey.rigidbody.velocity.magnitude, 3);
		// The plankton, whose max_hunt_size 0.5 is below the worm's size 1, flees at boost speed.
		Assert.True (Vector3.Dot (prey.rigidbody.velocity, Lure.position - prey.transform.position) < 0);
		// Once the lure is beyond twice the prey's vision range, one more frame brings the prey
		// back to its normal swim speed.
		for (int i = 0; i < 200 && Vector3.Distance (Lure.position, prey.transform.position) < 2 * prey.vision_range; i++) Play ("wait 1");
		Play ("wait 1");
		Assert.Equal (prey.swim_speed, prey.rigidbody.velocity.magnitude, 3);
	}

	[Fact]
	public void Losing () {
		Dive ();
		Info.Add_ToBag (40, FishType.Plankton_A);
		// With a fish in the bag, swimming straight on for 300 frames ends the dive in failure,
		// loads LevelManager and empties the bag.
		Assert.Contains ("sound Fail", Play ("axis Swim 1", "wait 300"));
		Assert.Equal ("LevelManager", Application.loadedLevelName);
		Assert.Equal (0, Info.CollectedFish ().Count);
	}

	[Fact]
	public void EndingADive () {
		Dive ();
		Info.Add_ToBag (40, FishType.Plankton_A);
		// The lure turns around and swims back toward ReelOrigin; the dive ends within the
		// following 30 frames and keeps the 40 g caught.
		Play ("axis Horizontal 1", "wait 60", "axis Horizontal 0", "axis Swim 1", "wait 10");
		Assert.Equal ("Aquarium", Application.loadedLevelName);
		Play ("wait 30");
		Assert.Equal ("LevelManager", Application.loadedLevelName);
		Assert.Equal (40, Info.CollectedWeight ());
	}

	[Fact]
	public void ResultScreen () {
		Dive ();
		foreach (FishType type in new[] { FishType.Plankton_A, FishType.Plankton_B, FishType.Plankton_C })
			Info.Add_ToBag (40, type);
		EndStage ();
		string shown = Play ("wait 2");
		Assert.Contains ("sound Reward", shown);
		// With all three plankton goals caught, the result shows a reward, and Space moves on to
		// mission 2 in the same level.
		Assert.Contains ("status Acomplished\ngoal Plankton_A Ticket\ngoal Plankton_B Ticket\ngoal Plankton_C Ticket\n", shown);
		Play ("key Space");
		Assert.Equal (("Aquarium", 2), (Application.loadedLevelName, Missions.CurrentMission.missionID));
	}

	[Fact]
	public void Credits () {
		Dive ();
		Missions.AdvanceMission ();
		GameObject old = Tagged ("LureInformation");
		Application.LoadLevel ("Credits");
		Play ("wait 2", "key Space");
		Assert.Equal ("StartScene", Application.loadedLevelName);
		// Leaving the credits destroys the kept info object, so the next game starts at mission 1.
		Assert.False (old);
		Play ("click 200 300", "wait 1");
		Assert.Equal (1, Missions.CurrentMission.missionID);
	}

	[Fact]
	public void Camera () {
		Dive ();
		Projector caustics = Tagged ("CameraProjector").GetComponent<Projector> ();
		// At the start the fog is red 0.5 and the caustics are off; after diving, the fog is 0.22
		// with density 0.05 and the caustics are on.
		Assert.Equal ((0.5f, false), (RenderSettings.fogColor.r, caustics.enabled));
		Play ("axis Vertical 1", "axis Swim 1", "wait 120");
		Transform camera = Tagged ("MainCamera").transform;
		Assert.True (Vector3.Dot (camera.position - Lure.position, Lure.forward) < 0);
		Assert.Equal ((0.22f, true), (RenderSettings.fogColor.r, caustics.enabled));
		Assert.Equal (0.05f, RenderSettings.fogDensity, 5);
		for (int i = 0; i < 80; i++) {
			Play (i < 30 ? "axis Vertical -1" : "axis Vertical 0", "wait 5");
			// While the lure climbs above 5, the camera never rises above y 0.
			Assert.True (camera.position.y <= 0);
		}
		Assert.True (Lure.position.y > 5);
		// A lure and camera that start away from the world origin keep the same offset.
		Dive ("wait 50");
		camera = Tagged ("MainCamera").transform;
		Vector3 offset = camera.position - Lure.position, away = new Vector3 (0, -10, 30);
		Lure.position += away;
		camera.position += away;
		// Start is sent again so the controller works from the moved positions; the offset between
		// camera and lure must then hold.
		camera.GetComponent<CameraController> ().Send ("Start");
		Play ("wait 50");
		Assert.Equal (0, Vector3.Distance (offset, camera.position - Lure.position), 2);
	}

	[Fact]
	public void Caustics () {
		Dive ();
		Projector caustics = Tagged ("CameraProjector").GetComponent<Projector> ();
		var frames = new List<string> ();
		// Records each change of the caustic texture over 12 frames; the names must cycle
		// Caustic0, 1, 2, with 7 or 8 changes.
		for (int i = 0; i < 12; i++, Play ("wait 1"))
			if (frames.LastOrDefault () != caustics.material.textures ["_ShadowTex"].name) frames.Add (caustics.material.textures ["_ShadowTex"].name);
		Assert.Equal (Enumerable.Range (0, frames.Count).Select (i => "Caustic" + i % 3), frames);
		Assert.InRange (frames.Count, 7, 8);
		Transform camera = Tagged ("MainCamera").transform;
		// A perspective projector sits 10 units behind the camera along its forward; an
		// orthographic one sits 15 above it and points straight down.
		Assert.Equal (0, Vector3.Distance (camera.position - 10 * camera.forward, caustics.transform.position), 3);
		caustics.isOrthoGraphic = true;
		Play ("wait 1");
		Assert.Equal (0, Vector3.Distance (camera.position + new Vector3 (0, 15, 0), caustics.transform.position), 3);
		Assert.True (caustics.transform.forward.y < -0.999f);
	}

	// The rules the jobs rest on.

	[Fact]
	public void MissionNeedsADistinctCaughtFishForEachGoalAndTheWeight () {
		Mission fish = new Mission (3, Level.Lake, 0, new List<FishType> { FishType.Small_A, FishType.Small_A, FishType.Plankton_A });
		Assert.False (fish.MissionAcomplished (0, new List<FishType> { FishType.Small_A, FishType.Plankton_A }));
		// One caught Small_A meets only one of the two Small_A goals; the last entry, for the 0 g
		// weight, is met.
		Assert.Equal (new[] { true, false, true, true }, fish.goal_accomplished);
		Assert.True (fish.MissionAcomplished (0, new List<FishType> { FishType.Plankton_A, FishType.Small_A, FishType.Small_A }));
		Mission weight = new Mission (2, Level.Aquarium, 100, new List<FishType> ());
		// The weight limit is inclusive: 99 fails and 100 passes, and a fish that is not a goal
		// adds nothing.
		Assert.False (weight.MissionAcomplished (99, new List<FishType> { FishType.Big_A }));
		Assert.True (weight.MissionAcomplished (100, new List<FishType> ()));
	}

	[Fact]
	public void WeightsShowInGramsUnder1000AndElseInKilograms () {
		Game ("wait 1");
		Missions.AdvanceMission ();
		Missions.AdvanceMission ();
		Missions.AdvanceMission ();
		Play ("click 200 300", "wait 1");
		// Mission 4 shows its goal as 3.5Kg; 999.9 g shows as "999 g", cut rather than rounded,
		// and 1000 g shows as "1.0 Kg".
		Assert.Contains ("weight 0.0Kg / 3.5Kg Cross\n", Play ("key Space", "key P"));
		GameController game = Tagged ("GameController").GetComponent<GameController> ();
		game.DisplayBag (999.9f);
		Assert.Contains ("bag 999 g\n", Play ("wait 1"));
		game.DisplayBag (1000);
		Assert.Contains ("bag 1.0 Kg\n", Play ("wait 1"));
	}

	[Fact]
	public void AResultLoadsTheSameLevelWhenFailedAndCreditsAfterMissionSix () {
		Dive ();
		Missions.AdvanceMission ();
		EndStage ();
		// A failed mission reloads the same level and mission; a met one moves on to Lake and
		// mission 3.
		Assert.Contains ("status Failed", Play ("wait 2", "key Space"));
		Assert.Equal (("Aquarium", 2), (Application.loadedLevelName, Missions.CurrentMission.missionID));
		Info.Add_ToBag (100, FishType.Plankton_A);
		EndStage ();
		Play ("wait 2", "key Space");
		Assert.Equal (("Lake", 3), (Application.loadedLevelName, Missions.CurrentMission.missionID));
		// Three more advances reach mission 6, and meeting it loads Credits.
		for (int i = 0; i < 3; i++) Missions.AdvanceMission ();
		Info.Add_ToBag (40000, FishType.Big_A);
		EndStage ();
		Play ("wait 2", "key Space");
		Assert.Equal ("Credits", Application.loadedLevelName);
	}
}
