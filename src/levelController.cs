/*
 * Starts and stops a game through the assigned windController, either fresh or from
 * gameController's saved wind direction, and tracks in gameStarted whether a game is running.
 */
using UnityEngine;

public class levelController : MonoBehaviour {
	
	public static levelController instance;
	public bool gameStarted;
	public windController windControllerRef;

	void Awake(){
		instance = this;
	}
	
	void Start () {
		
	}

	public void startLevel(){
		this.launchWindIndicator();
		this.gameStarted = true;
	}

	public void startLevelWithData(){
		this.launchWindIndicatorWithData();
		this.gameStarted = true;
	}
	
	public void stopLevel(){
		// The flag is cleared before the indicator stops, which is the reverse of the start order.
		this.gameStarted = false;
		this.closeWindIndicator();
	}

	public void launchWindIndicatorWithData(){
		this.windControllerRef.startWindIndicatorWithSavedWind(gameController.savedWindDirection);
	}

	public void launchWindIndicator(){
		this.windControllerRef.startWindIndicator();
	}

	public void closeWindIndicator(){
		this.windControllerRef.stopWindIndicator();
	}
	
	
	void Update () {
		
	}
}
