/*
 * Plays a hit-location reveal each time the panel is enabled. It flashes ten locations in turn, a
 * tenth of a second apart, with a cycle sound. It then shows the dice result as text, bounces the
 * matching location in from double scale and reveals the reroll button. Disabling stops the
 * coroutine and the animation and hides every element, so the next enable starts from a blank
 * panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using TouchScript.Gestures;

public class UI_HitResults_Longship : MonoBehaviour {
	
	public UIButton 		ReRollBtnRef;
	public SpriteText 		ResultsRollTxtRef;

	public List<UIButton> 	UIhitLocations = new List<UIButton>(6);
	
	public AudioClip 		ShipHitCycleRef;
	public AudioClip 		ShipHitLocationRef;
		
	private int loopCount 		= 10;
	private int currentShowingIndex = -1;
	private bool hasStarted;
	private GameObject animatingLocationRef;
	private float hitCount 		= 5; 
	private float randomSeedStep;
	
	// Use this for initialization
	void Start () {
		hitCount = UIhitLocations.Count;
		hasStarted = true;
		updateUI();
	}
	
	void OnEnable () {
		if(hasStarted){
			updateUI();
		}
	}
	
	void OnDisable () {
		if(animatingLocationRef != null){
			EZAnimator.instance.Stop(animatingLocationRef);
		}
		animatingLocationRef = null;
		StopCoroutine("animateHitLocations");
		ResultsRollTxtRef.Hide(true);
		ReRollBtnRef.Hide(true);
		for (int i = 0; i < UIhitLocations.Count; i += 1) {
			UIhitLocations[i].Hide(true);
		}
	}
	
	void updateUI(){
		ResultsRollTxtRef.Hide(true);
		currentShowingIndex = -1;
		StartCoroutine("animateHitLocations");
	}
	
	void flashRandomLocation(){
		if(currentShowingIndex > -1){
			UIhitLocations[currentShowingIndex].Hide(true);
		}
		// Steps a fractional cursor by 1.17, wrapping at the location count. With 6 locations and
		// a start of 0.5, the shown indices are 1, 2, 4, 5, 0, 1, which looks shuffled but is
		// fixed once the start is chosen.
		randomSeedStep = (randomSeedStep + 1.17f) % hitCount;
		int locationIndex = Mathf.FloorToInt(randomSeedStep);
		UIhitLocations[locationIndex].Hide(false);
		currentShowingIndex = locationIndex;
		AudioSource.PlayClipAtPoint(ShipHitCycleRef, Camera.main.transform.position);
	}
	
	IEnumerator animateHitLocations() {
		int stepCount = 0;
		// The random start makes each run's flash order differ.
		randomSeedStep = Random.Range(0, hitCount);
		while(stepCount < loopCount) {
			yield return StartCoroutine(gameController.instance.WaitForRTSeconds(.1f));
			flashRandomLocation();
			stepCount += 1;
		}
		UIhitLocations[currentShowingIndex].Hide(true);
		int rollResult = diceController.instance.getRollResults();
		ResultsRollTxtRef.Text = "RESULT: "+rollResult.ToString();
		ResultsRollTxtRef.Hide(false);
		// Roll results are treated as 1-based, so a roll of 3 lights the third button, at index 2.
		UIhitLocations[rollResult - 1].Hide(false);
		animatingLocationRef = UIhitLocations[rollResult - 1].gameObject;
		Vector3 startVal = Vector3.one * 2;
		Vector3 endVal = Vector3.one;
		AnimateScale.Do(animatingLocationRef, EZAnimation.ANIM_MODE.FromTo, startVal, endVal, new EZAnimation.Interpolator(EZAnimation.bounceOut), .8f, 0f, null, null);
		
		AudioSource.PlayClipAtPoint(ShipHitLocationRef, Camera.main.transform.position);
		ReRollBtnRef.Hide(false);
	}
	
}
