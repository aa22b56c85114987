/*
 * Reads the die count and the results of a multi-dice roll from diceController. It shows one grid
 * item per rolled die, hides the rest and sums the shown values into the total. Each shown die
 * bounces in with its own sound.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_diceNumberResultsController : MonoBehaviour {
	
	public SpriteText totalTxtRef;
	public List<UIButton> DiceGridITems = new List<UIButton>(6);
	bool hasStarted;
	public AudioClip diceRollSound;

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
		//Get number of dice rolled, hide unused and update with results.
		int nDiceRolled = diceController.instance.getNumberOfDiceRolled();
		List<int> numberList = diceController.instance.getNumberOfDiceRolledResults();
		int total = 0;
		for(int i=0;i<this.DiceGridITems.Count;i++){
			// With 2 dice rolled, items 0 and 1 show results and item 2 onward is hidden. With 0
			// dice, every item hides and the total stays 0.
			if(i>(nDiceRolled-1)){ //hide these items
				this.DiceGridITems[i].Hide(true);
			}
			else{  //update these items from the results.
				this.DiceGridITems[i].Hide(false);
				int numberResult = numberList[i];
				total = total + numberResult;
				this.DiceGridITems[i].spriteText.Text = numberResult.ToString();
				this.DiceGridITems[i].gameObject.transform.localScale = Vector3.zero;
				// Each die starts 0.2 seconds after the one before it, so the third die starts at
				// 0.4 seconds.
				AnimateScale.Do(this.DiceGridITems[i].gameObject, EZAnimation.ANIM_MODE.FromTo, Vector3.one*2.0f, new Vector3(1.0f,1.0f,0.0f), EZAnimation.bounceOut, 0.5f, 0.2f*i, onStartBounce,null);
			}
		}
		this.totalTxtRef.Text = "TOTAL: "+total.ToString();
	}

	public void onStartBounce(EZAnimation anim){
		AudioSource.PlayClipAtPoint(diceRollSound,Camera.main.transform.position);
	}
}
