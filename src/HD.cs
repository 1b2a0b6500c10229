using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class HD : MonoBehaviour {
	public float delay;
	public Transform taget;
	public GameObject child;
	public List<GameObject> listiween1 = new List<GameObject> ();
	int leg = 1;
	// Use this for initialization
	Vector3 startposition;float distance;
	/// <summary>
	/// The start position is kept so SetData can put the object back on every restart.
	/// </summary>
	void Start () {
		startposition = transform.position;
		SetData ();
	}
	public void SetData(){
		transform.position = startposition;
		leg = 1;
		checking = true;
		// The first leg follows path "pv1" over delay seconds. Later legs follow "pv2", "pv3" and
		// so on, 5 seconds each.
		iTween.MoveTo(gameObject , iTween.Hash("path" , iTweenPath.GetPath("pv1") , "time" , delay , "easetype" , iTween.EaseType.linear));
		child = transform.GetChild(0).gameObject;
		Debug.Log (listiween1 [0].GetComponent<iTweenPath> ().nodes [19]);
		


	}
	// Update is called once per frame
	void Update () {
		if (Player.instance.isplay) {
			if (GetComponent<iTween> ()) {
				distance = Vector3.Distance(new Vector3(0,0,taget.position.z),new Vector3(0,0,transform.position.z));
				// The tween advances only within 30 units of the target along z, or during the
				// return glide. From 30 to 40 it is paused. Beyond 40 it also tumbles and offsets
				// the child.
				if(distance < 30 || Player.instance.isagain){
					GetComponent<iTween> ().enabled = true;
					child.transform.localPosition = new Vector3(0,0,0);
				}
				else{
					GetComponent<iTween>().enabled = false;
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
			// leg counts from 1. Once it passes the last listed path, no more legs start.
			if (leg -1 == listiween1.Count) {
				return;
			}
			pathend = listiween1 [leg -1].GetComponent<iTweenPath> ().nodes [listiween1 [leg - 1].GetComponent<iTweenPath> ().nodeCount - 1];
			if (Vector3.Distance (pathend, transform.position) < 0.2f) {
				Debug.Log ("vee dic");
				StartCoroutine (Delay ());
				// Turning checking off blocks new checks for the 3 s wait, so one arrival advances
				// only one leg.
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
		// Past this z, leg still grows but no further leg starts.
		if (transform.position.z > 1928.76f) {
			return;		
		}
		iTween.MoveTo(gameObject , iTween.Hash("path" , iTweenPath.GetPath("pv" + leg.ToString()) , "time" , 5 , "easetype" , iTween.EaseType.linear));
	}
}
