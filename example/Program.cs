/*
 * Runs the game's scripts from the command line. Build wires a fresh scene's objects and script
 * fields, then Main passes each later argument to Step. Step turns a command into frames, input, a
 * trigger, a field write or a message, and then prints every object. All of this goes through
 * Host's static lists and input flags, so Build must come before any Step.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Does the engine's host part: builds a scene's objects, then runs each command and prints the scene.
/// Usage: SCENE COMMAND... with SCENE one of player, road, enemy, spin, float, move.
/// </summary>
public static class Example {
	/// <summary>
	/// Seconds per simulated frame, so "wait 0.1" becomes 0.1 / 0.02 = 5 frames.
	/// </summary>
	const float frame = 0.02f;

	public static void Main (string[] args) {
		// args[0] names the scene, and each later argument is one whole command, so "wait 0.1"
		// must arrive as a single argument.
		var main = Build(args[0]);
		foreach (var command in args.Skip(1))
			Step(main, command);
	}

	/// Builds what the editor's scene would hold; returns the object that holds the scene's scripts.
	public static GameObject Build (string scene) {
		// Drops the previous scene's objects and pending Invokes, but the static gravity values
		// and Host.time keep what earlier scenes left.
		Host.Clear();
		switch (scene) {
		case "player":
			var player = new GameObject("player") { tag = "Player" };
			var limits = player.AddComponent<PlayerLimits>();
			player.AddComponent<Rigidbody2D>().isKinematic = true;
			player.AddComponent<Collider2D>();
			player.AddComponent<AudioSource>();
			limits.playerSprite = player.AddComponent<SpriteRenderer>();
			limits.anim = player.AddComponent<Animator>();
			limits.finishLine = new GameObject("finishLine");
			limits.smacks = new[] { new GameObject("smack1"), new GameObject("smack2") };
			limits.playerMort = new GameObject("playerMort");
			limits.fireworks = new GameObject("fireworks");
			return player;
		case "road":
			var road = new GameObject("road");
			var script = road.AddComponent<road>();
			script.roadAnim = road.AddComponent<Animator>();
			script.car1 = new GameObject("car1");
			// These start positions are where the tests expect lane_1 and lane_4 to bring the cars
			// back.
			script.car1.transform.position = new Vector3(-2.8f, 0, 0);
			script.anim1 = script.car1.AddComponent<Animator>();
			script.car2 = new GameObject("car2");
			script.car2.transform.position = new Vector3(0.58f, 0, 0);
			script.anim2 = script.car2.AddComponent<Animator>();
			script.skids = new[] { new AudioClip { name = "skid1" }, new AudioClip { name = "skid2" } };
			return road;
		case "enemy":
			var enemy = new GameObject("enemy");
			enemy.AddComponent<simpleEnemy>();
			return enemy;
		case "spin":
			var spinner = new GameObject("spinner");
			spinner.AddComponent<SpinObject>().gameobject = new GameObject("cube");
			return spinner;
		case "float":
			var cube = new GameObject("cube");
			cube.AddComponent<cubeFloat>();
			return cube;
		case "move":
			var mover = new GameObject("mover");
			mover.AddComponent<simpleMove>().ring = new GameObject("ring").AddComponent<Animator>();
			mover.AddComponent<stopIT>();
			return mover;
		}
		throw new ArgumentException("unknown scene " + scene);
	}

	/// Runs one command on the scene, then prints it.
	public static void Step (GameObject main, string command) {
		var words = command.Split(' ');
		switch (words[0]) {
		case "wait":
			// Round matters here: 0.1 / 0.02f is slightly over 5 in double, and without rounding
			// the loop would also run at 0.0000001, giving 6 frames.
			for (var i = Math.Round(double.Parse(words[1], CultureInfo.InvariantCulture) / frame); i > 0; i--)
				Host.Frame(frame);
			break;
		case "tap":
			// Host.Frame clears both flags after every frame, so the press is seen for one frame
			// and the release for the next.
			Host.mouseDown = true;
			Host.Frame(frame);
			Host.mouseUp = true;
			Host.Frame(frame);
			break;
		case "touch":
			Host.touches = new[] { new Touch { phase = TouchPhase.Began } };
			Host.Frame(frame);
			Host.touches = new[] { new Touch { phase = TouchPhase.Ended } };
			Host.Frame(frame);
			break;
		case "enter":
			// The new object is named and tagged after the word and stays in Host.objects, so it
			// is printed from now on; no frame runs.
			var other = new GameObject(words[1]) { tag = words[1] };
			// Calls the trigger handler directly, so main must carry PlayerLimits.
			main.GetComponent<PlayerLimits>().OnTriggerEnter2D(other.AddComponent<Collider2D>());
			break;
		case "set":
			foreach (var script in main.GetComponents<MonoBehaviour>()) {
				// Only public fields on main's own scripts are written; a script without the field
				// is skipped, and the text is converted to the field's type, as in "set step
				// 0.25".
				var field = script.GetType().GetField(words[1]);
				field?.SetValue(script, Convert.ChangeType(words[2], field.FieldType, CultureInfo.InvariantCulture));
			}
			break;
		default:
			// Any other command is a method name sent to main's scripts, such as "Jump" or
			// "lane_3".
			main.SendMessage(command);
			break;
		}
		Print(command);
	}

	static void Print (string command) {
		Console.WriteLine("> " + command);
		Console.WriteLine("gravity " + Physics2D.gravity + " 3D " + Physics.gravity);
		foreach (var o in Host.objects) {
			Console.WriteLine(o.name + " at " + o.transform.position + " turned " + o.transform.rotation.eulerAngles);
			foreach (var c in o.GetComponents<Component>().Where(c => !(c is Transform))) {
				var flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;
				// Lists only public primitive fields and properties, instance or static, so bools,
				// ints and floats print while vectors, strings and references do not.
				var values = c.GetType().GetFields(flags).Where(f => f.FieldType.IsPrimitive).Select(f => f.Name + "=" + Convert.ToString(f.GetValue(c), CultureInfo.InvariantCulture))
					.Concat(c.GetType().GetProperties(flags).Where(p => p.PropertyType.IsPrimitive).Select(p => p.Name + "=" + Convert.ToString(p.GetValue(c), CultureInfo.InvariantCulture)));
				Console.WriteLine("  " + c.GetType().Name + ": " + string.Join(", ", values));
			}
		}
	}
}
