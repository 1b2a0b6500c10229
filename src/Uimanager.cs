/*
 * Drives the game's HUD and menus: each frame it turns a z position into a rounded progress
 * percentage, keeps the best percentage in PlayerPrefs under "max", and switches the main,
 * playing, pause and settings panels while setting the Animator's "onpl" and "setting" parameters.
 * Player.instance must be set when Start runs, and Start must run before ShowBtnAgain, Pause or
 * OpenSetting, since it caches the Animator and the starting distance. Control style, the two
 * speed values and sound are read from and saved to PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class Uimanager : MonoBehaviour {
	public float nowvalue;
	public float nowvaluemax;
	public Text now;
	public Text best;
	[HideInInspector]
	public float checkvalue;
	public GameObject showbtnagain;
	public static  Uimanager instance;
	public Text showvalueonmain;
	public Slider slidershowvalueonmain;
	/// <summary>
	/// "onpl" is set to 0 while playing, 1 when the again button shows and 2 while paused.
	/// </summary>
	private Animator amin;

	public Text shownowlost;
	public Text showmaxlost;
	public GameObject newbesst;

	private float distance;
	private float startdistance;

	public Slider distinct;

	public GameObject panelplaying;
	public GameObject panelmain;
	public GameObject panelpause;
	public GameObject btnright;
	public GameObject btnleft;

	public GameObject panelsetting;
	public GameObject togeron;
	public GameObject sliderbtn;
	public GameObject togerbtn;
	public GameObject texbtn;

	public GameObject slideraceep;
	public GameObject togeraceep;
	public GameObject texaceep;

	bool dontcheck;

	void Start(){
		instance = this;
		GetStyleControl ();
		// Seeds "max" with 0 on first launch.
		if (!PlayerPrefs.HasKey ("max")) {
			PlayerPrefs.SetFloat("max",0);
			PlayerPrefs.Save();
		}

		amin = GetComponent<Animator> ();
		nowvaluemax = PlayerPrefs.GetFloat ("max");
		slidershowvalueonmain.value = nowvaluemax;
		showvalueonmain.text = nowvaluemax.ToString() +"%";
		// Distance along z only, from the player's starting z to 1950; a start at z 0 gives 1950.
		startdistance = Vector3.Distance(new Vector3(0,0,Player.instance.transform.position.z),new Vector3(0,0,1950f));
		startdistance = Mathf.Round(startdistance);
		// The best label stays empty until ShowBtnAgain records a new best.
		best.text =string.Empty;
	}
	

	public void ShowBtnAgain (bool value){
		showbtnagain.SetActive(value);
		if (value) {
			amin.SetInteger("onpl",1);
		} else {
			amin.SetInteger("onpl",0);
		}
		shownowlost.text = nowvalue.ToString () + " %";
		// Uses >=, so equalling the stored best also counts as new and shows the badge; with the
		// seeded 0, any non-negative first result qualifies.
		if (nowvalue >= PlayerPrefs.GetFloat ("max")) {
			newbesst.SetActive(true);
			PlayerPrefs.SetFloat ("max", nowvalue);
			PlayerPrefs.Save ();
			nowvaluemax = nowvalue;
			best.text = nowvaluemax .ToString();
		}
		else{
			newbesst.SetActive(false);
		}
		showmaxlost.text = "Best: " +PlayerPrefs.GetFloat ("max").ToString () + " %";
	}

	void Update () {
		// Progress is distance covered over a fixed 1987, rounded: starting at z 0 (startdistance
		// 1950) and now at z 975 gives 1950 - 975 = 975, 975 / 1987 * 100 ≈ 49.07, shown as 49%.
		if (Player.instance.isplay) {
			distance = Vector3.Distance (new Vector3 (0, 0, Player.instance.transform.position.z), new Vector3 (0, 0, 1950f));
			nowvalue = startdistance - distance;
			nowvalue = nowvalue / 1987f * 100f;
			nowvalue = Mathf.Round (nowvalue);
			distinct.value = nowvalue;
			now.text = nowvalue.ToString () + "%";
		} else if (Player.instance.isagain) {
			distance = Vector3.Distance (new Vector3 (0, 0, Camera.cm.transform.position.z), new Vector3 (0, 0, 1950f));
			nowvalue = startdistance - distance;
			nowvalue = nowvalue / 1987f * 100f;
			nowvalue = Mathf.Round (nowvalue);
			distinct.value = nowvalue;
			now.text = nowvalue.ToString () + "%";
		}
	}
	public void Play(){
		panelmain.SetActive (false);
		panelplaying.SetActive (true);

		AndroidAdMobBanner.instance.HideBanner ();
		Camera.cm.Play ();
	}
	public void Pause (bool ispause){
		// A timeScale of 0 freezes time-scaled movement and physics while Update keeps running.
		Time.timeScale = ispause ? 0 :1;
		amin.SetInteger ("onpl", ispause ? 2 : 0);
		panelpause.SetActive (ispause);
		AndroidAdMobBanner.instance.ShowBanner();

		// Once either win flag is set the replay button is hidden, and nothing in this class shows
		// it again.
		if (Player.instance.iswin|| Player.instance.iswincam) {
			panelpause.transform.FindChild("Buttonreplay").gameObject.SetActive(false);
		}

	}
	public void RePlay(){
		Time.timeScale = 1f;
		amin.SetInteger ("onpl", 0);
		panelpause.SetActive (false);
		AndroidAdMobBanner.instance.HideBanner();
	}
	public void Mainmenu (){
		AndroidAdMobBannerInterstitial.instance.ShowBanner();
		AndroidAdMobBanner.instance.HideBanner();
		Time.timeScale = 1f;
		// Reloading the current scene resets all scene objects; timeScale is restored first
		// because it is global and survives the load.
		Application.LoadLevel(Application.loadedLevelName);
	}

	public void GetStyleControl(){
		// Value 1 shows the on-screen left and right buttons; a missing key reads 0 and hides
		// them.
		if (PlayerPrefs.GetInt ("stilecontrioil") == 1) {
			btnright.SetActive(true);
			btnleft.SetActive(true);
		}
		else{
			btnright.SetActive(false);
			btnleft.SetActive(false);
		}
	}



	public void OpenSetting (bool isopen){
		// The settings controls are refilled from prefs on every call, opening or closing; missing
		// keys read 0.
		sliderbtn.GetComponent<Slider>().value = PlayerPrefs.GetFloat("valuespeedbtn");
		texbtn.GetComponent<Text>().text = PlayerPrefs.GetFloat("valuespeedbtn").ToString();
		slideraceep.GetComponent<Slider>().value = PlayerPrefs.GetFloat("valuespeedaceed");
		texaceep.GetComponent<Text>().text = PlayerPrefs.GetFloat("valuespeedaceed").ToString();
		// Only an exact 1, as Soundmanager.Set writes, counts as sound on.
		bool issound = PlayerPrefs.GetFloat ("sound") == 1;
		togeron.GetComponent<Toggle>().isOn = issound;
		amin.SetBool ("setting", isopen);
		if (isopen) {
			dontcheck = true;
			panelmain.SetActive(false);
			panelsetting.SetActive(true);
			if(PlayerPrefs.GetInt("stilecontrioil") == 1){
				togerbtn.GetComponent<Toggle>().isOn = true;
				sliderbtn.SetActive(true);
				togeraceep.GetComponent<Toggle>().isOn = false;
				slideraceep.SetActive(false);
			}
			else{
				togerbtn.GetComponent<Toggle>().isOn = false;
				sliderbtn.SetActive(false);
				togeraceep.GetComponent<Toggle>().isOn = true;
				slideraceep.SetActive(true);
			}
		} else {
			// Closing reapplies the control style here and on Player so a change takes effect at
			// once.
			panelmain.SetActive(true);
			panelsetting.SetActive(false);
			GetStyleControl();
			Player.instance.GetStyleControl();
		}
	}
	public void Continuedcheck(){
		dontcheck = false;
	}
	/// <summary>
	/// value names which toggle fired ("btn" or "aceep"); the other toggle and slider are forced to
	/// the opposite state so only one style is active, e.g. turning "btn" off turns "aceep" on and
	/// stores 0. Any other string changes nothing but still saves.
	/// </summary>
	public void OnselectStyle (string value){
		bool check;

		if(value == "btn"){
			check = togerbtn.GetComponent<Toggle>().isOn;
			if(check){
				togerbtn.GetComponent<Toggle>().isOn = true;
				sliderbtn.SetActive(true);
				togeraceep.GetComponent<Toggle>().isOn = false;
				slideraceep.SetActive(false);
				PlayerPrefs.SetInt("stilecontrioil",1);
			}
			else{
				togerbtn.GetComponent<Toggle>().isOn = false;
				sliderbtn.SetActive(false);
				togeraceep.GetComponent<Toggle>().isOn = true;
				slideraceep.SetActive(true);
				PlayerPrefs.SetInt("stilecontrioil",0);
			}

		}
		if (value == "aceep" ){
			check = togeraceep.GetComponent<Toggle>().isOn;
			if(check){
				togerbtn.GetComponent<Toggle>().isOn = false;
				sliderbtn.SetActive(false);
				togeraceep.GetComponent<Toggle>().isOn = true;
				slideraceep.SetActive(true);
				PlayerPrefs.SetInt("stilecontrioil",0);
			}
			else{
				togerbtn.GetComponent<Toggle>().isOn = true;
				sliderbtn.SetActive(true);
				togeraceep.GetComponent<Toggle>().isOn = false;
				slideraceep.SetActive(false);
				PlayerPrefs.SetInt("stilecontrioil",1);
			}
		}
		PlayerPrefs.Save();
	}

	public void OnchangeSlider(){
		// Both sliders are rounded for label and stored value, e.g. 3.6 becomes 4, and both are
		// saved whichever one moved.
		texbtn.GetComponent<Text>().text = Mathf.Round(sliderbtn.GetComponent<Slider>().value).ToString();
		texaceep.GetComponent<Text>().text = Mathf.Round(slideraceep.GetComponent<Slider>().value).ToString();
		PlayerPrefs.SetFloat("valuespeedbtn",Mathf.Round(sliderbtn.GetComponent<Slider>().value));
		PlayerPrefs.SetFloat("valuespeedaceed",Mathf.Round(slideraceep.GetComponent<Slider>().value));
		PlayerPrefs.Save ();
	}
}
