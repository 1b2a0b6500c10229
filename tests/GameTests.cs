using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in's state is static: one test at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class GameTests {
	/// <summary>
	/// Read anew on each use, because every level load builds new objects.
	/// </summary>
	static Player P { get { return Player.instance; } }
	static Uimanager Ui { get { return Uimanager.instance; } }

	// A launch as the start does it: the saved settings from the given file (a fresh one by
	// default), the level that Main builds, and its first frame.
	static string Launch (bool android = false, bool guideSeen = true, float best = -1, string prefs = null) {
		Time.timeScale = 1;
		Input.keys.Clear ();
		Input.acceleration = Vector3.zero;
		Application.platform = android ? RuntimePlatform.Android : RuntimePlatform.LinuxPlayer;
		// A fresh temp file exists but is empty, so no setting is loaded, as on a first launch.
		PlayerPrefs.path = prefs ?? Path.GetTempFileName ();
		// Preset before the level is built, so the scripts' Start already reads them.
		if (guideSeen) {
			PlayerPrefs.SetInt ("guide", 1);
		}
		if (best >= 0) {
			PlayerPrefs.SetFloat ("max", best);
		}
		Application.levels["Main"] = Main.Build;
		Application.LoadLevel ("Main");
		Host.Frame ();
		// Returned so that a later Launch can pass it back and relaunch with what was saved.
		return PlayerPrefs.path;
	}

	// Play pressed and the camera's spin done.
	static void Play () {
		Ui.Play ();
		// Two seconds are 100 frames of 0.02 s.
		Host.Run (2);
	}

	static void At (float x, float z) {
		P.transform.position = new Vector3 (x, 0, z);
	}

	static float X { get { return P.transform.position.x; } }
	static float Z { get { return P.transform.position.z; } }

	[Fact]
	public void PlayHidesTheMenuAndStartsAfterTheCameraSpin () {
		Launch ();
		Ui.Play ();
		Assert.False (Ui.panelmain.activeSelf);
		Assert.True (Ui.panelplaying.activeSelf);
		Assert.False (AndroidAdMobBanner.instance.shown);
		Host.Run (0.5f);
		Assert.False (P.isplay);
		Host.Run (1.5f);
		Assert.True (P.isplay);
		Assert.Equal (0, Camera.cm.transform.eulerAngles.y);
		Assert.True (P.path.GetComponent<TrailRenderer> ().enabled);
		Assert.True (P.path1.GetComponent<TrailRenderer> ().enabled);
		Assert.True (P.path.GetComponent<iTween> ());
		Assert.True (Soundmanager.instance.nen.isPlaying);
	}

	[Fact]
	public void ArrowKeysButtonsAndTiltSteer () {
		Launch ();
		Play ();
		float z = Z;
		Input.keys.Add (KeyCode.LeftArrow);
		Host.Run (0.5f);
		// About 10 units of forward travel are expected in half a second, hence more than 9.
		Assert.True (Z > z + 9);
		Assert.True (X < 0);
		Assert.Equal (3, P.Amin.GetInteger ("style"));
		Input.keys.Clear ();
		Host.Frame ();
		Assert.Equal (1, P.Amin.GetInteger ("style"));

		Launch (android: true);
		Play ();
		P.GetTouchStyle (2);
		Host.Run (0.5f);
		Assert.True (X > 0);
		Assert.Equal (2, P.Amin.GetInteger ("style"));

		P.touch = false;
		Input.acceleration = new Vector3 (-0.5f, 0, 0);
		Host.Frame ();
		// The tilt factor shows 50 by default, and -0.5 × 50 gives a sideways velocity of -25.
		Assert.Equal (-25, P.GetComponent<Rigidbody> ().velocity.x);
		Assert.Equal (3, P.Amin.GetInteger ("style"));
	}

	[Fact]
	public void TheGuideShowsOnTheFirstLaunchOnly () {
		string prefs = Launch (guideSeen: false);
		Play ();
		Assert.True (P.Guid.activeSelf);
		Assert.Equal (0.2f, Time.timeScale);
		Assert.Equal ("- press the right , left to control.", P.Guid.GetComponent<Text> ().text);
		// Each position near the start of the run maps to its own hint text.
		foreach (var hint in new[] { (-20f, "- avoid the obstacles."), (-10f, "-follow the guides"), (5f, "---START---") }) {
			At (0, hint.Item1);
			P.Guide ();
			Assert.Equal (hint.Item2, P.Guid.GetComponent<Text> ().text);
		}
		Host.Run (2);
		Assert.True (Z > 10);
		Assert.False (P.Guid.activeSelf);
		Assert.Equal (1, Time.timeScale);

		Launch (guideSeen: false, prefs: prefs);
		Play ();
		Assert.False (P.Guid.activeSelf);
		Assert.Equal (1, Time.timeScale);

		// A crash inside the guide ends its slow motion, so the retry button comes 2 s later.
		Launch (guideSeen: false);
		Play ();
		// The first rock is moved 7 units ahead of the player at -37, so the crash comes while the
		// guide is still showing.
		GameObject.Find ("rock").transform.position = new Vector3 (0, 0, -30);
		Host.Run (4);
		Assert.True (P.isdie);
		Assert.Equal (1, Time.timeScale);
		Assert.True (Ui.showbtnagain.activeSelf);
	}

	[Fact]
	public void ProgressIsMeasuredAgainst1987 () {
		Launch (best: 42);
		Assert.Equal ("42%", Ui.showvalueonmain.text);
		Play ();
		// Progress counts from the start at -37 over 1987 units: (956.5 + 37) / 1987 = 0.5, shown
		// as 50%.
		At (0, 956.5f);
		Host.Frame ();
		Assert.Equal ("50%", Ui.now.text);
		Assert.Equal (50, Ui.distinct.value);
	}

	[Fact]
	public void ACrashEndsPlayAndRetryResumesAfterTheGlide () {
		Launch ();
		Play ();
		// Twelve seconds is enough to reach the first rock at z 200. Contact comes with the
		// player's centre just past 198.5, so (198.5 + 37) / 1987 is about 11.9%, shown as "12 %".
		Host.Run (12);
		Assert.False (P.isplay);
		Assert.True (P.isdie);
		Assert.True (Soundmanager.instance.die.isPlaying);
		Assert.False (Soundmanager.instance.nen.isPlaying);
		Assert.False (P.path.GetComponent<TrailRenderer> ().enabled);
		Assert.InRange (P.Amin.GetInteger ("styledie"), 1, 2);
		Assert.False (Ui.showbtnagain.activeSelf);
		Host.Run (2);
		Assert.True (Ui.showbtnagain.activeSelf);
		Assert.Equal ("12 %", Ui.shownowlost.text);
		Assert.Equal ("Best: 12 %", Ui.showmaxlost.text);
		Assert.True (Ui.newbesst.activeSelf);
		Assert.Equal (1, P.checkcountdie);

		// Retry puts the player back at -37, and a glide follows before play resumes.
		P.RePlay ();
		Ui.ShowBtnAgain (false);
		Assert.Equal (-37, Z);
		Assert.True (Ui.newbesst.activeSelf);
		Assert.True (P.isagain);
		Host.Run (4);
		Assert.False (P.isagain);
		Assert.True (P.isplay);
	}

	[Fact]
	public void TheSkinChangesAtTheFifthAndTenthDeath () {
		Launch ();
		Play ();
		// Ondie is called directly ten times. The skin is unset for deaths 1 to 4, uses the first
		// texture from the fifth death and the second from the tenth.
		for (int death = 1; death <= 10; death++) {
			P.Ondie ();
			foreach (GameObject mesh in new[] { P.mestplayer, P.mestplayerquan }) {
				Material skin = mesh.GetComponent<SkinnedMeshRenderer> ().material;
				Assert.Equal (death < 5 ? null : death < 10 ? "mate/t3btex0001" : "mate/t3btex0002", skin == null ? null : skin.name);
			}
		}
	}

	[Fact]
	public void TheInterstitialWaitsFor20SecondsAndABestAbove4 () {
		AndroidAdMobBannerInterstitial ad = AndroidAdMobBannerInterstitial.instance;
		Launch (best: 5);
		Play ();
		int asked = ad.asked;
		// A death 10 s in asks for no interstitial; one 20 s in asks once, because the best of 5
		// is above 4.
		Host.Run (10);
		P.Ondie ();
		Assert.Equal (asked, ad.asked);
		Host.Run (10);
		P.Ondie ();
		Assert.Equal (asked + 1, ad.asked);

		Launch (best: 4);
		Play ();
		// Moved off the middle lane, whose rocks at x 0 can then never touch the player; with a
		// best of 4, this death asks for nothing.
		At (-3, Z);
		Host.Run (20);
		P.Ondie ();
		Assert.Equal (asked + 1, ad.asked);
	}

	[Fact]
	public void PauseResumeAndMainMenu () {
		Launch ();
		Play ();
		Ui.Pause (true);
		// A time scale of 0 makes deltaTime 0, so a second of frames moves nothing.
		Assert.Equal (0, Time.timeScale);
		Assert.True (Ui.panelpause.activeSelf);
		Assert.True (AndroidAdMobBanner.instance.shown);
		float z = Z;
		Host.Run (1);
		Assert.Equal (z, Z);
		Ui.RePlay ();
		Assert.Equal (1, Time.timeScale);
		Assert.False (Ui.panelpause.activeSelf);
		Assert.False (AndroidAdMobBanner.instance.shown);

		Player before = P;
		int asked = AndroidAdMobBannerInterstitial.instance.asked;
		Ui.Pause (true);
		// The menu rebuilds the level: after the next frame there is a new Player, the time scale
		// is back at 1, and one interstitial has been asked for.
		Ui.Mainmenu ();
		Host.Frame ();
		Assert.NotSame (before, P);
		Assert.Equal (1, Time.timeScale);
		Assert.True (Ui.panelmain.activeSelf);
		Assert.Equal (asked + 1, AndroidAdMobBannerInterstitial.instance.asked);

		P.iswin = true;
		Ui.Pause (true);
		Assert.False (Ui.panelpause.transform.FindChild ("Buttonreplay").gameObject.activeSelf);
	}

	[Fact]
	public void SettingsShowSaveAndApplyTheControlStyle () {
		Launch ();
		Ui.OpenSetting (true);
		Assert.True (Ui.panelsetting.activeSelf);
		Assert.Equal (20, Ui.sliderbtn.GetComponent<Slider> ().value);
		Assert.Equal ("50", Ui.texaceep.GetComponent<Text> ().text);
		Assert.True (Ui.togeron.GetComponent<Toggle> ().isOn);
		Assert.True (Ui.togerbtn.GetComponent<Toggle> ().isOn);

		Ui.togeraceep.GetComponent<Toggle> ().isOn = true;
		Ui.OnselectStyle ("aceep");
		Assert.Equal (0, PlayerPrefs.GetInt ("stilecontrioil"));
		Assert.False (Ui.togerbtn.GetComponent<Toggle> ().isOn);
		Assert.True (Ui.slideraceep.activeSelf);
		Assert.False (Ui.sliderbtn.activeSelf);

		// Values are rounded when saved: 12.6 gives 13, and 30.5 gives 30, the midpoint going to
		// the even number.
		Ui.sliderbtn.GetComponent<Slider> ().value = 12.6f;
		Ui.slideraceep.GetComponent<Slider> ().value = 30.5f;
		Ui.OnchangeSlider ();
		Assert.Equal (13, PlayerPrefs.GetFloat ("valuespeedbtn"));
		Assert.Equal (30, PlayerPrefs.GetFloat ("valuespeedaceed"));

		// Closing the settings applies the chosen style to the player: tilt mode hides the arrow
		// buttons and turns touch off.
		Ui.OpenSetting (false);
		Assert.True (Ui.panelmain.activeSelf);
		Assert.False (Ui.btnleft.activeSelf);
		Assert.False (Ui.btnright.activeSelf);
		Assert.False (P.touch);
		Assert.Equal (13, P.foceleft);
		Assert.Equal (30, P.veloxy);
	}

	[Fact]
	public void SoundIsOnByDefaultAndTheToggleMutesEverySource () {
		Launch ();
		Assert.Equal (1, PlayerPrefs.GetFloat ("sound"));
		Soundmanager.instance.setsound.isOn = false;
		Soundmanager.instance.Set ();
		Assert.Equal (0, PlayerPrefs.GetFloat ("sound"));
		foreach (AudioSource source in new[] { Soundmanager.instance.uiclic, Soundmanager.instance.die, Soundmanager.instance.nen, Soundmanager.instance.cam }) {
			Assert.Equal (0, source.volume);
		}
	}

	[Fact]
	public void ReachingTheGoalWins () {
		Launch ();
		Play ();
		// The goal box (depth 2) and the player's box (depth 1) overlap once the player is past
		// 1948.5, well within a second from 1940.
		At (0, 1940);
		Host.Run (1);
		Assert.True (P.iswin);
		Assert.False (P.win.activeSelf);
		Host.Run (1);
		// Compared as strings at one decimal, so a small float error at 1955 does not fail the
		// check.
		Assert.Equal (new Vector3 (0, 0, 1955).ToString (), P.transform.position.ToString ());
		Assert.True (P.win.activeSelf);
		Assert.True (P.iswincam);
		Assert.False (P.mainmap.activeSelf);
		Assert.Equal (100, PlayerPrefs.GetFloat ("max"));
		float yaw = Camera.cm.transform.eulerAngles.y;
		Host.Frame ();
		Assert.NotEqual (yaw, Camera.cm.transform.eulerAngles.y);

		P.Replay ();
		Host.Frame ();
		Assert.True (Ui.panelmain.activeSelf);
		Assert.Equal (-37, Z);
	}

	[Fact]
	public void GuidesFollowTheirLegsAndWaitForThePlayer () {
		Launch ();
		Play ();
		Transform guide = P.path.transform;
		Host.Run (6);
		// After 6 s both guides are past the first leg's end at 73, on their second leg.
		Assert.True (guide.position.z > 83);
		Assert.True (P.path1.transform.position.z > 83);

		// With the player 35 behind, the guide holds its z and its runner stays centred; at 45
		// behind it still holds, and the runner shifts 2 to the side.
		At (0, guide.position.z - 35);
		float z = guide.position.z;
		Host.Run (0.1f);
		Assert.Equal (z, guide.position.z);
		Assert.Equal (0, guide.GetChild (0).localPosition.x);

		At (0, guide.position.z - 45);
		Host.Frame ();
		Assert.Equal (z, guide.position.z);
		Assert.Equal (2, guide.GetChild (0).localPosition.x);
	}

	[Fact]
	public void TrackPiecesRiseScatterAndLetThrough () {
		Launch ();
		Play ();
		GameObject riser = GameObject.Find ("riser");
		Transform spikes = riser.GetComponent<ShowOblect> ().point.transform;
		// The spikes start 4 below the track, and the riser lets things through as a trigger.
		Assert.Equal (-4, spikes.position.y);
		Assert.True (riser.GetComponent<Collider> ().isTrigger);
		// From 22 short of the riser at 1000, within half a second the spikes rise and the box
		// turns solid, and a second later the player has hit it and stopped.
		At (0, 978);
		Host.Run (0.5f);
		Assert.True (spikes.position.y > 0);
		Assert.False (riser.GetComponent<Collider> ().isTrigger);
		Host.Run (1);
		Assert.False (P.isplay);
		At (0, 900);
		Host.Frame ();
		Assert.True (spikes.position.y < -3);

		Launch ();
		Play ();
		Tuyettan heap = GameObject.Find ("snow heap").GetComponent<Tuyettan> ();
		At (-3, 395);
		Host.Run (0.5f);
		// Passing the heap pushes its blocks forward, past 402.
		Assert.True (heap.no[0].transform.position.z > 402);

		At (3, 495);
		Host.Run (0.5f);
		// The snowman turns into a trigger, so the player goes through and keeps playing.
		Assert.True (GameObject.Find ("snowman").GetComponent<Collider> ().isTrigger);
		Assert.True (P.isplay);
	}
}
