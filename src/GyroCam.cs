/*
 * Turns the camera into a gyroscope-driven view that orbits the scene origin, and rotates a
 * compass arrow toward north. Start turns on location, compass and gyro, then builds a proxy
 * object under a parent rotated (90,180,0) so that device attitude maps into scene axes. A
 * coroutine waits for the location service and reports success or failure through
 * EventManager.instance. Update copies the proxy's rotation to the camera, then combines a gravity
 * tilt term, the compass heading and the camera's angle around the origin into one rotation for
 * the arrow.
 */
using UnityEngine;
using System.Collections;

public class GyroCam : MonoBehaviour
{
    public GameObject CompassArrowRef;

    private Gyroscope gyro;
    private float angleFromSceneNorth;
    private GameObject cameraProxy;
    public float locationBearing;

    private Compass myCompass;
    private bool hasCompassLocation;
    public void Start()
    {
        // Unity's location service is started with 1 m desired accuracy and a 1 m update distance.
        Input.location.Start(1f,1f);
    
        //myCompass Start
        myCompass = Input.compass;
        myCompass.enabled = true;

        cameraProxy = new GameObject("cameraProxy");
        GameObject gyroParent = new GameObject("GyroCamParent");
        gyroParent.transform.position = cameraProxy.transform.position;
        cameraProxy.transform.parent = gyroParent.transform;
        gyro = Input.gyro;
        gyro.enabled = true;
        gyroParent.transform.eulerAngles = new Vector3(90, 180, 0);

        // The coroutine is started by its string name.
        StartCoroutine("InitialiseLocation");
        
    }

    

    IEnumerator InitialiseLocation()
    {
        // Counts the remaining seconds. It drops by one after each 1-second wait, so there are at
        // most 20 polls.
        float maxWait = 20f;
        // Check if the user has location service enabled.
        if (!Input.location.isEnabledByUser)
        {
            // Without location services there is nothing to wait for.
            EventManager.instance.DispatchOnWindIndicatorDisabled();
            yield break;
        }
        // Wait until service initializes
        while (Input.location.status == LocationServiceStatus.Initializing && maxWait > 0)
        {
            yield return new WaitForSeconds(1f);
            maxWait--;
        }

        // Service didn't initialize in 20 seconds
        if (maxWait < 1)
        {
            EventManager.instance.DispatchOnWindIndicatorDisabled();
            yield break;
        }
        

        // Connection has failed
        if (Input.location.status == LocationServiceStatus.Failed)
        {
            EventManager.instance.DispatchOnWindIndicatorDisabled();
            yield break;
        }
        else
        {
            // Setting the flag stops Update from polling the compass and dispatching the enabled
            // event again.
            hasCompassLocation = true;
            EventManager.instance.DispatchOnLocationCompassEnabled();
        }
    }

    IEnumerator CheckCompassSupport()
    {
        yield return new WaitForSeconds(0.2f);
        if (myCompass.enabled)
        {
            hasCompassLocation = true;
            EventManager.instance.DispatchOnLocationCompassEnabled();
        }
        else
            EventManager.instance.DispatchOnWindIndicatorDisabled();
    }
    //NOTE trueHeading is offset by city/state
    public void Update()
    {
        // Until a location or compass has been confirmed, every frame checks whether the compass
        // is enabled and dispatches the enabled event once, when the flag flips.
        if (!hasCompassLocation)
        {
            if (myCompass != null && myCompass.enabled)
            {
                hasCompassLocation = true;
                EventManager.instance.DispatchOnLocationCompassEnabled();
            }
        }

        // The camera is moved only while the camera component attached to this GameObject is
        // enabled.
        if (camera.enabled)
        {
            // Convert the rotation reported by the device from right-handed to left-handed.
            Quaternion deviceRotation = new Quaternion(gyro.attitude.x, gyro.attitude.y, gyro.attitude.z, gyro.attitude.w);
            // The quaternion (0,0,1,0) is a 180° turn about z. Multiplying on the right applies
            // that turn in the device's own frame.
            Quaternion eliminateRotation = new Quaternion(0, 0, 1, 0);

            cameraProxy.transform.localRotation = deviceRotation * eliminateRotation;

            // The proxy's world rotation includes the parent's (90,180,0) rotation, so the camera
            // gets the attitude already mapped into scene axes.
            transform.rotation = cameraProxy.transform.rotation;
            // This places the camera 0.2 units behind the origin along its own forward, so it
            // always looks at the origin from a small orbit.
            transform.position = transform.forward * -.2f;

            // Compass for North 
            Vector3 fromTarget = new Vector3(transform.position.x, 0, transform.position.z);

            // reference vector is up cross forward
            Vector3 crossRef = Vector3.Cross(Vector3.up, Vector3.forward);
            // The negated horizontal position points from the camera toward the origin.
            // Vector3.Angle gives its unsigned angle to scene forward, from 0 to 180.
            angleFromSceneNorth = Vector3.Angle(-fromTarget, Vector3.forward);
            // crossRef is (1,0,0), so the sign depends on whether that direction points toward +x.
            // For example, a camera at (-0.2,0,0) gives an angle of 90 and a sign of +1, so +90. A
            // dot product of exactly 0 takes -1.
            float dot = Vector3.Dot(-fromTarget, crossRef) > 0 ? 1 : -1;
                
            angleFromSceneNorth = dot * angleFromSceneNorth;



            //Gravity readings
            float compassNormalized = 0f;
            //for upright, barely dips
            if (Mathf.Abs(Input.gyro.gravity.y) >= 0.1f)
            {
                // If |gravity.y| is below 0.1 the tilt term stays 0. With gravity.y below 0 the
                // term is gravity.x×90, so gravity.x 0.5 gives 45.
                if (Input.gyro.gravity.y < 0)
                {
                    compassNormalized = Input.gyro.gravity.x * 90;
                }
                else
                {
                    // With gravity.y at or above 0.1, the term is offset by ±180. For example,
                    // gravity.x 0.5 gives -180-45 = -225, and gravity.x -0.5 gives 180+45 = 225.
                    if (Input.gyro.gravity.x > 0)
                        compassNormalized = (-180) - (Input.gyro.gravity.x * 90);
                    else
                        compassNormalized = 180 - (Input.gyro.gravity.x * 90);
                }
            }

            // The arrow is rotated about world up by tilt minus true heading plus scene angle. For
            // example, 45 - 90 + 30 gives -15°.
            Quaternion compassRotation = Quaternion.AngleAxis(compassNormalized - Input.compass.trueHeading + angleFromSceneNorth, Vector3.up);
            CompassArrowRef.transform.rotation = compassRotation;
        }
    }




    public void OnGUI(){
    }
}
