/*
 * Setting check makes the next Update add a Rigidbody to every listed object and push each along
 * positive z, only once.
 */
using UnityEngine;
using System.Collections.Generic;

public class Tuyettan : MonoBehaviour {

	public bool check;
	public List<GameObject> no = new List<GameObject>();
	public void Bum () {
		for(int i = 0; i < no.Count ; i++){
			no[i].AddComponent<Rigidbody>(); 
			no[i].GetComponent<Rigidbody>().AddForce(0,0,900);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (check) {
			Bum ();
			check = false;
		}
	}
}
