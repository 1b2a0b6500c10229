/*
 * Pushes point 4 units down at start and disables itself; once re-enabled, it raises point at 11
 * units per second until above taget, then makes the box collider solid.
 */
using UnityEngine;

public class ShowOblect : MonoBehaviour {
	public Transform taget;
	public GameObject point;
	bool check;
	
	void Start(){
		Show ();
	}


	public void Show(){
		point.transform.Translate(0,-4f,0);
		check = true;
		enabled = false;
	}
	void Update () {
		if (check) {
			if(point.transform.position.y <= taget.position.y){
				point.transform.Translate(0,11f * Time.deltaTime,0);
			}
			else{
				GetComponent<BoxCollider>().isTrigger = false;
				enabled = false;
			}
		}
	
	}
}
