/*
 * Activates a chosen panel when this object is enabled, unless showOnClose is set. It always
 * deactivates that panel when this object is disabled.
 */
using UnityEngine;

using TouchScript.Gestures;

public class UI_ShowOverlay : MonoBehaviour {
	
	public	UIPanelManager panalManagerRef;
	public UIPanelBase	PanelToActivateRef;
	public bool showOnClose;

	private bool hasStarted;
	
	// Use this for initialization
	void Start () {
		if(!showOnClose){
			updateUI();
		}
		hasStarted = true;
	}
	
	void OnEnable () {
		if(hasStarted && !showOnClose){
			updateUI();
		}
	}
	
	void OnDisable () {
		PanelToActivateRef.gameObject.SetActive(false);
	}
	
	void updateUI(){
		PanelToActivateRef.gameObject.SetActive(true);
	}
	
}
