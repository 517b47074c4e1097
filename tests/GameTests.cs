/*
 * Runs the game in-process through Program's commands and reads its console output. The
 * constructor points Console at a buffer and calls Program.Start, which loads the loading screen;
 * xUnit builds a new instance for each test, so every test begins there. Show types commands
 * followed by a show and returns the line it printed. Waits are whole 0.02-second frames, so
 * paired waits bracket when a change happens. Console, the scene and Program's table are static,
 * hence the attribute that stops tests running in parallel.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game as the example does and plays it through the example's commands.
public class GameTests
{
	readonly StringWriter output = new StringWriter();

	public GameTests()
	{
		Console.SetOut(output);
		Program.Start();
	}

	// Types the commands, then `show NAME`, and returns the line that the show printed.
	string Show(string name, params string[] commands)
	{
		foreach (var command in commands.Append("show " + name))
			Program.Command(command);
		// TrimEnd drops the final newline, so Last is the show line rather than an empty string;
		// log lines printed earlier are ignored.
		return output.ToString().TrimEnd().Split('\n').Last();
	}

	/// <summary>
	/// Plays to the end of the mission text: one frame so scripts start, all three patches cut, 3.1
	/// seconds for the text, then Timing; the extra commands follow, and the Field line returned is
	/// unused.
	/// </summary>
	void Harvest(params string[] then) =>
		Show("Field", new[] { "load 2", "wait 0.02", "send Field StarCutting", "send Wheat1 OnTriggerEnter CuttingWheel", "send Wheat2 OnTriggerEnter CuttingWheel", "send Wheat3 OnTriggerEnter CuttingWheel", "wait 3.1", "send Field Timing" }.Concat(then).ToArray());

	[Fact]
	public void LoadingScreenFollowsTheLoadThenRunsTheHelpScreen()
	{
		// The stub adds 0.25 progress at the end of each frame, so after three frames progress is
		// 0.75 while the bar reads 0.5, one step behind; the fourth frame reaches 1 and loads the
		// help screen.
		Assert.Contains("text=0%", Show("LoadingText", "wait 0.02"));
		Assert.Contains("fillAmount=0.5 ", Show("LoadingBar", "wait 0.04"));
		Assert.Contains("text=50%", Show("LoadingText"));
		Assert.StartsWith("Hint1: active", Show("Hint1", "wait 0.04"));
	}

	[Fact]
	public void HelpTourShowsThreeHintsThenLoadsTheLevel()
	{
		// Each change sits between two times after the load: Hint2 between 7.9 and 8.1 seconds,
		// Hint3 by 18.1, and the tutorial level between 26.9 and 27.1, before which Player is
		// unknown because loading clears Program's table.
		Assert.StartsWith("Hint2: inactive", Show("Hint2", "load 1", "wait 7.9"));
		Assert.StartsWith("Hint2: active", Show("Hint2", "wait 0.2"));
		Assert.StartsWith("Camera2: active", Show("Camera2"));
		Assert.StartsWith("Hint1: inactive", Show("Hint1"));
		Assert.StartsWith("Hint3: active", Show("Hint3", "wait 10"));
		Assert.StartsWith("Camera2: inactive", Show("Camera2"));
		Assert.StartsWith("unknown object", Show("Player", "wait 8.8"));
		Assert.StartsWith("Player: active", Show("Player", "wait 0.2"));
	}

	[Fact]
	public void CartGallopsTrotsStopsAndSteers()
	{
		// The word 2 reaches the Slider's value setter as a float; one second later the cart
		// gallops, has played Steps once and has left the origin, and by 14 seconds Steps has
		// played twice.
		var galloping = Show("Player", "load 2", "send Slider value 2", "wait 1");
		Assert.Contains("clip=Gallop", galloping);
		Assert.Contains("played=[Steps]", galloping);
		Assert.DoesNotContain("position (0.00, 0.00, 0.00)", galloping);
		Assert.Contains("played=[Steps, Steps]", Show("Player", "wait 13"));
		Assert.Contains("clip=Tarsus", Show("Player", "send Slider value 0.5", "wait 0.02"));
		var stopped = Show("Player", "send Slider value 0", "wait 0.02");
		Assert.Contains("clip=Idle02", stopped);
		Assert.Contains("played=[Steps, Steps, Neighing]", stopped);
		Assert.Contains("clip=Idle02", Show("Player", "send Slider value 0.2", "wait 0.02"));
		Assert.Contains("rotation (0.00, 13.00, 0.00)", Show("Player", "send Player MoveRight", "wait 1"));
		Assert.Contains("rotation (0.00, 13.00, 0.00)", Show("Player", "send Player MoveLeft", "wait 1"));
		Assert.Contains("rotation (0.00, 0.00, 0.00)", Show("Player", "send Player StopMovingRight", "wait 1"));
	}

	[Fact]
	public void CrashKillsTheHorseAndEndsTheGame()
	{
		// Rock is untagged. An unchanged show line a second later means nothing on the dead horse
		// changes, and the game-over panel appears between 146 and 156 frames after the hit, 2.92
		// to 3.12 seconds.
		var dead = Show("Player", "load 2", "send Slider value 2", "wait 1", "send Player OnCollisionEnter Rock", "wait 0.02");
		Assert.Contains("clip=Death", dead);
		Assert.Contains("isPlaying=False", dead);
		Assert.Equal(dead, Show("Player", "wait 1"));
		Assert.StartsWith("GameOverPanel: inactive", Show("GameOverPanel", "wait 1.9"));
		Assert.StartsWith("GameOverPanel: active", Show("GameOverPanel", "wait 0.2"));
	}

	[Fact]
	public void GrassHitsDoNotKillTheHorse()
	{
		var alive = Show("Player", "load 2", "send Slider value 2", "wait 1", "send Player OnCollisionEnter Grass", "wait 0.02");
		Assert.Contains("clip=Gallop", alive);
		Assert.Contains("clip=Death", Show("Player", "send Player OnCollisionEnter Rock", "wait 0.02"));
	}

	[Fact]
	public void CuttingWheelCutsTouchedPatches()
	{
		// [rotate, True] is how show prints the wheel Animator's bool table; 33 is one patch of
		// three.
		Assert.Contains("[rotate, True]", Show("CuttingWheel", "load 2", "wait 0.02", "send Field StarCutting"));
		var cut = Show("Wheat1", "send Wheat1 OnTriggerEnter CuttingWheel", "wait 0.02");
		Assert.Contains("scale (0.55, 0.55, 0.55)", cut);
		Assert.Contains("BoxCollider enabled=False", cut);
		Assert.StartsWith("CuttingButton: active", Show("CuttingButton"));
		Assert.StartsWith("HandAnimation: active", Show("HandAnimation"));
		Assert.Contains("text=33", Show("PercentText"));
		Assert.Contains("[rotate, False]", Show("CuttingWheel", "send Field StopCutting"));
		Assert.Contains("scale (1.00, 1.00, 1.00)", Show("Wheat2", "send Wheat2 OnTriggerEnter CuttingWheel", "wait 0.02"));
	}

	[Fact]
	public void PatchCountsOnce()
	{
		Assert.Contains("text=33", Show("PercentText", "load 2", "wait 0.02", "send Field StarCutting", "send Wheat1 OnTriggerEnter CuttingWheel", "send Wheat1 OnTriggerEnter CuttingWheel", "wait 0.02"));
	}

	[Fact]
	public void HarvestedFieldShowsTheMissionAndPauses()
	{
		Assert.Contains("text=100", Show("PercentText", "load 2", "wait 0.02", "send Slider value 2", "send Field StarCutting", "send Wheat1 OnTriggerEnter CuttingWheel", "send Wheat2 OnTriggerEnter CuttingWheel", "send Wheat3 OnTriggerEnter CuttingWheel", "wait 0.02"));
		Assert.StartsWith("Destination: active", Show("Destination"));
		Assert.StartsWith("Arrow: active", Show("Arrow"));
		Assert.Contains("[Show, True]", Show("MissionText", "wait 3.1"));
		var paused = Show("Player");
		Assert.Equal(paused, Show("Player", "wait 1"));
		Assert.Contains("[Show, False]", Show("MissionText", "send Field Timing"));
		Assert.StartsWith("ArrowZaeem: active", Show("ArrowZaeem"));
		Assert.NotEqual(paused, Show("Player", "wait 1"));
	}

	[Fact]
	public void HeldUnloadButtonDropsGrainAndClearsTheLevel()
	{
		// Clones carry Instantiate's (Clone) suffix; Program caches a clone once found, so after
		// the drop is destroyed it reads gone, not unknown.
		Harvest("send Field BoolTrue", "wait 0.5");
		Assert.Contains("played=[Neighing, Grain] isPlaying=True", Show("Player"));
		Assert.Contains("position (10.00, 3.00, 10.00)", Show("WheatDrop(Clone)"));
		Assert.Contains("text=84", Show("PercentText"));
		Assert.StartsWith("WheatDrop(Clone): gone", Show("WheatDrop(Clone)", "send Field BoolFalse", "wait 0.02"));
		Assert.Contains("isPlaying=False", Show("Player"));
		Assert.Contains("text=84", Show("PercentText", "wait 5"));
		Assert.Contains("position (10.00, 0.00, 10.00) rotation (0.00, 0.00, 0.00) scale (1.02, 1.02, 1.02)", Show("WheatStone(Clone)", "send Field BoolTrue", "wait 7"));
		Assert.Contains("text=0", Show("PercentText", "wait 14"));
		Assert.StartsWith("LevelClearPanel: active", Show("LevelClearPanel", "wait 3.1"));
	}

	[Fact]
	public void UnloadPileComesOnlyAfterFiveSecondsHeld()
	{
		// Two holds of 4.9 seconds with a release between make no pile, while 5.1 seconds in one
		// hold does: the hold time starts over on release.
		Harvest("send Field BoolTrue", "wait 4.9", "send Field BoolFalse", "wait 1");
		Assert.StartsWith("unknown object", Show("WheatStone(Clone)", "send Field BoolTrue", "wait 4.9"));
		Assert.StartsWith("WheatStone(Clone): active", Show("WheatStone(Clone)", "wait 0.2"));
	}

	[Fact]
	public void ParkingSwitchesFromTruckToCart()
	{
		// One OnTriggerStay with Player's collider as argument; the switch lands between 3 and 3.3
		// seconds after it.
		Assert.StartsWith("Truck: active", Show("Truck", "load 2", "wait 0.02", "send ParkingZone OnTriggerStay Player", "wait 3"));
		Assert.StartsWith("Truck: inactive", Show("Truck", "wait 0.3"));
		Assert.StartsWith("Cart: active", Show("Cart"));
		Assert.StartsWith("CartCamera: active", Show("CartCamera"));
		Assert.StartsWith("TruckCamera: inactive", Show("TruckCamera"));
		Assert.Contains("alpha=1 interactable=True blocksRaycasts=True", Show("CartControls"));
		Assert.Contains("alpha=0 interactable=False blocksRaycasts=False", Show("TruckControls"));
		Assert.Contains("currentCamera=CartCamera currentControls=CartControls", Show("GameManager"));
		Assert.StartsWith("Sacks: inactive", Show("Sacks"));
		Assert.StartsWith("LevelClearCondition: active", Show("LevelClearCondition"));
		Assert.StartsWith("ParkingZone: gone", Show("ParkingZone"));
	}

	[Fact]
	public void LeavingTheParkingZoneStartsTheFillAgain()
	{
		Assert.Contains("fillAmount=0", Show("ParkingFill", "load 2", "wait 0.02", "send ParkingZone OnTriggerStay Player", "wait 2", "send ParkingZone OnTriggerExit Player", "wait 0.02"));
		Assert.StartsWith("Truck: active", Show("Truck", "send ParkingZone OnTriggerStay Player", "wait 2"));
	}

	[Fact]
	public void FarmerWalksBackAndForthAndFallsWhenHit()
	{
		// The farmer starts at z 20 and stands at FarmerPoint1, z 26, by 2.5 seconds; yaw 90 faces
		// +x toward FarmerPoint2 and -90 faces back.
		var waiting = Show("Farmer", "load 2", "wait 2.5");
		Assert.Contains("position (0.00, 0.00, 26.00)", waiting);
		Assert.Contains("[Walk, False]", waiting);
		var walking = Show("Farmer", "wait 6.5");
		Assert.Contains("[Walk, True]", walking);
		Assert.Contains("90.00", walking);
		Assert.Contains("position (6.00, 0.00, 26.00)", Show("Farmer", "wait 12"));
		var back = Show("Farmer", "wait 2");
		Assert.Contains("-90.00", back);
		Assert.Contains("[Walk, True]", back);
		// place keeps the part of the line before the rotation, " active position (x, y, z)", so
		// the ragdoll clone must be active where the farmer was.
		var place = back.Split(" rotation")[0].Replace("Farmer:", "");
		Assert.StartsWith("Farmer: gone", Show("Farmer", "send Farmer OnCollisionEnter Player", "wait 0.02"));
		Assert.Contains(place, Show("Ragdoll(Clone)"));
	}

	[Fact]
	public void HarvesterDrivesItsRouteRoundAndLeaves()
	{
		// From (-20, 0, 0) the harvester covers 2 units in the first second toward HarvesterPoint1
		// at z 4, passes z 11 by 6.5 seconds and is destroyed by 9.5.
		Assert.Contains("position (-20.00, 0.00, 2.00)", Show("Harvester", "load 2", "wait 1"));
		Assert.Contains("position (-20.00, 0.00, 11.", Show("Harvester", "wait 5.5"));
		Assert.StartsWith("Harvester: gone", Show("Harvester", "wait 3"));
	}

	[Fact]
	public void MenuPanelTakesClicksOnlyWhileOpen()
	{
		Assert.Contains("interactable=False blocksRaycasts=False", Show("MenuPanel", "load 2", "wait 0.02"));
		// The word true becomes a bool and reaches the Menu script, the object's only
		// MonoBehaviour, as its isOpen method or setter.
		Assert.Contains("interactable=True blocksRaycasts=True", Show("MenuPanel", "send MenuPanel isOpen true", "wait 0.02"));
		Assert.Contains("interactable=False blocksRaycasts=False", Show("MenuPanel", "send MenuPanel isOpen false", "wait 0.02"));
	}
}
