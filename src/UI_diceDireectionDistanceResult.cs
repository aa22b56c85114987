/*
 * Shows the single die roll stored in diceController each time the panel appears, after Start has
 * run once, and bounces the foot icon into view with a roll sound.
 */
using UnityEngine;

public class UI_diceDireectionDistanceResult : MonoBehaviour {
	
	public SpriteText diceNumberRef;
	public UIButton footIconRef;
	public AudioClip diceRollSound;
	bool hasStarted;
	
	void Start () {
		hasStarted = true;
		this.updateUI();
	}
	
	void OnEnable(){
		if(hasStarted){
			this.updateUI();	
		}
	}
	
	void updateUI(){
		int diceResult = diceController.instance.getRollResults();
		this.diceNumberRef.Text = diceResult.ToString();

		// The scale is zeroed so the icon stays invisible until the animation starts;
		// onStartBounce plays the sound at that moment.
		footIconRef.gameObject.transform.localScale = Vector3.zero;
		AnimateScale.Do(footIconRef.gameObject, EZAnimation.ANIM_MODE.FromTo, Vector3.one*2.0f, new Vector3(1.0f,1.0f,0.0f), EZAnimation.bounceOut, 0.5f, 0, onStartBounce,null);
	}

	public void onStartBounce(EZAnimation anim){
		AudioSource.PlayClipAtPoint(diceRollSound,Camera.main.transform.position);
	}




}
