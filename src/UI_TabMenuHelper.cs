/*
 * Runs one level of a tab menu. Choosing a tab locks the other tabs and slides them to an inactive
 * position, marks the chosen tab active and places a close cross beside it. It can also shift the
 * parent panel so that tab sits at a target height. Closing, from the cross or from a close event
 * of a lower-indexed menu, clears the active tab, hides the cross, restores the parent panel's
 * height and shows the group title again.
 */
using UnityEngine;
using System.Collections.Generic;

using TouchScript.Gestures;

public class UI_TabMenuHelper : MonoBehaviour {
	
	public int 				TabMenuIndex;
	
	public List<GameObject> tabButtons = new List<GameObject>(2);
	public GameObject 		activeTabButton;
	
	public bool 			animeXPos;
	public bool 			animeYPos;
	public Vector3 			activeAnimTarget = Vector3.zero;
	public Vector3 			inActiveAnimeTarget = Vector3.zero;
	
	public bool 			animateParentPanel;
	public UIPanel 			panelParentHolderRef;
	
	public Vector3 			panelActivatedAnimTarget = Vector3.zero;
	private Vector3 		parentPanelStartPos = Vector3.zero;
	
	public UIButton 		crossButtonRef;
	public Vector3 			crossButtonOffset = Vector3.zero;
	
	public SpriteText 		tabGroupTitleRef;
	
	// Use this for initialization
	void Start () {
		// The panel's position is captured before any animation so that closing can return it
		// there.
		if(panelParentHolderRef != null){
			parentPanelStartPos = panelParentHolderRef.transform.position;
		}
		for (int i = 0; i < tabButtons.Count; i += 1) {
			GameObject ibutton 	= tabButtons[i];
			UIPanelTab tab 		= ibutton.transform.GetComponent<UIPanelTab>();
			tab.AddValueChangedDelegate(HandleTabValueChanged);
		}
		EventManager.OnTabMenuClose += HandleOnTabMenuClose;
	}
	
	void OnDestroy () {
		EventManager.OnTabMenuClose -= HandleOnTabMenuClose;
	}
	
	void OnEnable () {
		for (int i = 0; i < tabButtons.Count; i += 1) {
			GameObject ibutton 	= tabButtons[i];
			// On enable with no active tab, every tab snaps straight to the active target on the
			// animated axes; the other axes and z keep their current values.
			float startXVal 	= (animeXPos == true) ? activeAnimTarget.x : ibutton.transform.localPosition.x;
			float startYVal 	= (animeYPos == true) ? activeAnimTarget.y : ibutton.transform.localPosition.y;
			if(activeTabButton == null){
				ibutton.transform.localPosition = new Vector3(startXVal, startYVal, ibutton.transform.localPosition.z);
			}
		}
	}
	
	void HandleOnTabMenuClose (int iA) {
		// A close dispatched by menu level 1 closes level 2 and above, but not level 1 or lower.
		if(TabMenuIndex > iA){
			closeTabMenu();
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void setTabActive(GameObject obj){
		if(tabGroupTitleRef != null){
			tabGroupTitleRef.Hide(true);
		}
		float xVal = (animeXPos == true) ? activeAnimTarget.x : obj.transform.localPosition.x;
		float yVal = (animeYPos == true) ? activeAnimTarget.y : obj.transform.localPosition.y;
		Vector3 animTarg = new Vector3(xVal, yVal, obj.transform.localPosition.z);
		AnimatePosition.Do(obj, EZAnimation.ANIM_MODE.To, animTarg, new EZAnimation.Interpolator(EZAnimation.bounceOut), 0.3f, 0, null, onCompleteActive);
	}
	
	void setTabInActive(GameObject obj){
		float xVal = (animeXPos == true) ? inActiveAnimeTarget.x : obj.transform.localPosition.x;
		float yVal = (animeYPos == true) ? inActiveAnimeTarget.y : obj.transform.localPosition.y;
		Vector3 animTarg = new Vector3(xVal, yVal, obj.transform.localPosition.z);
		AnimatePosition.Do(obj, EZAnimation.ANIM_MODE.To, animTarg, new EZAnimation.Interpolator(EZAnimation.bounceOut), 0.3f, 0, null, onComplete);
	}
	
	public void onCompleteActive(EZAnimation anim){
	}
	
	public void onComplete(EZAnimation anim){
	}
	
	public void animateParentPanelPos(){
		if(animateParentPanel){
			float xVal = panelParentHolderRef.transform.localPosition.x;
			// The panel's new y is the target minus the active tab's local y. For example, a
			// target of 0 with the tab at 120 gives -120.
			float yVal = panelActivatedAnimTarget.y - activeTabButton.transform.localPosition.y;
			Vector3 animTarg = new Vector3(xVal, yVal, panelParentHolderRef.transform.localPosition.z);
			AnimatePosition.Do(panelParentHolderRef.gameObject, EZAnimation.ANIM_MODE.To, animTarg, new EZAnimation.Interpolator(EZAnimation.linear), 0.2f, 0, null, onComplete);
		}
	}
	
	public void animateRestoreParentPanelPos(){
		if(animateParentPanel){
			float xVal = panelParentHolderRef.transform.localPosition.x;
			float yVal = parentPanelStartPos.y;
			Vector3 animTarg = new Vector3(xVal, yVal, panelParentHolderRef.transform.localPosition.z);
			AnimatePosition.Do(panelParentHolderRef.gameObject, EZAnimation.ANIM_MODE.To, animTarg, new EZAnimation.Interpolator(EZAnimation.linear), 0.2f, 0, null, onComplete);
		}
	}
	
	public void showCrossButton(){
		// This vector only adds the cross's own local z on top of the tab's world position plus
		// the offset.
		Vector3 xyOffset = new Vector3(0, 0, crossButtonRef.transform.localPosition.z);
		crossButtonRef.transform.position = activeTabButton.transform.position + crossButtonOffset + xyOffset;
		crossButtonRef.Hide(false);
	}
	
	void closeTabMenu(){
		if(activeTabButton != null){
			UIPanelTab ibutton 	= activeTabButton.transform.GetComponent<UIPanelTab>();
			ibutton.Value 		= false;
			activeTabButton = null;
			if(tabGroupTitleRef != null){
				tabGroupTitleRef.Hide(false);
			}
		}
		crossButtonRef.Hide(true);
		animateRestoreParentPanelPos();
	}
	
	public void EventCloseActiveTab(){
		if(activeTabButton != null){
			closeTabMenu();
			// Only this cross path dispatches the close event, so deeper menus close too. Closes
			// received from the event do not dispatch it again.
			EventManager.instance.DispatchOnTabMenuClose(TabMenuIndex);
		}
	}
	
	void HandleTabValueChanged(IUIObject obj)
    {
		UIPanelTab thisTab 		= obj.transform.GetComponent<UIPanelTab>();
		for (int i = 0; i < tabButtons.Count; i += 1) {
			GameObject ibutton 	= tabButtons[i];
			UIPanelTab tbutton 	= ibutton.transform.GetComponent<UIPanelTab>();
			// Tabs are matched by GameObject name, so the names of the tabs in the list must be
			// unique.
			if(ibutton.name == obj.gameObject.name && tbutton.Value == true){
				activeTabButton = obj.gameObject;
				tbutton.controlIsEnabled 	= false;
				showCrossButton();
				animateParentPanelPos();
				if(tabGroupTitleRef != null){
					tabGroupTitleRef.Hide(true);
				}
			}else if(thisTab.Value == true){
				tbutton.controlIsEnabled 	= false;
				setTabInActive(ibutton);
			}else{
				tbutton.controlIsEnabled 	= true;
				setTabActive(ibutton);
			}
		}
	}
}
