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

	/// <summary>
	/// The wind indicator starts before gameStarted is set. stopLevel clears the flag first, then
	/// closes the indicator.
	/// </summary>
	public void startLevel(){
		this.luanchWindIndicator();
		this.gameStarted = true;
	}

	public void startLevelWithData(){
		this.luanchWindIndicatorWithData();
		this.gameStarted = true;
	}
	
	public void stopLevel(){
		this.gameStarted = false;
		this.closeWindIndicator();
	}

	public void luanchWindIndicatorWithData(){
		this.windControllerRef.startWindIndicatorWithSavedWind(gameController.savedWindDirection);
	}

	public void luanchWindIndicator(){
		this.windControllerRef.startWindIndicator();
	}

	public void closeWindIndicator(){
		this.windControllerRef.stopWindIndicator();
	}
	
	
	void Update () {
		
	}
}
