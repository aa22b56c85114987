/*
 * Writes the build number into the about panel as a dotted version string on first start and on
 * each later enable, and opens external links from its buttons.
 */
using UnityEngine;

public class UI_aboutMenuController : MonoBehaviour {
	public SpriteText versionTxt;
	bool hasStarted;
	void Start () {
		hasStarted = true;
		this.setVersion();
	}
	
	void OnEnable(){
		if(hasStarted){
			this.setVersion();	
		}
	}

	void setVersion(){
		// Generate a more friendly readable version of it.

		int MajorBuildStamp = Mathf.FloorToInt(gameController.gameBuildVersion/10000.0f);
		// Splits the number into pairs of decimal digits. For 10203: major is floor(1.0203) = 1,
		// minor is floor(203/100.0) = 2, patch is 203 - 200 = 3, so it shows 1.2.3.
		int MinorBuildStamp = Mathf.FloorToInt((gameController.gameBuildVersion-(MajorBuildStamp*10000))/100.0f);
		int PatchBuildStamp = gameController.gameBuildVersion-(MajorBuildStamp*10000)-(MinorBuildStamp*100);

		string verString =  "VERSION: "+MajorBuildStamp+"."+MinorBuildStamp+"."+PatchBuildStamp;
		this.versionTxt.Text = verString;
	}

	//UI buttons. 
	public void EventLuanchFacebook(){
		Application.OpenURL("fb://profile/000000000000000");
	}

	public void EventBackerPortal(){
		Application.OpenURL("https://backers.example/users/portal/");
	}
}
