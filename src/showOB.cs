/*
 * Acts as a trigger zone: a "die2" object entering it re-enables its ShowOblect rise, and leaving
 * it pushes that object down again.
 */
using UnityEngine;

public class showOB : MonoBehaviour {
	void Start () {
	}
	void OnTriggerEnter(Collider other){
		if (other.gameObject.tag == "die2") {
			other.gameObject.GetComponent<ShowOblect>().enabled = true;
		}
	}
	void OnTriggerExit(Collider other){
		if (other.gameObject.tag == "die2") {
			other.gameObject.GetComponent<ShowOblect>().Show();
		}
	}
	
}
