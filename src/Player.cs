/*
 * Runs the player. It reads control settings from PlayerPrefs, drives the rigidbody forward at a
 * fixed z speed, and steers with touch buttons, tilt or arrow keys. It maps the movement state to
 * the animator's style integer. Hitting a die-tagged object ends the run, resets both path
 * followers, swaps the skin after repeated deaths and shows the retry button 2 s later. A win
 * trigger walks the player to a goal point, then flags the camera to orbit and shows the win
 * screen.
 */
using UnityEngine;
using UnityEngine.UI;
public class Player : MonoBehaviour {
	Rigidbody rgbd;
	public float speed;
	public float foceleft;
	public float foceright;
	public float veloxy;
	public bool isplay;
	public enum GetStyleAnimation{
		ide,run,runleft,nunright,die
	}
	public Animator Amin;
	public GameObject path;
	public GameObject path1;

	public static Player instance;
	public bool isdie;
	public bool isagain;
	public bool touch;
	public GameObject win;
	public GameObject win1;
	public GetStyleAnimation StyleAnimation;
	/// <summary>
	/// Setting instance in Awake lets other scripts use Player.instance in their Start and Update.
	/// Each new Player overwrites it.
	/// </summary>
	void Awake(){
		instance = this;
	}
	Vector3 startposition;
	public Text show;
	string valuee;
	float distance;


	// Use this for initialization
	void Start () {
		// CreateData runs first so that GetStyleControl reads stored defaults on the first launch.
		CreateData ();
		GetStyleControl ();
		rgbd = GetComponent<Rigidbody> ();
		StyleAnimation = GetStyleAnimation.ide;
		startposition = transform.position;
		getstyetoch = TouchStyle.dont;
		countplaytime = false;
		// The guide runs only once: CreateData stores 0 on the first launch, and it is set to 1
		// here at once.
		if (PlayerPrefs.GetInt ("guide") == 0) {
			guide = true;
			PlayerPrefs.SetInt("guide",1);

			PlayerPrefs.Save ();
		}
	}
	void CreateData(){
		if (!PlayerPrefs.HasKey ("stilecontrioil")) {
			PlayerPrefs.SetInt ("stilecontrioil", 1);
			PlayerPrefs.Save ();
		}
		if (!PlayerPrefs.HasKey ("guide")) {
			PlayerPrefs.SetInt ("guide",0);
			PlayerPrefs.Save ();
		}
		if (!PlayerPrefs.HasKey ("valuespeedbtn")) {
			PlayerPrefs.SetFloat ("valuespeedbtn",20);
			PlayerPrefs.Save ();
		}
		if (!PlayerPrefs.HasKey ("valuespeedaceed")) {
			PlayerPrefs.SetFloat ("valuespeedaceed",50);
			PlayerPrefs.Save ();
		}
	}
	public void GetStyleControl(){
		foceleft = PlayerPrefs.GetFloat ("valuespeedbtn");
		veloxy = PlayerPrefs.GetFloat ("valuespeedaceed");
		// A stored 1 selects touch buttons. Any other value selects tilt steering on Android.
		if (PlayerPrefs.GetInt ("stilecontrioil") == 1) {
			touch = true;
		} else {
			touch = false;
		}
	}
	/// <summary>
	/// Puts the player back at its start without reloading the scene and sets isagain. Camera then
	/// glides back and calls Onplay, and isplay stays false until then.
	/// </summary>
	public void RePlay(){
		Amin.applyRootMotion = false;
		transform.GetChild (0).localPosition = new Vector3 (0.07999992f,-0.5680001f,0.009f);
		transform.GetChild(0).localEulerAngles = new Vector3 (0, 0, 0);
		StyleAnimation = GetStyleAnimation.ide;
		transform.position = startposition;
		isplay = false;
		Amin.SetInteger("style",5);
		Amin.SetInteger("styledie",0);
		isagain = true;
		Soundmanager.instance.cam.Play ();
		SA.Common.Pattern.Singleton<AndroidGoogleAnalytics>.instance.SendView ("Chơi game lần " + checkcountdiealynatic + " - điểm max: " + PlayerPrefs.GetFloat ("max"));
	}
	public void ReplayNowwen(){
	
	}
	bool countplaytime;
	float playtimesincead;
	void Update () {
		if (isplay&&guide) {
			Guide();
		}
	}
	public void Play(Text value){

	}
	public GameObject Guid;
	public bool guide;
	public void Guide(){
		Guid.SetActive (true);
		// While z is below 10 the game runs at a fifth of normal speed, and the text follows z
		// bands: below -25, -25 to -15, -15 to -5, then up to 10. For example, z -20 shows the
		// obstacles line.
		if (transform.position.z < 10f) {
			Time.timeScale = 0.2f;
			if(transform.position.z < -25){
				Guid.GetComponent<Text>().text = "- press the right , left to control.";
			}else if(transform.position.z < -15){
				Guid.GetComponent<Text>().text = "- avoid the obstacles.";
			}else if(transform.position.z < -5){
				Guid.GetComponent<Text>().text = "-follow the guides";
			}else{
				Guid.GetComponent<Text>().text = "---START---";
			}
		} else {
			guide = false;
			Time.timeScale = 1f;
			Guid.SetActive(false);
		}
	}
	public void Onplay(){

		win.SetActive (false);
		isplay = true;
		countplaytime = true;
		Soundmanager.instance.nen.Play ();
		// Each follower's current tween is removed before SetData starts its first path again.
		Destroy (path.GetComponent<iTween> ());
		path.GetComponent<HD> ().SetData ();
		Destroy (path1.GetComponent<iTween> ());
		path1.GetComponent<HD1> ().SetData ();
		path.GetComponent<TrailRenderer> ().enabled = true;
		path1.GetComponent<TrailRenderer> ().enabled = true;
	}
	public void Replay(){
		Application.LoadLevel (Application.loadedLevelName);
	}
	public enum TouchStyle{
		left,right,dont

	}
	public TouchStyle getstyetoch;
	/// <summary>
	/// Values other than 0, 1 and 2 leave the current style unchanged.
	/// </summary>
	public void GetTouchStyle(int check){
		switch (check) {
		case 0:
			getstyetoch = TouchStyle.dont;
			break;
		case 1:
			getstyetoch = TouchStyle.left;
			break;
		case 2:
			getstyetoch = TouchStyle.right;
			break;
		}
	}
	public float check;
	void FixedUpdate () {
		// Once Onplay has run, this time keeps counting through deaths and menus. It resets only
		// when an ad is shown in Ondie.
		if (countplaytime) {
			playtimesincead += Time.deltaTime;
		}
		if (isplay) {
			check += Time.deltaTime;
			if(Application.platform == RuntimePlatform.Android){
				if(touch){
					rgbd.velocity = new Vector3(rgbd.velocity.x,rgbd.velocity.y,speed);
					switch(getstyetoch){
					case TouchStyle.left:
						rgbd.AddForce (new Vector3 (-foceleft,0,0));
						StyleAnimation = GetStyleAnimation.runleft;
						break;
					case TouchStyle.right:
						StyleAnimation = GetStyleAnimation.nunright;
						rgbd.AddForce (new Vector3 (foceleft,0,0));

						break;
					case TouchStyle.dont:
						StyleAnimation = GetStyleAnimation.run;
						break;
					}
				}
				else{
					// Tilt sets sideways speed directly. For example, acceleration 0.1 with veloxy
					// 50 gives 5, and tilt within ±0.02 animates as straight running.
					rgbd.velocity = new Vector3(Input.acceleration.x * veloxy,rgbd.velocity.y,speed);
					if(Input.acceleration.x < -0.02f){
						StyleAnimation = GetStyleAnimation.runleft;
					}
					else if(Input.acceleration.x > 0.02f){
						StyleAnimation = GetStyleAnimation.nunright;
					}
					else{
						StyleAnimation = GetStyleAnimation.run;
					}
				}


			}
			else{
				rgbd.velocity = new Vector3(rgbd.velocity.x,rgbd.velocity.y,speed);
				if(Input.GetKey(KeyCode.LeftArrow)){
					rgbd.AddForce (new Vector3 (-foceleft,0,0));
					StyleAnimation = GetStyleAnimation.runleft;
				}
				else if(Input.GetKey(KeyCode.RightArrow)){
					StyleAnimation = GetStyleAnimation.nunright;
					rgbd.AddForce (new Vector3 (foceleft,0,0));
				}
				// Holding both arrows pushes left only, because the left test comes first.
				if(!Input.GetKey(KeyCode.LeftArrow) && !Input.GetKey(KeyCode.RightArrow)){
					StyleAnimation = GetStyleAnimation.run;
				}
			}

		}
		// Runs every physics step, whether playing or not. Right maps to 2 and left to 3.
		switch (StyleAnimation) {
		case GetStyleAnimation.ide:
			Amin.SetInteger("style",0);
			break;
		case GetStyleAnimation.run:
			Amin.SetInteger("style",1);
			break;
		case GetStyleAnimation.runleft:
			Amin.SetInteger("style",3);
			break;
		case GetStyleAnimation.nunright:
			Amin.SetInteger("style",2);
			break;
		case GetStyleAnimation.die:
			Amin.SetInteger("style",4);
			break;
		}
		if (iswin) {
			// MoveTowards lands exactly on the goal once a step covers the remaining distance, so
			// the z equality below can hold.
			transform.position = Vector3.MoveTowards (transform.position,tagetwin.transform.position,speedmotowin * Time.deltaTime);
			StyleAnimation = GetStyleAnimation.run;
			if(transform.position.z == tagetwin.transform.position.z){
				effctphauhoa.SetActive(true);
				mainmap.SetActive(false);
				iswincam = true;
				iswin = false;
				Amin.SetBool("win",true);
				StyleAnimation = GetStyleAnimation.ide;
				// A win stores max as 100, and Ondie reads this value when deciding whether to
				// show an ad.
				PlayerPrefs.SetFloat("max",100f);
				PlayerPrefs.Save();
				win.SetActive( true);
			}
		}
	}
	public float speedmotowin;
	public GameObject tagetwin;
	public GameObject mainmap;
	public bool iswin;
	public bool iswincam;
	public int checkcountdie;
	public GameObject mestplayer;
	public GameObject mestplayerquan;
	// Quản lý bị die
	void OnCollisionEnter(	Collision collision){
		if (collision.gameObject.tag == "die" || collision.gameObject.tag == "die2") {
			// isplay is cleared before Ondie, so only the first hit while playing ends the run.
			if (isplay) {
				isplay = false;

				Ondie();
			}
		}
		if (collision.gameObject.tag == "nguoituyet") {
			collision.gameObject.GetComponent<Collider> ().isTrigger = true;
		}
	}
	public int checkcountdiealynatic;
	public void Ondie(){
		checkcountdiealynatic ++;
		Destroy (path.GetComponent<iTween> ());
		path.GetComponent<HD> ().SetData ();
		path.GetComponent<TrailRenderer> ().enabled = false;
		path1.GetComponent<TrailRenderer> ().enabled = false;
		Destroy (path1.GetComponent<iTween> ());
		path1.GetComponent<HD1> ().SetData ();
		Camera.cm.GetComponent<Animator> ().enabled = true;
		// The ad needs at least 20 s of counted time and a stored max above 4. For example, 25 s
		// with max 100 shows it and restarts the count.
		if (playtimesincead >= 20f && PlayerPrefs.GetFloat("max") > 4) {
			
			AndroidAdMobBannerInterstitial.instance.ShowBanner ();
			playtimesincead = 0;
		}
		checkcountdie ++;
		Soundmanager.instance.nen.Stop ();
		Soundmanager.instance.die.Play ();

		Material mate;
		// Deaths 5 to 9 load the first alternate material and deaths from 10 on load the second.
		// The material is loaded again on each death.
		if (checkcountdie >= 5 && checkcountdie <= 9) {
			mate = Resources.Load("mate/t3btex0001", typeof(Material)) as Material;
			mestplayer.GetComponent<SkinnedMeshRenderer>().material = mate;
			mestplayerquan.GetComponent<SkinnedMeshRenderer>().material = mate;
		}
		if (checkcountdie >= 10) {
			mate = Resources.Load("mate/t3btex0002", typeof(Material)) as Material;
			mestplayer.GetComponent<SkinnedMeshRenderer>().material = mate;
			mestplayerquan.GetComponent<SkinnedMeshRenderer>().material = mate;
		}
		isplay = false;
		isdie = true;
		// A crash inside the guide ends its slow motion too.
		Time.timeScale = 1f;
		Amin.applyRootMotion = true;
		// The integer Random.Range excludes its upper bound, so styledie is 1 or 2.
		Amin.SetInteger ("styledie", Random.Range (1, 3));
		// OndieBack is called by name after 2 s, so renaming it stops the retry button from
		// appearing.
		Invoke ("OndieBack", 2);
			}
	void OndieBack(){
		Uimanager.instance.ShowBtnAgain (true);
	}
	public GameObject effctphauhoa;
	public GameObject effctcaythong;
	// Một số trigger 
	void OnTriggerEnter(	Collider collision){
		if (collision.gameObject.tag == "no") {
			collision.gameObject.GetComponent<Tuyettan> ().Bum ();
		}
		if (collision.gameObject.tag == "win") {
			// The win trigger's first child becomes the goal that FixedUpdate walks toward while
			// iswin is set.
			tagetwin = collision.transform.GetChild (0).gameObject;
			effctcaythong.SetActive(true);
			OnWin();
		}
	}
	// Khi thắng
	void OnWin(){
		Amin.SetInteger ("style",1);
		Amin.speed = 0.5f;
		// Clearing isplay stops the steering code, and after that the win branch in FixedUpdate
		// moves the transform directly.
		iswin = true;
		isplay = false;
		rgbd.velocity = Vector3.zero;
	}

	void Rotaycam(){

	}

}
