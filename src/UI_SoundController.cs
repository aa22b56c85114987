/*
 * Keeps the master volume in a saved sound preference, which the toggle writes as 0 or 1 and which
 * defaults to 1 when unsaved. The value is applied at Start. The toggle button is set to state 1
 * when muted and state 0 when sound is on.
 */
using UnityEngine;

using TouchScript.Gestures;

public class UI_SoundController : MonoBehaviour {
	
	public UIStateToggleBtn soundButton;

	bool hasStarted;

	// Use this for initialization
	void Start () {
		float vol = (PlayerPrefs.HasKey("sound")) ? PlayerPrefs.GetFloat("sound") : 1;
		AudioListener.volume = vol;
		updateButtons();
		hasStarted = true;
	}
	
	void OnEnable () {
		if(hasStarted){
			updateButtons();
		}
	}
	
	void updateButtons(){
		float vol = (PlayerPrefs.HasKey("sound")) ? PlayerPrefs.GetFloat("sound") : 1;
		if(vol < 1f){
			soundButton.SetState(1);
		}else{
			soundButton.SetState(0);
		}
	}
	
	public void EventToggleSound(){
		float value = (PlayerPrefs.HasKey("sound")) ? PlayerPrefs.GetFloat("sound") : 1;
		value = (value > 0) ? 0 : 1;
		PlayerPrefs.SetFloat("sound", value);
		AudioListener.volume = value;
		updateButtons();
	}
	
	public void EventToggleMusic(){
		
	}
}
