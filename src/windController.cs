/*
 * Holds the current wind heading in windLocation, in degrees about the up axis, and sets it either
 * randomly or from a given value. After each change it rotates the pointer object to match and
 * broadcasts the heading through EventManager.DispatchOnWindDirectionChange for other listeners.
 * Changes made through setWindDirection or changeWindDirection animate the pointer. The start
 * methods snap it at once. Visibility requests go through showWindIndicator, which also dispatches
 * the hide event so the wind display can follow.
 */
using UnityEngine;

public class windController : MonoBehaviour
{

	/// <summary>
	/// Static, so it is shared by every instance. Once the disabled event sets it,
	/// showWindIndicator no longer toggles the pointer or dispatches.
	/// </summary>
	static public bool windDisabled;
	public UIPanelManager centerPanelManagerRef;
	public GameObject windIndicatorCameraPlaneRef;
	public GameObject windDirectionPointerRef;
	public GameObject windDirectionGhostRef;
	/// <summary>
	/// Heading in degrees. Random picks fall in the range 0 to 360.
	/// </summary>
	public float windLocation;
	private bool windTestChangeResult;

	public static windController instance = null;

	void Awake ()
	{
		// Each Awake overwrites the static reference, so the last one wins.
		instance = this;
		EventManager.OnWindIndicatorDisabled += HandleOnWindIndicatorDisabled;
	}

	void Start ()
	{
		windDirectionGhostRef.gameObject.SetActive(false);
		EventManager.OnTabMenuClose += HandleOnTabMenuClose;
	}

	void OnDestroy ()
	{
		EventManager.OnWindIndicatorDisabled -= HandleOnWindIndicatorDisabled;
		EventManager.OnTabMenuClose -= HandleOnTabMenuClose;
	}

	void HandleOnWindIndicatorDisabled ()
	{
		windDisabled = true;
	}

	void HandleOnTabMenuClose (int iA)
	{
		// Only closing tab index 0 or below re-shows the indicator.
		if(iA <= 0)
		{
			showWindIndicator(true);
		}
	}

	void Update ()
	{
	}

	public void testWindChange ()
	{
		// About half of all calls change direction. The outcome is kept for getDidWindTestSucceed.
		if (Random.value < 0.5f)
		{
			windTestChangeResult = true;
			changeWindDirection();
		}
		else
		{
			windTestChangeResult = false;
			animateWindChangeFailed();
		}
	}

	public bool getDidWindTestSucceed ()
	{
		return windTestChangeResult;
	}

	public void showWindDirectionGhost (bool show)
	{
		windDirectionGhostRef.gameObject.SetActive(show);
	}

	public void showWindIndicator (bool show)
	{
		if(!windDisabled)
		{
			windDirectionPointerRef.transform.gameObject.SetActive(show);
			EventManager.instance.DispatchOnWindIndicatorHide(show);
		}
	}

	public void setWindDirectionGhostPreview (float angle)
	{
		windDirectionGhostRef.transform.localRotation = Quaternion.AngleAxis(angle, Vector3.up);
	}

	public void setWindDirection (float angle)
	{
		windLocation = angle;
		animateWindChanged();
		EventManager.instance.DispatchOnWindDirectionChange(windLocation);
	}

	public void changeWindDirection()
	{
		windLocation = Random.Range(0f, 360f);
		animateWindChanged();
		EventManager.instance.DispatchOnWindDirectionChange(windLocation);
	}

	public void animateWindChanged ()
	{
		Quaternion angleTargetRot = Quaternion.AngleAxis(windLocation, Vector3.up);
		// Stops any running pointer tween first, so two rotations do not run at once.
		// onCompleteChange then snaps to the exact angle after the elastic overshoot.
		EZAnimator.instance.Stop(windDirectionPointerRef);
		AnimateRotation.Do(windDirectionPointerRef, EZAnimation.ANIM_MODE.To, angleTargetRot.eulerAngles, EZAnimation.elasticOut, 1f, 0f, null, onCompleteChange);
	}

	public void animateWindChangeFailed ()
	{
	}

	public void onCompleteChange (EZAnimation anim)
	{
		updateWindIndicator();
	}

	private void updateWindIndicator ()
	{
		windDirectionPointerRef.transform.localRotation = Quaternion.AngleAxis(windLocation, Vector3.up);
	}

	public void startWindIndicator ()
	{
		windIndicatorCameraPlaneRef.renderer.enabled = true;
		// Unlike changeWindDirection, this sets the rotation instantly with no animation.
		windLocation = Random.Range(0f, 360f);
		updateWindIndicator();
		EventManager.instance.DispatchOnWindDirectionChange(windLocation);
	}

	public void startWindIndicatorWithSavedWind (float windDir)
	{
		windIndicatorCameraPlaneRef.renderer.enabled = true;
		windLocation = windDir;
		updateWindIndicator();
		EventManager.instance.DispatchOnWindDirectionChange(windLocation);
	}

	public void stopWindIndicator ()
	{
		windIndicatorCameraPlaneRef.renderer.enabled = false;
	}

	public void EventTestWindChange ()
	{
		testWindChange();
		// The test result is already stored before panel 13 is brought in.
		centerPanelManagerRef.BringIn(13);
	}

	public void EventChangeWindDirection ()
	{
		changeWindDirection();
	}

	public void EventHideWind ()
	{
		showWindIndicator(false);
	}

}
