/*
 * Refreshes the four ship-type tabs whenever the panel is enabled after its first Start. Each tab
 * is enabled or greyed out according to whether its one-letter key is unlocked in the backer data.
 * If no backer account is activated, the center panel manager also brings in a fixed panel.
 */
using UnityEngine;

using TouchScript.Gestures;

public class UI_ShipTypesTabController : MonoBehaviour {
	
	public UIPanelManager 	centerPanelManagerRef;
	
	public UIPanelTab 		UI_busseRef;
	public UIPanelTab 		UI_lonshipRef;
	public UIPanelTab 		UI_merchantRef;
	public UIPanelTab 		UI_faeringRef;
	
	private bool hasStarted;
	
	// Use this for initialization
	void Start () {
		hasStarted = true;
		updateUI();
	}
	
	void OnEnable () {
		if(hasStarted){
			updateUI();
		}
	}
	
	void updateUI(){
		bool busseIsUnlocked = UI_UnlockBackerController.instance.getIsKeyUnlocked("B");
		enableTabButton(UI_busseRef, busseIsUnlocked);
		
		bool longshipIsUnlocked = UI_UnlockBackerController.instance.getIsKeyUnlocked("L");
		enableTabButton(UI_lonshipRef, longshipIsUnlocked);
		
		bool merchantIsUnlocked = UI_UnlockBackerController.instance.getIsKeyUnlocked("M");
		enableTabButton(UI_merchantRef, merchantIsUnlocked);
		
		bool faeringIsUnlocked = UI_UnlockBackerController.instance.getIsKeyUnlocked("F");
		enableTabButton(UI_faeringRef, faeringIsUnlocked);
		
		if(!UI_UnlockBackerController.instance.hasBeenActivated()){
			centerPanelManagerRef.BringIn(18);
		}
	}
	
	/// <summary>
	/// Disabling also turns off the box collider so the tab ignores touches. It fades the tab to
	/// 0.3 alpha and its label to 0.25, keeping their RGB values.
	/// </summary>
	void enableTabButton(UIPanelTab tab, bool enable){
		tab.controlIsEnabled = enable;
		tab.transform.GetComponent<BoxCollider>().enabled = enable;
		//player tab button
		float alpha = (enable == true) ? 1 : .3f;
		tab.SetColor(new Color(tab.color.r, tab.color.g, tab.color.b, alpha));
		float textAlpha = (enable == true) ? 1 : .25f;
		tab.spriteText.SetColor(new Color(tab.spriteText.color.r, tab.spriteText.color.g, tab.spriteText.color.b, textAlpha));
	}
	
}
