/*
 * Empty behaviour: Start and Update do nothing.
 */
using UnityEngine;

public class Scriptt : MonoBehaviour {

	void Start () {
	}

	void Update () {
	}
}
