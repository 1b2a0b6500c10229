/*
 * Moves a rig that follows the target on x and z at a fixed z offset while keeping its own height.
 * After a replay it glides back and then starts play. On a win it orbits while its child camera
 * rises and looks at the win plane's child. After Play it spins one turn and then starts play.
 */
using UnityEngine;

public class Camera : MonoBehaviour {
	public Transform taget;
	public float zdistin;
	public bool rotayfolowonplay;
	public bool iswwin;
	GameObject cam;
	Transform lookat;
	public static Camera cm;
	void Start () {
		rotayfolowonplay = false;
		cam = transform.GetChild (0).gameObject;
		lookat = GameObject.Find ("Planewin").transform.GetChild (0);
		cm = this;
	}


	public void Play(){
		rotayfolowonplay = true;
	}
	public void PositionAgan(){
		transform.eulerAngles = new Vector3 (0,180,0);
	}
	float orbitangle;
	void LateUpdate () {


		if (Player.instance.isagain) {
			transform.position = Vector3.Lerp(transform.position,new Vector3(taget.position.x,transform.position.y,taget.position.z-zdistin),2f * Time.deltaTime);
			float camz = Mathf.Round(transform.position.z);
			float targetz = Mathf.Round(taget.position.z-zdistin);
			// Rounding both z values counts the glide as done within about half a unit, since Lerp
			// only approaches the target.
			if(camz == targetz){
				Player.instance.isagain = false;
				Player.instance.Onplay();
			}
		}
		else{
			transform.position = new Vector3(taget.position.x,transform.position.y,taget.position.z-zdistin);
			if(Player.instance.iswincam){
				
				transform.eulerAngles += new Vector3(0,60 * Time.deltaTime,0);
				orbitangle += 60 * Time.deltaTime;
				if(orbitangle >= 360){
					// At 60 degrees per second, the child starts rising after the first turn and
					// stops at 1440 degrees, which is 24 s in all.
					if(orbitangle <= 360 * 4){
						cam.transform.localPosition = new Vector3(cam.transform.localPosition.x,cam.transform.localPosition.y + 0.9f * Time.deltaTime, cam.transform.localPosition.z + 2f * Time.deltaTime);
					}
					cam.transform.LookAt(lookat);
				}
			}

			if(rotayfolowonplay){
				transform.eulerAngles += new Vector3(0,100 * Time.deltaTime,0);
				if(transform.eulerAngles.y >= 356 || transform.eulerAngles.y < 10){
					rotayfolowonplay = false;
					transform.eulerAngles = new Vector3(0,0,0);
					Player.instance.Onplay();

				}
			}	

		}

	}

	public void Stopani(){
		GetComponent<Animator> ().enabled = false;
	}
}
