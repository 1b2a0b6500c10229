/*
 * Assembles the playable level from plain objects, all placed along one z axis. Small helpers make
 * a named object at a local offset, a tagged box collider, a component on its own child object, or
 * a panel with a given activity. Build calls them in an order the scripts depend on: first the
 * player, its camera rig and the two guide runners, then the obstacles between z 200 and the goal
 * at 1950, then the sound object and the UI panels whose fields Uimanager and Soundmanager read.
 * The player starts at z -37, the guides 10 units ahead of it, and a win ends at z 1955. Each
 * guide gets twenty iTweenPath legs, and each leg's pathName is its object's name, so that
 * iTweenPath.GetPath can find it by that name.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Builds the level "Main" as its scene would: the objects the scripts use, with the fields they
/// read. The host registers Build under "Main", so Application.LoadLevel builds it again.
/// </summary>
public static class Main {
	/// <summary>
	/// The parent is set with worldPositionStays false before the position is written, so x, y and
	/// z are offsets from the parent.
	/// </summary>
	static GameObject Make (string name, Transform parent, float x, float y, float z) {
		GameObject go = new GameObject (name);
		if (parent != null) {
			go.transform.SetParent (parent, false);
		}
		go.transform.localPosition = new Vector3 (x, y, z);
		return go;
	}
	/// <summary>
	/// Boxes sit at y 0 and are 2 high. Against the player's default 1-unit box they touch once the
	/// centres are closer than (2 + 1) / 2 = 1.5 on z, for example at z 198.5 for the rock at 200.
	/// </summary>
	static GameObject Box (string name, string tag, float x, float z, float sx, float sz, bool trigger) {
		GameObject go = Make (name, null, x, 0, z);
		go.tag = tag;
		BoxCollider box = go.AddComponent<BoxCollider> ();
		box.size = new Vector3 (sx, 2, sz);
		box.isTrigger = trigger;
		return go;
	}
	/// <summary>
	/// The component goes on a new child object at the parent's origin, named as given.
	/// </summary>
	static T Part<T> (string name, Transform parent) where T : Component, new() {
		return Make (name, parent, 0, 0, 0).AddComponent<T> ();
	}
	static GameObject Panel (string name, bool active) {
		GameObject go = Make (name, null, 0, 0, 0);
		go.SetActive (active);
		return go;
	}

	public static void Build () {
		// The player comes first, so that on a first launch its CreateData writes the defaults
		// before Uimanager.Start reads them.
		GameObject go = Make ("Player", null, 0, 0, -37);
		go.AddComponent<Rigidbody> ();
		go.AddComponent<BoxCollider> ();
		Player player = go.AddComponent<Player> ();
		player.speed = 20;
		player.speedmotowin = 10;
		player.Amin = go.AddComponent<Animator> ();
		Transform model = Make ("model", go.transform, 0.07999992f, -0.5680001f, 0.009f).transform;
		player.mestplayer = Part<SkinnedMeshRenderer> ("body", model).gameObject;
		player.mestplayerquan = Part<SkinnedMeshRenderer> ("trousers", model).gameObject;
		// The showOB trigger runs ahead of the player, from 1 to 21 units in front.
		GameObject ahead = Make ("ahead", go.transform, 0, 0, 11);
		BoxCollider aheadbox = ahead.AddComponent<BoxCollider> ();
		aheadbox.size = new Vector3 (6, 2, 20);
		aheadbox.isTrigger = true;
		ahead.AddComponent<showOB> ();
		player.Guid = Panel ("Guide", false);
		player.Guid.AddComponent<Text> ();
		player.win = Panel ("Win panel", false);
		// Both effects wait, hidden, at z 1955, the same spot as Planewin and the goal's point,
		// where the player stops after a win.
		player.effctphauhoa = Make ("fireworks", null, 0, 0, 1955);
		player.effctphauhoa.SetActive (false);
		player.effctcaythong = Make ("tree lights", null, 0, 0, 1955);
		player.effctcaythong.SetActive (false);
		player.mainmap = Make ("map", null, 0, 0, 0);

		// The rig starts 10 units behind and 5 above the player, turned to yaw 180; the 10-unit
		// gap equals zdistin.
		GameObject rig = Make ("Camera", null, 0, 5, -47);
		rig.transform.eulerAngles = new Vector3 (0, 180, 0);
		Camera camera = rig.AddComponent<Camera> ();
		camera.taget = go.transform;
		camera.zdistin = 10;
		rig.AddComponent<Animator> ();
		Make ("Main Camera", rig.transform, 0, 2, 0);
		Make ("point", Make ("Planewin", null, 0, 0, 1955).transform, 0, 0, 0);

		// The guides run 10 units ahead of the player at its speed, on either side of the middle
		// lane: the first leg over delay seconds, the others over 5 s, 100 units each.
		HD hd = Guide ("path", -3).AddComponent<HD> ();
		hd.delay = 5;
		hd.taget = go.transform;
		Legs ("pv", -3, hd.listiween1);
		player.path = hd.gameObject;
		HD1 hd1 = Guide ("path1", 3).AddComponent<HD1> ();
		hd1.delay = 5;
		hd1.taget = go.transform;
		Legs ("pvl", 3, hd1.listiween1);
		player.path1 = hd1.gameObject;

		// The rocks sit in the middle lane at z 200, 700 and 1300 and are solid, so hitting one is
		// a collision, not a trigger.
		Box ("rock", "die", 0, 200, 2, 2, false);
		Box ("rock", "die", 0, 700, 2, 2, false);
		Box ("rock", "die", 0, 1300, 2, 2, false);
		// A trigger tagged die2 at z 1000; its spikes child is handed to ShowOblect as point, and
		// the box itself as taget.
		GameObject riser = Box ("riser", "die2", 0, 1000, 2, 2, true);
		ShowOblect show = riser.AddComponent<ShowOblect> ();
		show.point = Make ("spikes", riser.transform, 0, 0, 0);
		show.taget = riser.transform;
		// A trigger heap in the left lane at z 400; three blocks at local x -1, 0 and 1 fill its
		// list.
		Tuyettan heap = Box ("snow heap", "no", -3, 400, 2, 2, true).AddComponent<Tuyettan> ();
		for (int i = 0; i < 3; i++) {
			heap.no.Add (Make ("block", heap.transform, i - 1, 0, 0));
		}
		// A solid snowman in the right lane at z 500, 1 unit wide.
		Box ("snowman", "nguoituyet", 3, 500, 1, 1, false);
		// The goal is a trigger 20 wide, so it spans every lane, and its point child lies 5 beyond
		// it, at z 1955.
		Make ("point", Box ("goal", "win", 0, 1950, 20, 2, true).transform, 0, 0, 5);

		GameObject sound = Make ("Sound", null, 0, 0, 0);
		Soundmanager soundmanager = sound.AddComponent<Soundmanager> ();
		soundmanager.uiclic = sound.AddComponent<AudioSource> ();
		soundmanager.die = sound.AddComponent<AudioSource> ();
		soundmanager.nen = sound.AddComponent<AudioSource> ();
		soundmanager.cam = sound.AddComponent<AudioSource> ();

		Uimanager ui = Make ("UI", null, 0, 0, 0).AddComponent<Uimanager> ();
		ui.gameObject.AddComponent<Animator> ();
		ui.panelmain = Panel ("Main panel", true);
		ui.showvalueonmain = Part<Text> ("best on main", ui.panelmain.transform);
		ui.slidershowvalueonmain = Part<Slider> ("best slider", ui.panelmain.transform);
		ui.panelplaying = Panel ("Playing panel", false);
		ui.now = Part<Text> ("percent", ui.panelplaying.transform);
		ui.best = Part<Text> ("best", ui.panelplaying.transform);
		ui.distinct = Part<Slider> ("progress", ui.panelplaying.transform);
		ui.btnleft = Make ("Button left", ui.panelplaying.transform, 0, 0, 0);
		ui.btnright = Make ("Button right", ui.panelplaying.transform, 0, 0, 0);
		ui.showbtnagain = Panel ("Retry panel", false);
		ui.shownowlost = Part<Text> ("percent lost", ui.showbtnagain.transform);
		ui.showmaxlost = Part<Text> ("best lost", ui.showbtnagain.transform);
		ui.newbesst = Make ("New best", ui.showbtnagain.transform, 0, 0, 0);
		ui.panelpause = Panel ("Pause panel", false);
		Make ("Buttonreplay", ui.panelpause.transform, 0, 0, 0);
		ui.panelsetting = Panel ("Setting panel", false);
		// The sound toggle is a single object, shared by Soundmanager.setsound and
		// Uimanager.togeron.
		soundmanager.setsound = Part<Toggle> ("Sound toggle", ui.panelsetting.transform);
		ui.togeron = soundmanager.setsound.gameObject;
		ui.togerbtn = Part<Toggle> ("Buttons toggle", ui.panelsetting.transform).gameObject;
		ui.sliderbtn = Part<Slider> ("Buttons force", ui.panelsetting.transform).gameObject;
		ui.texbtn = Part<Text> ("Buttons force text", ui.panelsetting.transform).gameObject;
		ui.togeraceep = Part<Toggle> ("Tilt toggle", ui.panelsetting.transform).gameObject;
		ui.slideraceep = Part<Slider> ("Tilt factor", ui.panelsetting.transform).gameObject;
		ui.texaceep = Part<Text> ("Tilt factor text", ui.panelsetting.transform).gameObject;
	}

	/// <summary>
	/// Guides start at z -27, 10 ahead of the player, with their trail off; the runner is the first
	/// child.
	/// </summary>
	static GameObject Guide (string name, float x) {
		GameObject go = Make (name, null, x, 0, -27);
		go.AddComponent<TrailRenderer> ().enabled = false;
		Make ("runner", go.transform, 0, 0, 0);
		return go;
	}
	/// <summary>
	/// Makes twenty legs named name+1 to name+20. Leg n runs from z 100n - 127 to 100n - 27, so leg
	/// 1 covers -27 to 73 and leg 2 starts at 73. The nodes begin one step past from: leg 1 gets
	/// -22, -17 and so on up to 73 in steps of 5, and every later leg gets its midpoint and its
	/// end, for example 123 and 173.
	/// </summary>
	static void Legs (string name, float x, List<GameObject> list) {
		for (int leg = 1; leg <= 20; leg++) {
			iTweenPath path = Make (name + leg, null, x, 0, 0).AddComponent<iTweenPath> ();
			path.pathName = path.name;
			float from = leg == 1 ? -27 : 100 * leg - 127;
			// The first leg has 20 nodes, as HD logs its node 19; the others are straight.
			int count = leg == 1 ? 20 : 2;
			for (int i = 1; i <= count; i++) {
				path.nodes.Add (new Vector3 (x, 0, from + 100f * i / count));
			}
			list.Add (path.gameObject);
		}
	}
}
