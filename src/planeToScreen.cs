using UnityEngine;



public class planeToScreen : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		//http://answers.unity3d.com/questions/564241/scale-plane-to-fit-to-camera-view-exact.html
		
		Camera cam = Camera.main;
		// The plane sits one unit beyond the near clip plane.
		float distance = cam.nearClipPlane + 1f;
		
		this.transform.position = cam.transform.position + cam.transform.forward * distance;
		
		// The height is worked out at the plane's distance, so the plane fills the view's height.
		var frustumHeight = Mathf.Tan(cam.fieldOfView * Mathf.Deg2Rad * 0.5f) * distance * 2;
		var hFactor = 0f; //lower the plane.
		var diff = frustumHeight * hFactor;
		this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y - diff / 2, this.transform.position.z);
		// The width assumes a 16:9 aspect ratio, not the camera's actual aspect.
		var frustumWidth = 16f/9 * frustumHeight;
		this.transform.localScale = new Vector3(frustumWidth, frustumHeight * (1 - hFactor), 1);
		
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	void OnGUI(){

		// This builds a debug string of screen size in inches and DPI, but never draws it.
		float ScreenHeight = Screen.height/Screen.dpi;
		string PlaneScaleString = "height: "+ScreenHeight.ToString()+"("+ Screen.height.ToString()+") ";
		float ScreenWidth = Screen.width/Screen.dpi;
		PlaneScaleString = PlaneScaleString+"width: "+ScreenWidth.ToString()+"("+Screen.width.ToString()+") DPI IS:"+Screen.dpi+" MODEL:"+SystemInfo.deviceModel;
	}
}
