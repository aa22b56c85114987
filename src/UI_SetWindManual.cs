/*
 * Lets the player set the wind direction by touching a compass area. A press or tap shows a ghost
 * wind arrow and a confirm button. Each frame while a finger is down, the touch is projected onto
 * the ground plane to preview an angle, and confirm commits the last previewed angle. Closing the
 * tab menu hides the ghost and the confirm button.
 */
using UnityEngine;

using TouchScript.Gestures;

public class UI_SetWindManual : MonoBehaviour {
	
	public GameObject 	CompassArrowRef;
	public UIButton 	touchAreaRef;
	public UIButton 	confirmWindChangeRef;
	
	private Plane XZPlane;
	private Vector3 touchPos = Vector3.zero;
	private float previewAngle;
	
	// Use this for initialization
	void Start () {
		XZPlane	= new Plane(Vector3.up, Vector3.zero);
		touchAreaRef.AddInputDelegate(HandleTouchAreaInput);
		EventManager.OnTabMenuClose += HandleOnTabMenuClose;
	}
	
	void OnDestroy () {
		EventManager.OnTabMenuClose -= HandleOnTabMenuClose;
	}
	
	void HandleOnTabMenuClose (int iA) {
		windController.instance.showWindDirectionGhost(false);
		touchPos = Vector3.zero;
		confirmWindChangeRef.Hide(true);
		confirmWindChangeRef.spriteText.Hide(true);
		confirmWindChangeRef.gameObject.SetActive(false);
	}
	
	void HandleTouchAreaInput(ref POINTER_INFO ptr)
    {
		bool isDown = false;
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS || ptr.evt == POINTER_INFO.INPUT_EVENT.TAP) {
			windController.instance.showWindDirectionGhost(true);
			confirmWindChangeRef.gameObject.SetActive(true);
			confirmWindChangeRef.Hide(false);
			confirmWindChangeRef.spriteText.Hide(false);
			isDown = true;
		} 
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.DRAG) {
			isDown = true;
		} 
		if(isDown){
			touchPos = ptr.devicePos;
		}else{
			touchPos = Vector3.zero;
		} 
	}
	
	public void EventConfirmWindDirection(){
		confirmWindChangeRef.Hide(true);
		confirmWindChangeRef.spriteText.Hide(true);
		confirmWindChangeRef.gameObject.SetActive(false);
		windController.instance.setWindDirection(previewAngle);
		windController.instance.showWindDirectionGhost(false);
		touchPos = Vector3.zero;
	}
	
	void Update(){
		if(touchPos != Vector3.zero){
			// The device position is in pixels, so dividing by the screen size gives the 0 to 1
			// viewport coordinates that the ray call expects.
			Ray TouchRay = UnityEngine.Camera.main.ViewportPointToRay(new Vector3((touchPos.x/Screen.width), (touchPos.y/Screen.height), 0));
			float rayDistance;
			if (XZPlane.Raycast (TouchRay, out rayDistance)){
				Vector3 point = TouchRay.GetPoint (rayDistance);
				point.Normalize();
				//determin angle
    			Vector3 fwd      = CompassArrowRef.transform.forward;
   				float angle      = Vector3.Angle( fwd, point );
    			Vector3 cross    = Vector3.Cross( fwd, point );
    			// Vector3.Angle is unsigned, so the sign of the cross product's y separates
    			// clockwise from counter-clockwise around the up axis. This gives a range of -180
    			// to 180.
    			if( cross.y < 0 ) {
					angle = -angle;
				}
				previewAngle = angle;
				windController.instance.setWindDirectionGhostPreview(angle);
			}
		}
	}
}
