using UnityEngine;

public class UI_menuHomeController : MonoBehaviour {
	
	public SpriteText welcomeMsgRef;
	public UIButton UI_MoreGamesRef;
	public UIButton UI_ActivateBackerBtnRef;
	public UIButton UI_PlayGameRef;
	public UIButton UI_BackerUnlockIconRef;
	public SpriteText locationCompassErrorTxtRef;

	/// <summary>
	/// The handlers are subscribed in Awake so that backer and compass events raised before Start
	/// still reach this menu. OnDestroy unsubscribes them.
	/// </summary>
	void Awake(){
		EventManager.OnBackerDataUpdate += HandleOnBackerDataUpdate; 
		EventManager.OnWindIndicatorDisabled += HandleOnWindIndicatorDisabled;
		EventManager.OnLocationCompassEnabled += HandleOnLocationCompassEnabled;
	}

	void OnDestroy(){
		EventManager.OnBackerDataUpdate -= HandleOnBackerDataUpdate;
		EventManager.OnWindIndicatorDisabled -= HandleOnWindIndicatorDisabled;
		EventManager.OnLocationCompassEnabled -= HandleOnLocationCompassEnabled;
	}
	
	void Start () {
		//Fix backer button Hit area, its a little off.
		UI_ActivateBackerBtnRef.transform.GetComponent<BoxCollider>().size = new Vector3(62.0f,23.0f,0.1f);
		UI_ActivateBackerBtnRef.transform.GetComponent<BoxCollider>().center = new Vector3(-4.6f,0.0f,0);
		this.UpdateUI();
	}

	void HandleOnWindIndicatorDisabled (){
		this.locationCompassErrorTxtRef.Text = "[#FF0000]Please ensure you have\nlocation services enabled\nand your device has a\nbuilt in compass.".ToUpper();
	}

	void HandleOnLocationCompassEnabled (){
			this.UI_PlayGameRef.Hide(false);
			this.locationCompassErrorTxtRef.Hide(true);
		
	}

	void HandleOnBackerDataUpdate (){

		this.UpdateUI();
	}

	void OnEnable(){
		this.UpdateUI();
	}
	
	/// <summary>
	/// Backer state decides the layout. An activated backer with an empty name changes nothing
	/// here, so the activate button keeps whatever state it had before.
	/// </summary>
	void UpdateUI(){
		//Check if player is a Backer.
		//Show the Promo only if hes not.
		this.welcomeMsgRef.Hide(true);

		if(UI_UnlockBackerController.instance.hasBeenActivated()){
			string backerName = UI_UnlockBackerController.instance.getBackerName();

			if(backerName.Length>0){
				this.welcomeMsgRef.Text = ("[#FEBF10]Welcome "+backerName).ToUpper();
				this.welcomeMsgRef.Hide(false);
				this.UI_ActivateBackerBtnRef.Hide(true);
				this.UI_ActivateBackerBtnRef.controlIsEnabled = false;
				this.UI_BackerUnlockIconRef.Hide(true);
			}


		}
		else{
			//Show UI
			this.UI_ActivateBackerBtnRef.Hide(false);
			this.UI_ActivateBackerBtnRef.controlIsEnabled = true;
			this.UI_BackerUnlockIconRef.Hide(false);
		}
		// The More Games button is always hidden and disabled, whatever the backer state.
		this.UI_MoreGamesRef.controlIsEnabled = false;
		this.UI_MoreGamesRef.Hide(true);
	}
	
	public void EventMoreGames(){
	}
	
	public void EventPlayGame(){
		gameController.instance.NewGame();
	}
}
