/*
 * Fills the melee result panel from diceController once both sides have rolled. The string from
 * getDidMeleeAttackerWin picks the headline, the loser's consequence and which side is coloured as
 * the winner. Each side's line shows its raw roll, followed by roll plus modifier in brackets.
 */
using UnityEngine;

public class UI_meleeAttackResults : MonoBehaviour {
	
	public SpriteText WinTextRef;
	public SpriteText LoserTextActionRef;
	public SpriteText DefenderResultRef;
	public SpriteText AttackerResultRef;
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

		string attackerColor = "[#CA1C15]";
		string defenderColor = "[#CA1C15]";
		string WinningCombatant = diceController.instance.getDidMeleeAttackerWin();

		//Just some display logic.
		int AttackerTotal = diceController.instance.meleeResultAttackerRoll+System.Convert.ToInt16(diceController.instance.meleeResultAttackerModifier);
		// Convert.ToInt16 turns the float modifiers into integers to add to the rolls. An attacker
		// roll of 4 with modifier 2 shows as 4 (6).
		int DefenderTotal = diceController.instance.meleeResultDefenderRoll+System.Convert.ToInt16(diceController.instance.meleeResultDefenderModifier);

		string defenderstring = diceController.instance.meleeResultDefenderRoll.ToString()+" ("+DefenderTotal.ToString()+")";
		string attackerstring = diceController.instance.meleeResultAttackerRoll.ToString()+" ("+AttackerTotal.ToString()+")";

		// getDidMeleeAttackerWin awards attacker 1 against defender 6 to the defender without
		// comparing totals, so the totals are left out of both lines.
		if(diceController.instance.meleeResultAttackerRoll==1 && diceController.instance.meleeResultDefenderRoll==6){
			defenderstring = diceController.instance.meleeResultDefenderRoll.ToString();
			attackerstring = diceController.instance.meleeResultAttackerRoll.ToString();
		}

		// Attacker 6 against defender 1 also shows raw rolls only, though the winner there is
		// still decided by the totals.
		if(diceController.instance.meleeResultAttackerRoll==6 && diceController.instance.meleeResultDefenderRoll==1){
			defenderstring = diceController.instance.meleeResultDefenderRoll.ToString();
			attackerstring = diceController.instance.meleeResultAttackerRoll.ToString();
		}

		if(WinningCombatant=="attacker"){
			attackerColor = "[#58CF00]";
			this.WinTextRef.Text = "ATTACKER WINS";
			this.LoserTextActionRef.Text = "[#FFFFFF]DEFENDER UNCONSCIOUS\nREMOVE 1 SHIELD FROM DEFENDERS SHIP";
		}
		else if(WinningCombatant=="defender"){
			defenderColor = "[#58CF00]";
			this.WinTextRef.Text = "DEFENDER WINS";
			this.LoserTextActionRef.Text = "[#FFFFFF]ATTACKER UNCONSCIOUS";
		}
		else{ //Draw!
			// getDidMeleeAttackerWin returns only "attacker", "defender" or "draw", so this branch
			// is the draw case. Both lines turn grey and lose their totals.
			attackerColor = "[#999999]";
			defenderColor = "[#999999]";
			this.WinTextRef.Text = "DRAW";
			this.LoserTextActionRef.Text = "[#58CF00]NO EFFECT";

			defenderstring = diceController.instance.meleeResultDefenderRoll.ToString();
			attackerstring = diceController.instance.meleeResultAttackerRoll.ToString();


		}

		this.DefenderResultRef.Text = defenderColor+"DEFENDER ROLLED: "+defenderstring;
		this.AttackerResultRef.Text = attackerColor+"ATTACKER ROLLED: "+attackerstring;
	}
}
