/*
 * Runs one command line of a player's session: frames, taps, the back key, button presses, typing,
 * the phone's alerts and apps, the connection, and looks at the screen.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives a running game for one command at a time. The constructor must run before Start, because
/// Scenes.Register fills Engine.Scenes with the "MenuScene" entry that Start loads.
/// </summary>
public class Host
{
	public Host(string server, int? seed, string dataFolder)
	{
		Engine.Reset();
		Application.persistentDataPath = dataFolder;
		// With a seed, UnityEngine.Random gives the same sequence on every run. Without one, it is
		// left as it is.
		if (seed.HasValue) UnityEngine.Random.InitState(seed.Value);
		Scenes.Register(server);
	}

	public void Start() => Engine.LoadScene("MenuScene");

	/// <summary>
	/// Run checks this after every command, so a quit that a command itself causes ends the
	/// session.
	/// </summary>
	public bool Quit => Application.quitRequested;

	static void Frames(int count) { for (int n = 0; n < count; n++) Engine.Frame(); }

	static GameObject Active(string name) => GameObject.Find(name);

	/// <summary>Runs one command line; false once the game has quit or the player asked to stop.</summary>
	public bool Run(string line)
	{
		// Splits into at most two parts, so text keeps its inner spaces. "type  Bob " gives
		// command "type", text " Bob " and rest "Bob".
		var words = line.TrimStart().Split(' ', 2);
		string command = words[0].TrimEnd(), text = words.Length > 1 ? words[1] : "", rest = text.Trim();
		switch (command)
		{
			case "": break;
			// Seconds become frames at 60 per second, so "wait 0.5" runs 30 frames. The invariant
			// culture makes "." the decimal mark on any locale, and a non-number throws out of
			// Run.
			case "wait": Frames((int)Math.Round(double.Parse(rest, System.Globalization.CultureInfo.InvariantCulture) * 60)); break;
			case "frames": Frames(int.Parse(rest)); break;
			// The key is pressed before the frame runs, so scripts that read input during that
			// frame see the tap.
			case "tap": Engine.Press(KeyCode.Mouse0); Frames(1); break;
			case "back": Engine.Press(KeyCode.Escape); Frames(1); break;
			case "call": Call(rest); break;
			case "click":
				// If there is no such object or it has no Button, the command prints a message and
				// no frame runs.
				var button = Active(rest)?.GetComponent<Button>();
				if (button == null) { Console.WriteLine("no button " + rest); break; }
				Engine.Press(KeyCode.Mouse0);
				button.onClick.Invoke();
				Frames(1);
				break;
			case "type":
				// Takes the first active object in Engine.objects order that has an InputBox. The
				// full text, spaces included, goes into its NameField before onClickedInputBox
				// runs, as if the player had submitted it.
				var box = Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<InputBox>()).FirstOrDefault(b => b != null);
				if (box == null) { Console.WriteLine("no name box"); break; }
				var field = box.ipText.GetComponent<InputField>();
				field.text = text;
				box.onClickedInputBox(field);
				Frames(1);
				break;
			case "alert":
				// A frame passes even when no alert offers that button.
				if (!EtceteraAndroid.chooseAlertButton(rest)) Console.WriteLine("no alert with " + rest);
				Frames(1);
				break;
			// No frame runs here, and likewise for offline and online. The change takes effect on
			// the next frame-running command.
			case "install": EtceteraAndroid.installApp(rest); break;
			case "offline": Application.offline = true; break;
			case "online": Application.offline = false; break;
			case "background": Engine.ApplicationPause(true); Frames(1); break;
			case "show": if (rest == "") ShowScene(); else Show(rest); break;
			case "quit": return false;
			default: Console.WriteLine("unknown command " + command); break;
		}
		return !Quit;
	}

	/// <summary>What a button's OnClick does: a public method of the first active component of that type, then a frame.</summary>
	static void Call(string text)
	{
		// Splits into at most three words: component type name, method name, and one optional
		// argument.
		var words = text.Split(' ', 3);
		// Matches on the short type name only. The first active object in Engine.objects order
		// that carries such a component wins.
		var component = Engine.objects.Where(o => o.activeInHierarchy)
			.SelectMany(o => o.comps).FirstOrDefault(c => c.GetType().Name == words[0]);
		// Only public instance methods are found. A missing method word looks up "", which matches
		// nothing and prints "nothing to call".
		var method = component?.GetType().GetMethod(words.Length > 1 ? words[1] : "", BindingFlags.Public | BindingFlags.Instance);
		if (method == null) { Console.WriteLine("nothing to call: " + text); return; }
		object[] args = new object[0];
		if (words.Length > 2)
		{
			// "7" is passed as the int 7; a name GameObject.Find resolves is passed as that
			// GameObject; any other word is passed as the string itself.
			object arg = int.TryParse(words[2], out var n) ? n : (object)Active(words[2]) ?? words[2];
			args = new[] { arg };
		}
		Engine.Press(KeyCode.Mouse0);
		try { method.Invoke(component, args); }
		catch (TargetInvocationException e) { Console.WriteLine("[exception] " + e.InnerException); }
		Frames(1);
	}

	static void ShowScene()
	{
		Console.WriteLine("scene " + Application.loadedLevelName);
		foreach (var go in Engine.objects.Where(o => o.activeInHierarchy))
		{
			var text = go.GetComponent<Text>();
			if (text != null) Console.WriteLine("  " + go.name + ": " + text.text);
		}
	}

	static void Show(string name)
	{
		// Searches every object, inactive ones too, unlike click and call, which see only active
		// objects.
		var go = Engine.objects.FirstOrDefault(o => o.name == name);
		if (go == null) { Console.WriteLine("no object " + name); return; }
		var t = go.transform;
		string line = go.name + " active=" + go.activeInHierarchy + " position=" + t.position + " scale=" + t.localScale;
		if (t is RectTransform r) line += " anchored=" + r.anchoredPosition;
		var sprite = go.GetComponent<SpriteRenderer>()?.sprite ?? go.GetComponent<Image>()?.sprite;
		if (sprite != null) line += " sprite=" + sprite.name;
		var animator = go.GetComponent<Animator>();
		// Lists only the animator's bool parameters that are currently true.
		if (animator != null) line += " animator=" + string.Join(",", animator.bools.Where(b => b.Value).Select(b => b.Key));
		Console.WriteLine(line);
		foreach (var child in t.children) Console.WriteLine("  " + child.name + " active=" + child.gameObject.activeSelf);
	}
}
