/*
 * Checks the dice result panels by tapping controller events, waiting, and reading the rendered
 * screen lines. It covers the number of dice and their total, the direction arrow and distance,
 * melee rolls with slider modifiers, the hit-location flash and bounce for two ship types, and the
 * crew recovery bands. One theory sets the controller's melee fields directly to reach fixed
 * outcomes.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

namespace Tests {
	public class DiceTests : SceneTest {

		/// <summary>
		/// Reads the number between the first pair of double quotes in an element's screen line. A
		/// line such as die2 text "5" splits on quotes into die2 text, 5 and an empty part, which
		/// gives 5.
		/// </summary>
		static int Shown(string screen, string name) { return int.Parse(Line(screen, name).Split('"')[1]); }

		[Fact]
		public void J11_DicePanelShowsTheChosenNumberOfDiceAndTheirTotal() {
			string screen = Start("wait 0.1", "tap diceController EventRollDistanceByDiceNumber");
			Assert.Contains("centerPanelManager: 17 UI_diceNumberResultsController", screen);
			Assert.Equal("diceTotal text \"TOTAL: 0\"", Line(screen, "diceTotal"));
			Assert.Null(Line(screen, "die1"));
			string[] counts = { "ONE", "TWO", "THREE", "FOUR", "FIVE", "SIX" };
			// Each pass picks n dice, rolls, and waits for the roll to settle. Dice numbered above
			// n must be off screen, and the total must equal the sum of the dice shown.
			for (int n = 1; n <= 6; n++) {
				screen = Run("tap diceController EventRollDefineDiceNumber" + counts[n - 1], "tap diceController EventRollDistanceByDiceNumber", "wait 1.5");
				int total = 0;
				for (int i = 1; i <= 6; i++) {
					if (i > n) {
						Assert.Null(Line(screen, "die" + i));
						continue;
					}
					Assert.InRange(Shown(screen, "die" + i), 1, 6);
					Assert.Equal(new Vector3(1, 1, 0), Find("die" + i).transform.localScale);
					total += Shown(screen, "die" + i);
				}
				Assert.Equal("diceTotal text \"TOTAL: " + total + "\"", Line(screen, "diceTotal"));
			}
		}

		[Fact]
		public void J12_DirectionArrowAndDistance() {
			string screen = Start("wait 0.1", Play, "tap diceController EventGetRandomDirectionDistance");
			Assert.Contains("centerPanelManager: 15 UI_diceDireectionDistanceResult", screen);
			Assert.InRange(Shown(screen, "distanceNumber"), 1, 6);
			Assert.True(Find("directionIndicator").activeSelf);
			// The arrow's yaw must match the direction the controller rolled.
			SameAngle(diceController.instance.getDirectionResults(), Yaw("directionIndicator"));
			Run("tap diceController EventHideDirectionArrow");
			Assert.False(Find("directionIndicator").activeSelf);
			// Closing the tab after a new roll must also hide the arrow.
			Run("tap diceController EventGetRandomDirectionDistance", "tab diceTab", "tap UI_TabMenuHelper EventCloseActiveTab");
			Assert.False(Find("directionIndicator").activeSelf);
		}

		[Fact]
		public void J13_MeleeSlidersSetModifiersAndBothRollsBringTheResult() {
			string screen = Start("wait 0.1", Play);
			Assert.Null(Line(screen, "attackerSlider"));
			// The sliders snap to steps of 0.1, and each step away from 0.5 is one point of
			// modifier. So 0.83 lands on 0.80, a modifier of 3, and 0.27 lands on 0.30, a modifier
			// of -2.
			screen = Run("tab meleeTab", "drag attacker 0.83", "drag defender 0.27");
			Assert.Equal("attackerReading text \"&3\"", Line(screen, "attackerReading"));
			Assert.EndsWith("value=0.80", Line(screen, "attackerSlider"));
			Assert.Equal("defenderReading text \"-2\"", Line(screen, "defenderReading"));
			Assert.EndsWith("value=0.30", Line(screen, "defenderSlider"));
			// Once one side rolls, its button hides and its slider locks; the result panel waits
			// for both rolls.
			screen = Run("tap attacker EventRollButton");
			Assert.Null(Line(screen, "attackerRollButton"));
			Assert.Contains("disabled", Line(screen, "attackerSlider"));
			Assert.DoesNotContain("centerPanelManager: 8", screen);

			screen = Run("tap defender EventRollButton");
			Assert.Contains("centerPanelManager: 8 UI_meleeAttackResults", screen);
			int a = int.Parse(Regex.Match(Line(screen, "attackerResult"), @"ROLLED: (\d)").Groups[1].Value);
			int d = int.Parse(Regex.Match(Line(screen, "defenderResult"), @"ROLLED: (\d)").Groups[1].Value);
			// Mirrors the rule under these modifiers. A 1 against a 6 goes to the defender;
			// otherwise the attacker wins when a + 3 > d - 2. A tie cannot occur here, because the
			// smallest attacker total (4) meets the largest defender total (4) only at a = 1, d =
			// 6.
			string winner = a == 1 && d == 6 ? "DEFENDER WINS" : a + 3 > d - 2 ? "ATTACKER WINS" : "DEFENDER WINS";
			Assert.Equal("winText text \"" + winner + "\"", Line(screen, "winText"));

			// Closing and reopening the tab resets the sliders to 0.50 and shows both roll buttons
			// again.
			screen = Run("tap UI_TabMenuHelper EventCloseActiveTab", "tab meleeTab");
			Assert.Equal("attackerReading text \"0\"", Line(screen, "attackerReading"));
			Assert.Equal("attackerSlider UISlider value=0.50", Line(screen, "attackerSlider"));
			Assert.NotNull(Line(screen, "defenderRollButton"));
			screen = Run("tap attacker EventRollButton", "tap defender EventRollButton");
			Assert.Contains("centerPanelManager: 8 UI_meleeAttackResults", screen);
			Assert.Contains("DEFENDER ROLLED: " + diceController.instance.meleeResultDefenderRoll, Line(screen, "defenderResult"));
		}

		[Theory]
		[InlineData(5, 3, 6, -2, "ATTACKER WINS", "[#FFFFFF]DEFENDER UNCONSCIOUS\\nREMOVE 1 SHIELD FROM DEFENDERS SHIP", "[#58CF00]ATTACKER ROLLED: 5 (8)", "[#CA1C15]DEFENDER ROLLED: 6 (4)")]
		[InlineData(2, 0, 5, 0, "DEFENDER WINS", "[#FFFFFF]ATTACKER UNCONSCIOUS", "[#CA1C15]ATTACKER ROLLED: 2 (2)", "[#58CF00]DEFENDER ROLLED: 5 (5)")]
		[InlineData(3, 1, 4, 0, "DRAW", "[#58CF00]NO EFFECT", "[#999999]ATTACKER ROLLED: 3", "[#999999]DEFENDER ROLLED: 4")]
		[InlineData(1, 5, 6, 0, "DEFENDER WINS", "[#FFFFFF]ATTACKER UNCONSCIOUS", "[#CA1C15]ATTACKER ROLLED: 1", "[#58CF00]DEFENDER ROLLED: 6")]
		[InlineData(1, 5, 6, -3, "DEFENDER WINS", "[#FFFFFF]ATTACKER UNCONSCIOUS", "[#CA1C15]ATTACKER ROLLED: 1", "[#58CF00]DEFENDER ROLLED: 6")]
		public void MeleeOutcomes(int attack, int attackMod, int defend, int defendMod, string winner, string loser, string attacker, string defender) {
			Start("wait 0.1");
			diceController dice = diceController.instance;
			// Fixed rolls and modifiers are judged without rolling. In the first row 5+3 = 8 beats
			// 6-2 = 4, and in the second 2 loses to 5. In the third, 3+1 = 4 against 4 is a draw
			// shown in grey without totals. In the last two, a 1 against a 6 loses, whether the
			// totals are 6 against 6 or 6 against 3.
			dice.meleeResultAttackerRoll = attack;
			dice.meleeResultAttackerModifier = attackMod;
			dice.meleeResultDefenderRoll = defend;
			dice.meleeResultDefenderModifier = defendMod;
			string screen = Run("tap diceController determineMeleeAttackResults");
			Assert.Equal("winText text \"" + winner + "\"", Line(screen, "winText"));
			Assert.Equal("loserAction text \"" + loser + "\"", Line(screen, "loserAction"));
			Assert.Equal("attackerResult text \"" + attacker + "\"", Line(screen, "attackerResult"));
			Assert.Equal("defenderResult text \"" + defender + "\"", Line(screen, "defenderResult"));
		}

		[Theory]
		[InlineData("EventGetRandomHitLongship", "10 UI_HitResults_Longship", "longship")]
		[InlineData("EventGetRandomHitFaering", "9 UI_HitResults_Faering", "faering")]
		public void J14_HitLocationsFlashThenTheResultShowsWithABounceAndReRollsAgain(string method, string panel, string prefix) {
			string screen = Start("wait 0.1", "tap diceController " + method, "wait 0.5");
			Assert.Contains("centerPanelManager: " + panel, screen);
			// Half a second in, exactly one of the six locations is lit and no result is shown
			// yet.
			Assert.Equal(1, Enumerable.Range(1, 6).Count(i => Line(screen, prefix + "Location" + i) != null));
			Assert.Null(Line(screen, prefix + "Result"));
			// Polls in 0.05 s steps, up to 60 times or 3 s in all, until the result line appears.
			for (int i = 0; i < 60 && Line(screen, prefix + "Result") == null; i++) screen = Run("wait 0.05");
			// The fourth space-separated token of a line like longshipResult text "RESULT: 4" is
			// 4", which becomes 4 once the quote is trimmed.
			int n = int.Parse(Line(screen, prefix + "Result").Split(' ')[3].TrimEnd('"'));
			Assert.InRange(n, 1, 6);
			for (int i = 1; i <= 6; i++) Assert.Equal(i == n, Line(screen, prefix + "Location" + i) != null);
			// The chosen location is scaled up for the bounce and must be back at scale one after
			// a further second.
			Assert.True(Find(prefix + "Location" + n).transform.localScale.x > 1);
			Assert.NotNull(Line(screen, prefix + "ReRollButton"));
			Run("wait 1");
			Assert.Equal(Vector3.one, Find(prefix + "Location" + n).transform.localScale);

			screen = Run("tap " + prefix + "ReRollButton", "wait 0.5");
			Assert.Null(Line(screen, prefix + "Result"));
			for (int i = 0; i < 60 && Line(screen, prefix + "Result") == null; i++) screen = Run("wait 0.05");
			Assert.Equal(prefix + "Result text \"RESULT: " + diceController.instance.getRollResults() + "\"", Line(screen, prefix + "Result"));
		}

		[Fact]
		public void J15_CrewRecoveryBands() {
			Start("wait 0.1");
			HashSet<string> seen = new HashSet<string>();
			string[] icons = { "deadIcon", "unconsciousIcon", "revivedIcon" };
			string[] titles = { "CREW MEMBER DIED", "CREW MEMBER REMAINS UNCONSIOUS", "CREW MEMBER RECOVERED" };
			// Taps up to 200 times, until each of the three bands has shown at least once.
			for (int i = 0; i < 200 && seen.Count < 3; i++) {
				string screen = Run("tap diceController EventTestCrewRecovery");
				Assert.Contains("centerPanelManager: 16 UI_RecoverResultsController", screen);
				// Integer division puts rolls 1-2 in band 0 (died), 3-4 in band 1 (unconscious)
				// and 5-6 in band 2 (recovered). For example, a roll of 4 gives 3 / 2 = 1.
				int band = (diceController.instance.getRollResults() - 1) / 2;
				Assert.Equal("recoveryTitle text \"" + titles[band] + "\"", Line(screen, "recoveryTitle"));
				for (int k = 0; k < 3; k++) Assert.Equal(k == band, Line(screen, icons[k]) != null);
				seen.Add(icons[band]);
			}
			Assert.Equal(3, seen.Count);
		}
	}
}
