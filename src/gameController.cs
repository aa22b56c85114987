/*
 * Holds global game state in statics and a static instance. It loads and saves the wind direction
 * through PlayerPrefs, records the build version and switches menu panels. A saved wind direction
 * key is what counts as a saved game, so NewGame offers to continue once any wind change has been
 * saved.
 */
using UnityEngine;
using System.Collections;

public class gameController : MonoBehaviour {
	
	public static gameController instance;
	public UIPanelManager menuPanelManagerRef;
	public static int gameBuildVersion = 10000;
	public static int gameVersion = 10000;
	public static float savedWindDirection = 0f;

	void Awake(){
		instance = this;	
		this.loadGeneralGameData();
		// Runs after loading, so any stored gameVersion is overwritten with the build version.
		this.performVersionUpdateChecks();
	}

	void Start(){
		EventManager.OnWindDirectionChange += HandleOnWindDirectionChange;	
	}

	void OnDestroy(){
		EventManager.OnWindDirectionChange -= HandleOnWindDirectionChange;
	}

	void HandleOnWindDirectionChange (float fA){
		// Each wind change is written at once, which also creates the key that hasGameSaved checks
		// for.
		gameController.savedWindDirection = fA;
		this.saveGeneralGameData();
	}

	//General Prefs, Global.
	public void loadGeneralGameData(){
		if(PlayerPrefs.HasKey("gameVersion")){
			gameController.gameVersion = PlayerPrefs.GetInt("gameVersion");
		}
		else{
			PlayerPrefs.SetInt("gameVersion",gameBuildVersion);
		}
		if(PlayerPrefs.HasKey("savedWindDirection")){
			gameController.savedWindDirection = PlayerPrefs.GetFloat("savedWindDirection");
		}
	}

	public void saveGeneralGameData(){
		PlayerPrefs.SetFloat("savedWindDirection",gameController.savedWindDirection);
	}

	/////////////////
	//Menu change.
	public bool hasGameSaved(){
		if(PlayerPrefs.HasKey("savedWindDirection")){
			return true;
		}
		return false;
	}

	public void NewGame(){
		if(this.hasGameSaved()){
			this.changeMenu(gameController.MenuItems.saveContinue);
		}
		else{
			this.changeMenu(gameController.MenuItems.gameHUD);
			levelController.instance.startLevel();
		}
	}

	public void chooseNewGame(){
		this.changeMenu(gameController.MenuItems.gameHUD);
		levelController.instance.startLevel();
	}

	public void chooseLoadGame(){
		this.changeMenu(gameController.MenuItems.gameHUD);
		levelController.instance.startLevelWithData();
	}

	public void QuitCurrentGame(){
		EventManager.instance.DispatchOnQuitToMainMenu();
		levelController.instance.stopLevel();
		//turn on main panels.
		this.changeMenu(gameController.MenuItems.home);
	}

	/////Global.
	public void performVersionUpdateChecks(){
		gameController.gameVersion = gameController.gameBuildVersion;
		PlayerPrefs.SetInt("gameVersion",gameBuildVersion);
	}

	/// <summary>
	/// The values double as panel indices: home is 0, about is 2, then saveContinue 3, gameHUD 4,
	/// pause 5 and windIndicator 6.
	/// </summary>
	public enum MenuItems {home, about = 2, saveContinue, gameHUD, pause, windIndicator};

	public void changeMenu(MenuItems menuType){
		this.menuPanelManagerRef.BringIn((int)menuType);
	}
	
	public IEnumerator WaitForRTSeconds(float seconds){
		float timeStarted = Time.realtimeSinceStartup;
		while(true){
			// Measures elapsed time with Time.realtimeSinceStartup rather than game time, yielding
			// once per step until the given seconds have passed.
			yield return new WaitForSeconds(0.0f);
			float dt = Time.realtimeSinceStartup - timeStarted;
			if (dt >= seconds) break;
		}
	}
}
