/*
 * Drives an object along a chain of iTween paths, one leg at a time, while the player is playing.
 * SetData puts it back at its start and starts the first path. CheckPath detects arrival at the
 * last node of the current leg's listed path, and Delay starts the next path and then waits 3 s
 * before checking again. Update pauses the tween while the object is far from the target in z, and
 * spins it whenever play stops.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HD1 : MonoBehaviour {
	public float delay;
	public Transform taget;
	public GameObject child;
	public List<GameObject> listiween1 = new List<GameObject> ();
	int leg = 1;
	// Use this for initialization
	Vector3 startposition;float distance;
	void Start () {
		startposition = transform.position;
		SetData ();
	}
	public void SetData(){
		leg = 1;
		transform.position = startposition;
		iTween.MoveTo(gameObject , iTween.Hash("path" , iTweenPath.GetPath("pvl1") , "time" , delay , "easetype" , iTween.EaseType.linear));

		child = transform.GetChild(0).gameObject;
		checking = true;
	}
	// Update is called once per frame
	void Update () {
		if (Player.instance.isplay) {
			if (GetComponent<iTween> ()) {
				// Only z counts here: a target at z 100 and the object at z 125 give 25, so the
				// tween runs.
				distance = Vector3.Distance(new Vector3(0,0,taget.position.z),new Vector3(0,0,transform.position.z));
				if(distance < 30){
					GetComponent<iTween> ().enabled = true;
					child.transform.localPosition = new Vector3(0,0,0);
				}
				else{
					GetComponent<iTween>().enabled = false;
					// Between 30 and 40 units the tween is paused and nothing else happens. Beyond
					// 40 the object also spins and its child is offset every frame.
					if(distance > 40){
						transform.Rotate(3,2,3);
						child.transform.localPosition = new Vector3(2,2,2);
					}
				}
			}
			CheckPath ();
		} else {
			if (GetComponent<iTween> ()) {
				GetComponent<iTween>().enabled = false;
				transform.Rotate(3,2,3);
				child.transform.localPosition = new Vector3(2,4,5);
				
			}
		}
	}
	Vector3 pathend;
	bool checking;
	void CheckPath(){
		if (checking) {
			// leg counts from 1. Once every listed path has been used, checking stops.
			if (leg -1 == listiween1.Count) {
				return;
			}
			pathend = listiween1 [leg -1].GetComponent<iTweenPath> ().nodes [listiween1 [leg - 1].GetComponent<iTweenPath> ().nodeCount - 1];
			// Arrival is within 0.2 units of the current path's last node. Turning checking off
			// stops repeat triggers during the 3 s wait.
			if (Vector3.Distance (pathend, transform.position) < 0.2f) {
				Debug.Log ("vee dic");
				StartCoroutine (Delay ());
				checking = false;
			}
		}
	}
	IEnumerator Delay(){
		NextLeg ();
		yield return new WaitForSeconds (3);
		checking = true;
	}
	void NextLeg(){
		leg ++;
		// Past this z, leg still grows but no further path starts.
		if (transform.position.z > 1928.76f) {
			return;		
		}
		// The path name is the prefix plus the leg number, so leg 3 uses the name ending in 3.
		// These legs take 5 s, while the first takes delay.
		iTween.MoveTo(gameObject , iTween.Hash("path" , iTweenPath.GetPath("pvl" + leg.ToString()) , "time" , 5 , "easetype" , iTween.EaseType.linear));
	}
}
