/*
 * A central dice roller reached through a static instance. UI buttons call its Event methods,
 * which roll with Unity's Random, store the results in fields and bring in a result panel by
 * index. Those panels read the fields back through the getters, so each roll has to happen before
 * its panel reads it. It also rotates a direction arrow, which is hidden on start and whenever a
 * tab menu closes.
 */
using UnityEngine;
using System.Collections.Generic;

public class diceController : MonoBehaviour {

	public static diceController instance;
	public UIPanelManager centerPanelManagerRef;
	public GameObject DirectionIndicatorRef;
	//private
	private int numberOfDiceToRoll;
	private int randomRollResults = 0;
	private float randomDirectionResults = 0;
	/// <summary>
	/// Replaced by a new list on every multi-dice roll. The getter returns this same list object.
	/// </summary>
	private List<int> diceNumberRollResults = new List<int>(6);

	public enum recoveryStates {died, unconsious, revived};
	private recoveryStates recoveryResult = recoveryStates.unconsious;
	public float meleeResultAttackerModifier;
	public float meleeResultDefenderModifier;
	public int meleeResultAttackerRoll;
	public int meleeResultDefenderRoll;

	void Awake(){
		instance = this;
		int val = (int)System.DateTime.UtcNow.Ticks/1000;
		Random.seed = val;
	}
	
	void Start () {
		this.showDirectionIndicator(false);
		EventManager.OnTabMenuClose += HandleOnTabMenuClose;
	}

	void OnDestroy(){
		EventManager.OnTabMenuClose -= HandleOnTabMenuClose;
	}

	void HandleOnTabMenuClose (int iA){
		this.showDirectionIndicator(false);
	}

	// Update is called once per frame
	void Update () {
	
	}

	public void showDirectionIndicator(bool show){
		this.DirectionIndicatorRef.SetActive(show);
	}

	public int getRollResults(){
		return this.randomRollResults;
	}

	public float getDirectionResults(){
		return this.randomDirectionResults;
	}	

	public int getNumberOfDiceRolled(){
		return this.numberOfDiceToRoll;
	}

	public List<int> getNumberOfDiceRolledResults(){
		return this.diceNumberRollResults;
	}

	public recoveryStates getRecoveryResults(){
		return this.recoveryResult;
	}

	private int randomRollMethod(){
		// Integer Random.Range excludes its maximum, so this gives 1 to 6.
		return Random.Range(1, 7);
	}

	private void performRandomRoll(){
		this.randomRollResults = this.randomRollMethod();
	}

	private void performRandomDirection(){
		// Float Random.Range includes both ends, giving an angle from 0 to 360 degrees.
		this.randomDirectionResults = Random.Range(0,360f);
	}

	private void updateDirectionIndicator(){
		this.DirectionIndicatorRef.transform.localRotation = Quaternion.AngleAxis(this.randomDirectionResults,Vector3.up);
	}

	private void performCrewRecoveryTest(){
		this.performRandomRoll();
		int val = this.getRollResults();
		// Maps the roll: 1–2 died, 3–4 unconscious, 5–6 revived. Every value from 1 to 6 lands in
		// exactly one branch.
		if(val<=2){
			this.recoveryResult = recoveryStates.died;
		}
		if(val==3 || val==4){
			this.recoveryResult = recoveryStates.unconsious;	
		}
		if(val==5 || val==6){
			this.recoveryResult = recoveryStates.revived;
		}
	}

	public void performHitLocationFaering(){
		//Get random & show panel
		this.performRandomRoll();
		// The indices are positions in centerPanelManagerRef: 9 here, 10 for the longship, 8 for
		// melee, 15 for direction, 16 for recovery and 17 for multi-dice.
		this.centerPanelManagerRef.BringIn(9);
	}

	public void performHitLocationLongship(){
		//Get random & show panel
		this.performRandomRoll();
		this.centerPanelManagerRef.BringIn(10);
	}

	public void performMeleeAttackerRoll(float modifier){
		// The roll and the modifier are stored separately; getDidMeleeAttackerWin and the results
		// panel combine them later.
		this.meleeResultAttackerRoll = this.randomRollMethod();
		this.meleeResultAttackerModifier = modifier;
	}

	public void performMeleeDefenderRoll(float modifier){
		//Get random Modifier is selected.
		this.meleeResultDefenderRoll = this.randomRollMethod();
		this.meleeResultDefenderModifier = modifier;
	}

	public void determineMeleeAttackResults(){
		this.centerPanelManagerRef.BringIn(8);
	}

	/// <summary>
	/// Attacker 1 against defender 6 is a defender win, whatever the totals. Otherwise a tie gives a
	/// draw and a higher attacker total wins.
	/// </summary>
	public string getDidMeleeAttackerWin(){
		// Example: an attacker 4 with modifier 2 totals 6 against a defender 5 with modifier 0
		// totalling 5, so "attacker" stands. Totals of 5 and 5 give "draw".
		string WinningCombatant = "attacker";
		//expection
		//DEFENDER ROLL6=6 ATTACKER = 1;
		if(this.meleeResultAttackerRoll==1 && this.meleeResultDefenderRoll==6){ //DEFENDER WINS. ALWAYS
			return "defender";
		}

		// Convert.ToInt16 rounds each float modifier to a whole number before it is added.
		int AttackerTotal = this.meleeResultAttackerRoll+System.Convert.ToInt16(this.meleeResultAttackerModifier);
		int DefenderTotal = this.meleeResultDefenderRoll+System.Convert.ToInt16(this.meleeResultDefenderModifier);
		//attackeronus check
		if(AttackerTotal<DefenderTotal){
			WinningCombatant = "defender";
		}
		if(AttackerTotal==DefenderTotal){
			WinningCombatant = "draw";
		}
		return WinningCombatant;
	}

	//UI_Methods
	public void EventGetRandomHitLongship(){
		this.performHitLocationLongship();
	}

	public void EventGetRandomHitFaering(){
		this.performHitLocationFaering();
	}

	public void EventHideDirectionArrow(){
		this.showDirectionIndicator(false);
	}

	public void EventGetRandomDirectionDistance(){
		// The angle and the roll are both set before the arrow turns and panel 15 opens to read
		// them.
		this.performRandomDirection();
		this.showDirectionIndicator(true);
		this.performRandomRoll();
		this.updateDirectionIndicator();
		this.centerPanelManagerRef.BringIn(15);
	}

	public void EventRollDefineDiceNumberONE(){
		this.numberOfDiceToRoll = 1;
	}

	public void EventRollDefineDiceNumberTWO(){
		this.numberOfDiceToRoll = 2;
	}

	public void EventRollDefineDiceNumberTHREE(){
		this.numberOfDiceToRoll = 3;
	}

	public void EventRollDefineDiceNumberFOUR(){
		this.numberOfDiceToRoll = 4;
	}

	public void EventRollDefineDiceNumberFIVE(){
		this.numberOfDiceToRoll = 5;
	}

	public void EventRollDefineDiceNumberSIX(){
		this.numberOfDiceToRoll = 6;
	}

	public void EventRollDistanceByDiceNumber(){
		//Show a dice Roll for each number.
		this.diceNumberRollResults = new List<int>(this.numberOfDiceToRoll);
		// If numberOfDiceToRoll is still at its default of 0, the list ends empty. The count
		// persists between rolls until another dice-number button changes it.
		for(int i=0;i<this.numberOfDiceToRoll;i++){
			int val = this.randomRollMethod();
			this.diceNumberRollResults.Add(val);
		}
		this.centerPanelManagerRef.BringIn(17);
	}

	public void EventTestCrewRecovery(){
		this.performCrewRecoveryTest();
		this.centerPanelManagerRef.BringIn(16);
	}
}
