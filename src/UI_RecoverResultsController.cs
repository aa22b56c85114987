/*
 * Shows the outcome of a crew recovery roll whenever the panel is enabled after its first Start.
 * It asks the dice controller for the recovery state, shows only the icon for that state and sets
 * an upper-cased title to match.
 */
using UnityEngine;

using TouchScript.Gestures;

public class UI_RecoverResultsController : MonoBehaviour {
	
	public SpriteText		titleRef;

	public UIButton 		RecoveryDeadIcon;
	public UIButton 		RecoveryUnconsciousIcon;
	public UIButton 		RecoveryRevivedIcon;
	
	private bool hasStarted;
	
	// Use this for initialization
	void Start () {
		hasStarted = true;
		updateUI();
	}
	
	void OnEnable () {
		if(hasStarted){
			updateUI();
		}
	}
	
	void updateUI(){
		diceController.recoveryStates result = diceController.instance.getRecoveryResults();
		// If the state matches none of the three cases, the icons keep their previous visibility
		// and the title becomes empty.
		string resultTitle = string.Empty;
		switch (result){
		case diceController.recoveryStates.died:
			RecoveryDeadIcon.Hide(false);
			RecoveryUnconsciousIcon.Hide(true);
			RecoveryRevivedIcon.Hide(true);
			resultTitle = "Crew Member Died";
			break;
		case diceController.recoveryStates.revived:
			RecoveryDeadIcon.Hide(true);
			RecoveryUnconsciousIcon.Hide(true);
			RecoveryRevivedIcon.Hide(false);
			resultTitle = "Crew Member Recovered";
			break;
		case diceController.recoveryStates.unconsious:
			RecoveryDeadIcon.Hide(true);
			RecoveryUnconsciousIcon.Hide(false);
			RecoveryRevivedIcon.Hide(true);
			resultTitle = "Crew Member Remains Unconsious";
			break;
		}
		titleRef.Text = resultTitle.ToUpper();
	}
}
