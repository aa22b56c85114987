/*
 * Drives the in-game HUD. It greys out and disables the wind tab when wind is turned off, and
 * checks that state again on every re-enable after the first Start. It keeps a single subscription
 * to the wind-indicator-disabled event. It passes the pause button's press to the game controller
 * as a change to the pause menu.
 */
using UnityEngine;

using TouchScript.Gestures;

public class UI_GameHUDController : MonoBehaviour {
	
	public UIButton 	puaseButtonRef;	
	public UIPanelTab 	windTabRef;
	
	private bool hasStarted;
	
	void Awake () {
		SetupEventSubscriptions();
	}
	
	// Use this for initialization
	void Start () {
		SetupEventSubscriptions();
		hasStarted = true;
		UpdateUI();
	}
	
	void OnEnable () {
		if(hasStarted){
			UpdateUI();
		}
	}
	
	void UpdateUI(){
		if(windController.windDisabled){
			windTabRef.controlIsEnabled = false;
			windTabRef.SetColor(new Color(windTabRef.color.r, windTabRef.color.g, windTabRef.color.b, .34f));
			windTabRef.spriteText.SetColor(new Color(255, 255, 255, .27f));
			windTabRef.transform.GetComponent<BoxCollider>().enabled = false;
		}
	}

	void SetupEventSubscriptions(){
		// Removing before adding keeps the handler attached only once, even though both Awake and
		// Start call this.
		RemoveEventSubscriptions();
		EventManager.OnWindIndicatorDisabled += HandleOnWindIndicatorDisabled;
	}
	
	void HandleOnWindIndicatorDisabled () {
	}
	
	
	void RemoveEventSubscriptions () { 
		EventManager.OnWindIndicatorDisabled -= HandleOnWindIndicatorDisabled;
	}
	
	void OnDestroy () {
		RemoveEventSubscriptions();
	}
	
	//Event Buttons
	
	public void EventPauseGame(){
		gameController.instance.changeMenu(gameController.MenuItems.pause);
	}
	
}
