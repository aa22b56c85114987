using UnityEngine;

using TouchScript.Gestures;

public class UI_WindIndicator : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Closes the indicator in the level first, then switches the menu back to the game HUD.
	/// </summary>
	public void EventCloseWindIndicator(){
		levelController.instance.closeWindIndicator();
		gameController.instance.changeMenu(gameController.MenuItems.gameHUD);
	}
	
	public void EventChangeWindDirection(){
		windController.instance.changeWindDirection();
	}
}
