/*
 * Drives each scene through Example.Build and Example.Step and checks the scripts' fields,
 * positions and printed lines. Every step shares Host's static lists, the gravity statics and
 * Console.Out, so the assembly attribute turns off parallel runs. Each test builds its own scene
 * first, yet the gravity values carry over from earlier tests.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs each job through the example's scenes and commands, as the program joins the scripts.
/// </summary>
public class JobTests {
	/// Runs the commands on the scene's object; returns what they printed.
	static string Run (GameObject main, params string[] commands) {
		// Swaps Console.Out for a buffer and restores it in finally even when a step throws, so
		// later output still reaches the console.
		var output = new StringWriter();
		var console = Console.Out;
		Console.SetOut(output);
		try {
			foreach (var command in commands)
				Example.Step(main, command);
		}
		finally {
			Console.SetOut(console);
		}
		return output.ToString();
	}

	[Fact]
	public void RunnerStartsOnATapAndFlipsGravityOnLaterOnes () {
		var player = Example.Build("player");
		Run(player, "tap", "wait 0.1");
		Assert.True(player.GetComponent<PlayerLimits>().started);
		Assert.True(player.transform.position.x > 0);
		Run(player, "tap");
		Assert.Equal(30, Physics2D.gravity.y);
		// enter Ground runs no frame, and the touch's two frames then see the ground contact and
		// allow the flip back to -30.
		Run(player, "enter Ground", "touch");
		Assert.Equal(-30, Physics2D.gravity.y);
	}

	[Fact]
	public void RunnerLosesALifeOnBorderOrLeavingAndRespawns () {
		var player = Example.Build("player");
		var limits = player.GetComponent<PlayerLimits>();
		Run(player, "tap", "enter Border");
		Assert.Equal(2, limits.lifes);
		Assert.False(player.GetComponent<Collider2D>().enabled);
		// 2.1 s is 105 frames, enough for the respawn that the asserts below expect.
		Run(player, "wait 2.1");
		Assert.Equal(0, player.transform.position.x);
		Assert.True(player.GetComponent<Collider2D>().enabled);
		Assert.True(limits.playerSprite.enabled);
		Assert.Equal("Player", player.tag);
		// No ground here, so the respawned player falls out of range.
		Run(player, "wait 1");
		Assert.Equal(1, limits.lifes);
		// Expects a Hit message that no script handles, which GameObject.SendMessage prints as
		// this line.
		Assert.Contains("SendMessage Hit has no receiver!", Run(player, "enter Guard"));
	}

	[Fact]
	public void RunnerWinsWithFireworksSlidesOnAndJumpsOnceASecond () {
		var player = Example.Build("player");
		Run(player, "tap", "playerWin");
		// Instantiate names the copy "fireworks(Clone)", and Single also fails if there are two
		// copies.
		Assert.Same(player.transform, Host.objects.Single(o => o.name == "fireworks(Clone)").transform.parent);
		Run(player, "wait 1.1");
		var stop = player.transform.position.x;
		Assert.True(stop > 0.9f);
		Run(player, "wait 1");
		// Exact float equality: the second wait must not move the player at all.
		Assert.Equal(stop, player.transform.position.x);
		var output = Run(player, "Jump", "Jump");
		// Two Jumps sent back to back, with no frame between them, must print the trigger only
		// once.
		Assert.Single(output.Split('\n'), line => line == "player animator: Jump");
		Run(player, "wait 1.1");
		Assert.False(player.GetComponent<PlayerLimits>().jumping);
	}

	[Fact]
	public void RunnerRules () {
		// A second flip, by tap or touch, is refused until Ground is entered.
		var player = Example.Build("player");
		Run(player, "tap", "tap", "touch", "tap");
		Assert.Equal(30, Physics2D.gravity.y);
		// Hits repeated in one run count once.
		Run(player, "enter Border", "enter Border", "wait 0.9");
		Assert.Equal(2, player.GetComponent<PlayerLimits>().lifes);
		// The hit at one life is final.
		player = Example.Build("player");
		// set lifes 1 writes the public field through reflection before play starts.
		Run(player, "set lifes 1", "tap", "enter Border", "wait 2.5");
		Assert.Equal(1, player.GetComponent<PlayerLimits>().lifes);
		Assert.Equal("Untagged", player.tag);
	}

	[Fact]
	public void RoadStepsEachCarThroughItsLanes () {
		var road = Example.Build("road");
		var output = Run(road, "Car1_MoveCounter", "Car1_MoveCounter2");
		Assert.Contains("car1 animator: Right", output);
		Assert.Contains("car2 animator: Right", output);
		Assert.Contains("sound skid", output);
		Run(road, "wait 1.2");
		// 60 frames move car1 from -2.8 by 1.12 and car2 from 0.58 by 1.05.
		Assert.Equal(-1.68f, road.GetComponent<road>().car1.transform.position.x);
		Assert.Equal(1.63f, road.GetComponent<road>().car2.transform.position.x);
	}

	[Fact]
	public void RoadLanesAreSetAndTheRoadStops () {
		var road = Example.Build("road");
		var script = road.GetComponent<road>();
		Run(road, "lane_3", "lane_6", "wait 3");
		Assert.Equal(-0.55f, script.car1.transform.position.x);
		Assert.Equal(2.78f, script.car2.transform.position.x);
		Run(road, "lane_1", "lane_4", "wait 3");
		// Back at the start positions that Build gave the cars.
		Assert.Equal(-2.8f, script.car1.transform.position.x);
		Assert.Equal(0.58f, script.car2.transform.position.x);
		// The cooldown flags are set true first so that cooledDown and cooledDown2 can be seen to
		// clear them.
		Run(road, "killRoad", "set cooldownBool true", "set cooldownBool2 true", "cooledDown", "cooledDown2");
		Assert.False(script.roadAnim.enabled);
		Assert.False(script.cooldownBool || script.cooldownBool2);
	}

	[Fact]
	public void RoadRules () {
		// lane_2 and lane_5 move to the middle only from 0 or 2.
		var road = Example.Build("road");
		var script = road.GetComponent<road>();
		Run(road, "lane_2", "lane_5", "lane_2", "lane_5");
		Assert.Equal(1, script.directionCounter);
		Assert.Equal(1, script.directionCounter2);
		Run(road, "lane_3", "lane_6", "lane_2", "lane_5");
		Assert.Equal(3, script.directionCounter);
		Assert.Equal(3, script.directionCounter2);
		// A counter past 4 leaves the car where it is.
		road = Example.Build("road");
		script = road.GetComponent<road>();
		// After the first move settles, four more calls raise the counter to 5, and the last wait
		// shows the car still at -1.68.
		Run(road, "Car1_MoveCounter", "wait 1.2", "Car1_MoveCounter", "Car1_MoveCounter", "Car1_MoveCounter", "Car1_MoveCounter", "wait 1");
		Assert.Equal(5, script.directionCounter);
		Assert.Equal(-1.68f, script.car1.transform.position.x);
	}

	[Fact]
	public void EnemyPatrolsHorizontally () {
		var enemy = Example.Build("enemy");
		// At 0.25 a frame, four frames (0.08 s) reach maxAmount 1, and four more bring x back to
		// 0.
		Run(enemy, "set Horz true", "set maxAmount 1", "set step 0.25", "wait 0.08");
		Assert.Equal(1, enemy.transform.position.x);
		Run(enemy, "wait 0.08");
		Assert.Equal(0, enemy.transform.position.x);
	}

	[Fact]
	public void EnemyTurnsBackAtEachEnd () {
		var enemy = Example.Build("enemy");
		// Five frames go 0.25, 0.5, 0.75, 1, then back to 0.75; four more go 0.5, 0.25, 0, then
		// turn back to 0.25.
		Run(enemy, "set Vert true", "set maxAmount 1", "set step 0.25", "wait 0.1");
		Assert.Equal(0.75f, enemy.transform.position.y);
		Run(enemy, "wait 0.08");
		Assert.Equal(0.25f, enemy.transform.position.y);
	}

	[Fact]
	public void MoverMovesStopsAndMixesItsSpeed () {
		var mover = Example.Build("move");
		Run(mover, "set up true", "set right true", "wait 1");
		// Compared as strings, which round to two decimals, so float error from summing 50 frames
		// cannot fail the test.
		Assert.Equal(new Vector3(1, 1, 0).ToString(), mover.transform.position.ToString());
		Assert.Contains("ring animator: End", Run(mover, "stopper", "wait 1"));
		Assert.Equal(new Vector3(1, 1, 0).ToString(), mover.transform.position.ToString());
		Run(mover, "set speed 5", "speedMix");
		// speedMix replaces the speed of 5 with a value between 1 and 2.
		Assert.InRange(mover.GetComponent<simpleMove>().speed, 1, 2);
	}

	[Fact]
	public void StopperWithoutRingStopsEveryMover () {
		var mover = Example.Build("move");
		mover.GetComponent<simpleMove>().ring = null;
		// The second mover is set directly, because set only writes main's scripts; it gets Start
		// on the next frame.
		var other = new GameObject("other").AddComponent<simpleMove>();
		other.up = true;
		Run(mover, "wait 0.1", "stopper", "wait 1");
		// Five frames of upward movement before the stop, compared to three decimals.
		Assert.Equal(0.1f, other.transform.position.y, 3);
	}

	[Fact]
	public void StopItStopsEveryMover () {
		var mover = Example.Build("move");
		Run(mover, "set right true", "wait 0.1", "stpp", "wait 1");
		Assert.Equal(0.1f, mover.transform.position.x, 3);
	}

	[Fact]
	public void SpinnerTurnsTheOtherObject () {
		var spinner = Example.Build("spin");
		Run(spinner, "set right true", "wait 1");
		// One second turns the separate cube by 25 degrees about y and z, while the spinner itself
		// stays unturned.
		Assert.Equal("(0.00, 25.00, 25.00)", spinner.GetComponent<SpinObject>().gameobject.transform.rotation.eulerAngles.ToString());
		Assert.Equal("(0.00, 0.00, 0.00)", spinner.transform.rotation.eulerAngles.ToString());
	}

	[Fact]
	public void FloatSwitchesGravity () {
		var cube = Example.Build("float");
		Run(cube, "wait 0.02");
		// One frame is enough for the script to set Physics.gravity to -10.
		Assert.Equal(-10, Physics.gravity.y);
		Run(cube, "changeGrav", "wait 0.02");
		Assert.Equal(0.1f, Physics.gravity.y);
		Run(cube, "changeGrav", "wait 0.02");
		Assert.Equal(-10, Physics.gravity.y);
	}
}
