/*
 * Syncs the sound toggle with the saved volume each time the pause menu opens. It also resumes to
 * the game HUD, or closes tab menus and quits to home.
 */
using UnityEngine;

public class UI_pauseGameController : MonoBehaviour {

	public UIButton UI_HomeBtnRef;
	public UIStateToggleBtn UI_SoundBtnRef;
	public UIButton UI_MoreGamesRef;	

	void Start () {
		this.updateUI();
	}

	void OnEnable(){
		this.updateUI();
	}

	void updateUI(){
		// A missing key counts as full volume, so the toggle shows state 0 unless a volume below 1
		// was saved.
		float soundVolumeSetting = PlayerPrefs.HasKey("sound") ? PlayerPrefs.GetFloat("sound") : 1.0f;
		
		if(soundVolumeSetting<1.0f){
			UI_SoundBtnRef.SetState(1);
		}
		else{
			UI_SoundBtnRef.SetState(0);
		}
	}

	private void SetupEventSubscriptions(){
	}
	
	private void RemoveEventSubscriptions(){
	}

	//UI button
	public void EventUnPauseGame(){
		gameController.instance.changeMenu(gameController.MenuItems.gameHUD);
	}

	public void EventHomeButton(){
		EventManager.instance.DispatchOnTabMenuClose(-1);
		gameController.instance.QuitCurrentGame();
	}
}
