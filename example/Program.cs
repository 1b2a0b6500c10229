// The host: what the engine's player does around the level. It keeps the saved settings in
// prefs.txt in the working folder, builds "Main", and reads one command a line, each standing for
// a touch, a key or a click; after each it prints what the screen shows.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

static class Program {
	static void Main (string[] args) {
		// The platform is set before any frame runs, so the scripts' Awake and Start already see
		// it.
		Application.platform = args.Contains ("--android") ? RuntimePlatform.Android : RuntimePlatform.LinuxPlayer;
		// Setting the path loads the file at once, so the level built next reads the last
		// session's settings; a missing file leaves them empty, as on a first launch.
		PlayerPrefs.path = "prefs.txt";
		// Registered so that any later LoadLevel("Main") rebuilds the level the same way.
		Application.levels["Main"] = global::Main.Build;
		Application.LoadLevel ("Main");
		// One frame runs the new scripts' Awake and Start before the first screen line is printed.
		Host.Frame ();
		Show ();
		string line;
		while ((line = Console.ReadLine ()) != null) {
			string[] w = line.Trim ().Split (' ', StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) {
				continue;
			}
			if (w[0] == "quit") {
				return;
			}
			bool done;
			try {
				done = Do (w, Uimanager.instance);
			} catch (FormatException) {
				done = false;
			}
			if (!done) {
				Console.WriteLine ("unknown command: " + line.Trim ());
				continue;
			}
			Show ();
		}
	}

	static float Number (string[] w, int i) {
		return float.Parse (w[i], CultureInfo.InvariantCulture);
	}

	static bool Do (string[] w, Uimanager ui) {
		string arg = w.Length > 1 ? w[1] : "";
		// The key is the verb plus " _" for each argument, so the argument count must match too.
		// "wait 2" gives "wait _", while "wait" or "wait 2 3" fall to the default.
		switch (w[0] + string.Concat (Enumerable.Repeat (" _", w.Length - 1))) {
		case "play": ui.Play (); break;
		case "wait _": Host.Run (Number (w, 1)); break;
		case "key _":
			// Keys are cleared first, so at most one arrow is held at a time, and "key none"
			// releases it.
			Input.keys.Clear ();
			if (arg == "left" || arg == "right") {
				Input.keys.Add (arg == "left" ? KeyCode.LeftArrow : KeyCode.RightArrow);
			} else if (arg != "none") {
				return false;
			}
			break;
		case "touch _":
			// The index (0 for none, 1 for left, 2 for right) is the touch style passed on; any
			// other word gives -1 and is rejected.
			int touch = Array.IndexOf (new[] { "none", "left", "right" }, arg);
			if (touch < 0) {
				return false;
			}
			Player.instance.GetTouchStyle (touch);
			break;
		case "tilt _": Input.acceleration = new Vector3 (Number (w, 1), 0, 0); break;
		case "pause": ui.Pause (true); break;
		case "resume": ui.RePlay (); break;
		// Going to the menu brings a new Player, as the tests check, and its Awake and Start wait
		// for a frame, so one frame runs before printing.
		case "menu": ui.Mainmenu (); Host.Frame (); break;
		case "retry": Player.instance.RePlay (); ui.ShowBtnAgain (false); break;
		case "again": Player.instance.Replay (); Host.Frame (); break;
		case "settings _":
			if (arg != "open" && arg != "close") {
				return false;
			}
			ui.OpenSetting (arg == "open");
			break;
		case "style _":
			if (arg != "btn" && arg != "aceep") {
				return false;
			}
			// The toggle is flipped before the handler is called, as a click changes it before its
			// callback runs.
			Toggle toggle = (arg == "btn" ? ui.togerbtn : ui.togeraceep).GetComponent<Toggle> ();
			toggle.isOn = !toggle.isOn;
			ui.OnselectStyle (arg);
			break;
		case "slider _ _":
			if (arg != "btn" && arg != "aceep") {
				return false;
			}
			(arg == "btn" ? ui.sliderbtn : ui.slideraceep).GetComponent<Slider> ().value = Number (w, 2);
			ui.OnchangeSlider ();
			break;
		case "sound _":
			if (arg != "on" && arg != "off") {
				return false;
			}
			Soundmanager.instance.setsound.isOn = arg == "on";
			Soundmanager.instance.Set ();
			break;
		default: return false;
		}
		return true;
	}

	static void Show () {
		Uimanager ui = Uimanager.instance;
		Player p = Player.instance;
		// Two decimals and the invariant culture, for example "x 0.00 z -37.00 | " followed by the
		// percent text, with "." whatever the system culture.
		string screen = string.Format (CultureInfo.InvariantCulture, "x {0:F2} z {1:F2} | {2}", p.transform.position.x, p.transform.position.z, ui.now.text);
		foreach (GameObject panel in new[] { ui.panelmain, ui.panelplaying, ui.panelpause, ui.panelsetting, ui.showbtnagain, p.win }) {
			if (panel.activeSelf) {
				screen += " | " + panel.name;
			}
		}
		if (p.Guid.activeSelf) {
			screen += " | guide: " + p.Guid.GetComponent<Text> ().text;
		}
		if (ui.showbtnagain.activeSelf) {
			screen += " | " + ui.shownowlost.text + ", " + ui.showmaxlost.text + (ui.newbesst.activeSelf ? ", NEW BEST" : "");
		}
		// activeInHierarchy, so the arrow buttons are listed only while the playing panel that
		// holds them is also active.
		if (ui.btnleft.activeInHierarchy) {
			screen += " | [<] [>]";
		}
		Console.WriteLine (screen);
	}
}
