/*
 * One of a linked attacker and defender pair of melee modifier sliders. Start builds tick markers
 * and hooks slider input. Each enable recentres the slider at modifier 0 and turns the controls
 * back on. Dragging maps the slider to a whole modifier from -5 to 5, and release snaps it to the
 * nearest tick. The roll button passes the modifier to diceController, and the second side to roll
 * opens the results.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_sliderController : MonoBehaviour {
	public GameObject numberPointLinePrefab;
	public UISlider sliderRef;
	public UIButton rollButtonRef;
	public SpriteText UI_AttackTxtReadingRef;
	public UI_sliderController defenderControlRef;
	public UI_sliderController attackerControlRef;
	public AudioClip diceRollSound;

	private float modifierValue;
	private List<GameObject> sliderPoints = new List<GameObject>(11);
	private float snapPointsNum = 11;
	public bool isAttacker = true;
	public bool hasRolled;
	bool hasStarted;

	void Start () {

		// With 11 snap points, only i = 1 to 9 get a marker, spaced width/10 apart from the left
		// edge. The two ends have no marker.
		for(int i=0;i<this.snapPointsNum;i++){
			if(i>0 && i<(this.snapPointsNum-1)){
				GameObject GO =  (GameObject)Instantiate(numberPointLinePrefab,Vector3.zero,Quaternion.identity);
				float increment = this.sliderRef.width / (this.snapPointsNum-1);
				float xPoint = -(this.sliderRef.width/2)+(increment*i);
				GO.transform.parent = this.sliderRef.transform;
				GO.transform.localPosition = new Vector3(xPoint,0f,1f);
				this.sliderPoints.Add(GO);
			}	
		}
		//hide the template.
		this.numberPointLinePrefab.GetComponent<UIButton>().Hide(true);

		this.sliderRef.AddInputDelegate(HandleSliderInput);	
		this.updateUI();
		this.hasStarted = true;
	}

	void OnEnable(){
		if(hasStarted){
			updateUI();	
		}
	}

	void updateUI(){
		// Clearing hasRolled makes the partner slider's check in EventRollButton wait for a fresh
		// roll from this side.
		this.hasRolled = false;
		this.modifierValue = 0;
		this.sliderRef.Value = 0.5f;
		this.UI_AttackTxtReadingRef.Text = "0";
		//update colors for hide or unhide
		this.hideControlDisplay(false);
	}

	public void hideControlDisplay(bool hide){
		this.sliderRef.controlIsEnabled = !hide;
		this.sliderRef.gameObject.transform.GetComponent<BoxCollider>().enabled = !hide;
		// Disabled controls fade to 0.2 alpha while keeping the slider's own colour, and the knob
		// is reset to white.
		float alphaVal = hide ? 0.2f : 1.0f;
		this.sliderRef.SetColor(new Color(this.sliderRef.Color.r,this.sliderRef.Color.g,this.sliderRef.Color.b,alphaVal));
		this.sliderRef.GetKnob().SetColor(Color.white);
		this.rollButtonRef.controlIsEnabled = !hide;
		this.rollButtonRef.Hide(hide);
		this.rollButtonRef.spriteText.Hide(hide);
		this.rollButtonRef.gameObject.SetActive(!hide);
		//////////////////////
		//update number dot colorss.
		for(int i=0;i<this.sliderPoints.Count;i++){
			this.sliderPoints[i].transform.GetComponent<UIButton>().SetColor( new Color(this.sliderRef.Color.r,this.sliderRef.Color.g,this.sliderRef.Color.b,alphaVal) );
		}

	}


	void HandleSliderInput (ref POINTER_INFO ptr){
		bool updateReadout = false;
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.DRAG){ //Update while dragging.
			this.modifierValue = this.getModifierValue(this.sliderRef.Value);
			updateReadout = true;
		}

		//Allow if touch leaves hit area etc.
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE || ptr.evt == POINTER_INFO.INPUT_EVENT.TAP || ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF )
		{
			updateReadout = true;
			this.modifierValue = this.getModifierValue(this.sliderRef.Value);
			//Reposition to nearest marker!
			float temp = this.snapPointsNum*this.sliderRef.Value;
			// Rounds to the nearest tenth, which is one tick: 0.63 gives 6.93, then 0.63 * 10 =
			// 6.3, which rounds to 6, so the value becomes 0.6. The modifier above was taken from
			// the value before this snap.
			float roundVal = Mathf.Round(temp/this.snapPointsNum * 10f) / 10f;
			this.sliderRef.Value = roundVal;
		}
		if(updateReadout){
			// Positive values get an "&" prefix; zero and negative values show as plain numbers.
			string readout = modifierValue>0 ? "&"+modifierValue.ToString() : modifierValue.ToString(); 
			this.UI_AttackTxtReadingRef.Text = readout;
		}
	}

	private float getModifierValue(float sliderVal){
		// Maps 0..1 onto -5..5: 0 gives -5, 0.5 gives 0, and 0.63 gives round(1.3) = 1.
		float mod = Mathf.Round(10.0f*sliderVal-5);
		return mod;	
	}

	public void EventRollButton(){

		// Each side records its own roll first and only then checks its partner's flag, so the
		// second of the two presses plays the sound and opens the results.
		this.hideControlDisplay(true);
		if(this.isAttacker){
			this.hasRolled = true;
			diceController.instance.performMeleeAttackerRoll(this.modifierValue);
			if(this.defenderControlRef.hasRolled){
				AudioSource.PlayClipAtPoint(diceRollSound,Camera.main.transform.position);
				diceController.instance.determineMeleeAttackResults();
			}
		}
		else{
			this.hasRolled = true;
			diceController.instance.performMeleeDefenderRoll(this.modifierValue);
			if(this.attackerControlRef.hasRolled){
				AudioSource.PlayClipAtPoint(diceRollSound,Camera.main.transform.position);
				diceController.instance.determineMeleeAttackResults();
			}
		}
	}
}
