/*
 * Loops a gentle scale pulse toward 1.1 times size while this object is enabled. When the object
 * is disabled, or just before the pulse restarts, it stops the animation and resets the scale to
 * one, so the pulses never stack.
 */
using UnityEngine;

using TouchScript.Gestures;

public class UI_HeroBtnPulse : MonoBehaviour {

	private bool hasStarted;

	// Use this for initialization
	void Start () {
		hasStarted = true;
		pulseButton();
	}
	
	void OnEnable () {
		if(hasStarted){
			pulseButton();
		}
	}
	
	void OnDisable () {
		stopPulse();
	}
	
	void pulseButton(){
		stopPulse();
		Vector3 endVal = Vector3.one * 1.1f;
		AnimateScale.Do(this.gameObject, EZAnimation.ANIM_MODE.To, endVal, new EZAnimation.Interpolator(EZAnimation.sinusInOut), -0.5f, 0f, null, null);
	}
	
	void stopPulse(){
		EZAnimator.instance.Stop(this.gameObject);
		this.gameObject.transform.localScale = Vector3.one;
	}
	
}
