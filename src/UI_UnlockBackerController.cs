/*
 * Holds the backer account data that unlocks ship types, as a string map saved in PlayerPrefs and
 * reached through a static instance set in Awake. Start reloads the saved keys. If an account is
 * already activated, it posts the user id to the server to refresh the data. The login button
 * instead posts the email, password and game version. A successful reply from either request is
 * parsed by setLocalData, which merges the fields into the map, saves the known keys, shows a
 * welcome line and raises a backer-data-updated event.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using TouchScript.Gestures;

public class UI_UnlockBackerController : MonoBehaviour {
	
	public static UI_UnlockBackerController instance;
	
	public UIButton 		BTNSubmitRef;
	public UIButton 		BTNCreateAccountRef;
	public UITextField 		inputTextRef;
	public UITextField 		inputTextPasswordRef;
	public SpriteText 		labelMsgRef;
	public SpriteText 		labelPWDMsgRef;
	public SpriteText 		errorMsgRef;
	public SpriteText 		successMsgRef;
	
	public Dictionary<string, string> backerDataArray = new Dictionary<string, string>(6);
	
	void Awake () {
		instance = this;
	}

	// Use this for initialization
	void Start () {
		loadLocalData();
		checkForBackerDataUpdate();
		inputTextRef.SetValidationDelegate(HideErrorOnTyping);
		inputTextPasswordRef.SetValidationDelegate(HideErrorOnTyping);
	}
	
	public bool hasBeenActivated(){
		if(backerDataArray.ContainsKey("userid") && backerDataArray.ContainsKey("backername") && backerDataArray["userid"].Length > 0 && backerDataArray["backername"].Length > 0){
			return true;
		}
		return false;
	}
	
	public string getBackerName(){
		if(backerDataArray.ContainsKey("backername") && backerDataArray["backername"].Length > 0){
			return backerDataArray["backername"];
		}
		return string.Empty;
	}
	
	public bool getIsKeyUnlocked(string keyVal){
		// A key counts as unlocked only when its value is exactly the string 1. Missing keys and
		// any other value count as locked.
		if(backerDataArray.ContainsKey(keyVal) && backerDataArray[keyVal] == "1"){
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Runs as the fields' validation hook on each edit, so any typing hides the error line and
	/// leaves the text unchanged.
	/// </summary>
	string HideErrorOnTyping (UITextField field, string text, ref int insertionPoint) {
		errorMsgRef.Hide(true);
		return text;
	}
	
	void Update(){
	}
	
	public void checkForBackerDataUpdate(){
		if(hasBeenActivated()){
			string phpURL = "https://backer-service.example/users/vh/updatebackerdata.php";
			WWWForm form = new WWWForm();
			form.AddField("monkeys", "APP_SECRET_PLACEHOLDER");
			form.AddField("userid", backerDataArray["userid"]);
			WWW www = new WWW(phpURL,form);
			StartCoroutine(WaitForUpdateRequest(www));
		}
	}
	
	IEnumerator WaitForUpdateRequest(WWW www) {
		yield return www;
		if (www.error == null) {
			// A reply of exactly false leaves the stored data as it is.
			if(www.text == "false"){
				//error condition, back data changed
			}else{
				setLocalData(www.text);	
			}
		}
	}

    //user type PHP submit call
	public void processUserLogin(){
		// Hiding submit first stops a second login while one is pending. Error replies and network
		// errors show it again.
		BTNSubmitRef.Hide(true);
		string phpURL = "https://backer-service.example/users/vh/appUserLogin.php";
		WWWForm form = new WWWForm();
		form.AddField("monkeys", "APP_SECRET_PLACEHOLDER");
		form.AddField("email", inputTextRef.Text);
		form.AddField("password", inputTextPasswordRef.Text);
		form.AddField("version", gameController.gameBuildVersion);
		WWW www = new WWW(phpURL,form);
		StartCoroutine(WaitForRequest(www));
	}

	IEnumerator WaitForRequest(WWW www) {
		yield return www;
		//www loaded
		if (www.error == null) {
			string errorStr = "error=";
			string resultStr = www.text;
			try{
				// Error replies take the form error=message, and the text after the first equals
				// sign is shown. A message that contains another equals sign is cut off there.
				if(resultStr.Contains(errorStr)){
					string[] errorPart 	= resultStr.Split(char.Parse("="));
					string errorMsg 	= errorPart[1];
					errorMsgRef.Text 	= ("[#FF0000]"+errorMsg+"").ToUpper();
					errorMsgRef.Hide(false);
					BTNSubmitRef.Hide(false);
				}else{
					//pass the www result to the main model
					setLocalData(www.text);	
					inputTextRef.controlIsEnabled = false;
					inputTextRef.Hide(true);
					inputTextPasswordRef.controlIsEnabled = false;
					inputTextPasswordRef.Hide(true);	
					inputTextPasswordRef.gameObject.SetActive(false);
					BTNSubmitRef.Hide(true);
					BTNCreateAccountRef.Hide(true);
					labelMsgRef.Hide(true);
					labelPWDMsgRef.Hide(true);
				}
			}catch{
			}
		} else {
			// A network error restores the submit button so the player can retry.
			errorMsgRef.Text = ("[#FF0000]Error connecting to server").ToUpper();
			errorMsgRef.Hide(false);
			BTNSubmitRef.Hide(false);
		}   
	}
	
	void setLocalData(string rawstring){
		// Replies are pipe-separated key=value pairs; for example, userid=7|backername=abc|L=1
		// sets three keys. Parts without an equals sign are skipped, later duplicates overwrite
		// earlier ones, and any text after a second equals sign is dropped.
		string[] dataParts = rawstring.Split(char.Parse("|"));
		foreach (string item in dataParts){
			string[] set = item.Split(char.Parse("="));
			if(set.Length < 2){
				continue;
			}
			if(backerDataArray.ContainsKey(set[0])){
				backerDataArray[set[0]] = set[1];
			}else{
				//add it
				backerDataArray.Add(set[0], set[1]);
			}
		}
		// Only these six keys are saved; any other fields stay in the map for this session only.
		if(backerDataArray.ContainsKey("userid")){
			PlayerPrefs.SetString("userid", backerDataArray["userid"]);
		}
		if(backerDataArray.ContainsKey("backername")){
			PlayerPrefs.SetString("backername", backerDataArray["backername"]);
		}
		if(backerDataArray.ContainsKey("F")){
			PlayerPrefs.SetString("F", backerDataArray["F"]);
		}
		if(backerDataArray.ContainsKey("L")){
			PlayerPrefs.SetString("L", backerDataArray["L"]);
		}
		if(backerDataArray.ContainsKey("M")){
			PlayerPrefs.SetString("M", backerDataArray["M"]);
		}
		if(backerDataArray.ContainsKey("B")){
			PlayerPrefs.SetString("B", backerDataArray["B"]);
		}
		
		errorMsgRef.Hide(true);
    	successMsgRef.Text 	= ("Welcome "+backerDataArray["backername"]).ToUpper();
    	successMsgRef.Hide(false);
    	
    	EventManager.instance.DispatchOnBackerDataUpdate();
	}
	
	void loadLocalData (){
		if(PlayerPrefs.HasKey("userid")) {
			string testVar = PlayerPrefs.GetString("userid");
			// Empty saved strings are ignored, so a blank key stays absent and reads as locked or
			// not activated.
			if(testVar != null && testVar.Length > 0){
				backerDataArray["userid"] = testVar;
			}
		}
		if(PlayerPrefs.HasKey("backername")) {
			string testVar = PlayerPrefs.GetString("backername");
			if(testVar != null && testVar.Length > 0){
				backerDataArray["backername"] = testVar;
			}
		}
		if(PlayerPrefs.HasKey("F")) {
			string testVar = PlayerPrefs.GetString("F");
			if(testVar != null && testVar.Length > 0){
				backerDataArray["F"] = testVar;
			}
		}
		if(PlayerPrefs.HasKey("L")) {
			string testVar = PlayerPrefs.GetString("L");
			if(testVar != null && testVar.Length > 0){
				backerDataArray["L"] = testVar;
			}
		}
		if(PlayerPrefs.HasKey("M")) {
			string testVar = PlayerPrefs.GetString("M");
			if(testVar != null && testVar.Length > 0){
				backerDataArray["M"] = testVar;
			}
		}
		if(PlayerPrefs.HasKey("B")) {
			string testVar = PlayerPrefs.GetString("B");
			if(testVar != null && testVar.Length > 0){
				backerDataArray["B"] = testVar;
			}
		}
	}
	
	public void EventProcessUserLogin(){
		// Both fields must be non-empty before any request is sent; otherwise only the error line
		// is shown.
		if(inputTextRef.Text.Length > 0 && inputTextPasswordRef.Text.Length > 0){
			processUserLogin();
		}else{
			errorMsgRef.Text = ("[#FF0000]please enter a valid\nuser email / password").ToUpper();
			errorMsgRef.Hide(false);
		}
    }
	
	public void EventCreateUserAccount(){
		Application.OpenURL("https://www.backer-service.example/users/user.php?method=register");
	}
	
	public void EventCloseBackerMenu(){
		errorMsgRef.Hide(true);
		inputTextRef.Text = string.Empty;
		inputTextPasswordRef.Text = string.Empty;
		successMsgRef.Hide(true);
	}
}
