using UnityEngine;

public class webCamController : MonoBehaviour {

	private WebCamTexture webcamTexture;
	string posOffset = "1"; //Change to "2" to have a lined background, Not so good
	// Use this for initialization
	void Start () {
	    webcamTexture = new WebCamTexture();
		this.renderer.material.mainTexture = webcamTexture;
		// The requested size is set after construction. The camera may choose the nearest mode it
		// supports.
		webcamTexture.requestedWidth = 1280;
		webcamTexture.requestedHeight = 720;
		webcamTexture.Play();

		//adjust rotation.
		float videoRotationAngle = webcamTexture.videoRotationAngle;
		// The extra 180° flips the feed. The shader must expose a _Rotation matrix.
		Quaternion quaternion = Quaternion.Euler(0, 0, 180+videoRotationAngle);
		Matrix4x4 rotationMatrix = Matrix4x4.TRS(Vector3.zero,quaternion,Vector3.one);
		this.gameObject.renderer.material.SetMatrix("_Rotation",rotationMatrix);
		this.scaleToScreen();
	}

	void scaleToScreen(){
		Camera cam = Camera.main;
		float distance = cam.nearClipPlane + 1f;
		
		// posOffset multiplies the distance. At "1", the plane sits at distance, matching the
		// frustum size worked out below.
		this.transform.position = cam.transform.position + cam.transform.forward * System.Convert.ToInt16(this.posOffset) * distance;
		
		var frustumHeight = Mathf.Tan(cam.fieldOfView * Mathf.Deg2Rad * 0.5f) * distance * 2;
		var hFactor = 0f; //lower the plane.
		var diff = frustumHeight * hFactor;
		this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y - diff / 2, this.transform.position.z);
		var frustumWidth = 16f/9 * frustumHeight;
		this.transform.localScale = new Vector3(frustumWidth, frustumHeight * (1 - hFactor), 1);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// The camera is stopped on quit, or when this object goes, to release the device.
	/// </summary>
	void OnApplicationQuit(){
		webcamTexture.Stop();
	}

	void OnDestroy(){
		if(webcamTexture != null){
			webcamTexture.Stop();
		}
	}
}
