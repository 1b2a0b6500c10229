/*
 * Keeps one global sound on/off value in PlayerPrefs as 1 or 0, applies it as the volume of the
 * scene's audio sources, and exposes the last started instance statically.
 */
using UnityEngine;
using UnityEngine.UI;


public class Soundmanager : MonoBehaviour {

	public static Soundmanager instance;
	
	public AudioSource uiclic,die;
	public AudioSource nen;

	private  AudioSource[] allAudioSources;
	public Toggle setsound;

	public AudioSource cam;

	public void Set(){
		PlayerPrefs.SetFloat ("sound" , setsound.isOn ? 1 : 0);
		PlayerPrefs.Save ();
		foreach (AudioSource audios in allAudioSources) {
			audios.volume = PlayerPrefs.GetFloat ("sound");
		}
	}
	void Start(){
		if (!PlayerPrefs.HasKey ("sound")) {
			PlayerPrefs.SetFloat("sound",1);
			PlayerPrefs.Save ();
		}
		// Only sources present when Start runs are collected, so sources created later keep their
		// own volume even after Set.
		allAudioSources = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
		foreach (AudioSource audios in allAudioSources) {
			audios.volume = PlayerPrefs.GetFloat ("sound");
		}
		instance = this;
	}
	

}
