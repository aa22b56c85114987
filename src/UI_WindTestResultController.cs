/*
 * Shows whether the wind test succeeded each time the panel appears. Start fills it once, and
 * hasStarted keeps OnEnable from refilling it until Start has run. A success also plays a sound.
 */
using UnityEngine;

public class UI_WindTestResultController : MonoBehaviour {
	
	public SpriteText TitleResultTextRef;
	public AudioClip windChangeSound;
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
		bool didWindTestSucceed = windController.instance.getDidWindTestSucceed();
		if(didWindTestSucceed){
			AudioSource.PlayClipAtPoint(windChangeSound,Camera.main.transform.position);

			this.TitleResultTextRef.Text = "[#FFFFFF]WIND DIRECTION\n[#FEBF10]CHANGED";
		}
		else{
			this.TitleResultTextRef.Text = "[#FFFFFF]WIND DIRECTION\n[#FEBF10]NOT CHANGED";
		}
	}
}
