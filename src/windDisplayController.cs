/*
 * Spawns a few wind animation objects under a "WindsHolder" child, scatters and tilts them, and
 * staggers their playback. Update keeps them replaying. It subscribes in Awake to two EventManager
 * events. A direction change turns the base circle and holder toward the new heading, with a scale
 * pulse. A hide or show event toggles the wind objects and the circle. Each tween's completion
 * callback snaps the final transform to its target. The scale-up callback starts the shrink-back
 * tween.
 */
using UnityEngine;
using System.Collections.Generic;

public class windDisplayController : MonoBehaviour
{
	public GameObject directionPointerRef; //wind directional pointer
	public GameObject ghostWindPointerRef;
	public GameObject WindDirectionPointerRef;
	public GameObject WindAnimationsPrefab;
	public GameObject WindBaseCircleRef;

	Transform windHolderRef;
	bool hasStarted = false;
	/// <summary>
	/// The initial capacity is 20, but Start adds only windCount objects.
	/// </summary>
	List<GameObject> activeWindObjects = new List<GameObject>(20);
	int windCount = 5;
	float angleRange = 60f;
	float xPosRange = 1f;
	float zPosRangeMult = 3f;
	float scaleFactor = 0.02f;
	float worldScaleMult = 0.2f;
	
	Quaternion targetRotation = Quaternion.identity;
	/// <summary>
	/// Set while the indicator is hidden. It stops Update from replaying the animations.
	/// </summary>
	bool displayDisable;


	void Awake ()
	{
		setupEventSubscriptions();
	}
	
	// Use this for initialization
	void Start () 
	{
		hasStarted = true;
		// Every spawned wind is parented here, so rotating or scaling this transform moves them
		// all together.
		windHolderRef = transform.FindChild("WindsHolder");
		for (int i = 0; i < windCount; i++)
		{
			GameObject newWind = (GameObject)Instantiate(WindAnimationsPrefab, Vector3.zero, Quaternion.identity);
			newWind.transform.parent = windHolderRef;
			
			//uvanimation setup
			SkinnedMeshRenderer meshRendRef = newWind.transform.FindChild("Wind001").GetComponent<SkinnedMeshRenderer>();
			// Each wind gets its own mesh copy, so the UV shift below changes only this instance
			// and not every user of the shared mesh.
			Mesh mesh = (Mesh) Instantiate(meshRendRef.sharedMesh);
			meshRendRef.sharedMesh = mesh;

			Vector2[] uv = mesh.uv;
			int j = 0;
			// The same random offset, from 0 to 1, is added to the v coordinate of every UV, which
			// desyncs the texture scroll between instances.
			float randOffset = Random.Range(0f, 1f);
			while (j < uv.Length)
			{
				uv[j] = new Vector2(uv[j].x, uv[j].y + randOffset);
				j++;
			}
			
			mesh.uv = uv;
			
			//positioning
			setupWindObject(newWind);
			startAnimationWithOffset(newWind, i);
			
			activeWindObjects.Add(newWind);
		}
		// Scales the whole display to 0.2. The pointer gets 0.15 and the ghost pointer 0.2.
		transform.localScale = Vector3.one * worldScaleMult;
		directionPointerRef.transform.localScale = Vector3.one * (worldScaleMult * 0.75f);
		ghostWindPointerRef.transform.localScale = Vector3.one * worldScaleMult;
	}

	
	void startAnimationWithOffset (GameObject windObj, int i)
	{
		float clipLength = windObj.animation["Take 001"].length;
		// Playback speed falls between 0.5 and 1.0.
		windObj.animation["Take 001"].speed = 0.75f + Random.Range(-0.25f, 0.25f);
		// Starting times are spread evenly through the clip. With clip length L and windCount 5,
		// object i starts at L/5*i. For example, L = 2 gives 0, 0.4, 0.8, 1.2 and 1.6 seconds.
		windObj.animation["Take 001"].time = (clipLength / windCount) * i;
		windObj.animation.Play();
	}
	
	void OnEnable ()
	{
		if(hasStarted)
		{
		}
	}

	void OnDisable ()
	{
	}

	void setupWindObject (GameObject wind)
	{
		float halfAngleRange = angleRange * 0.5f;
		float angle = Random.Range(-halfAngleRange, halfAngleRange);
		
		float halfXRange = xPosRange * 0.5f;
		// The angle maps to a range of 0 to 1. The x position then runs opposite to it: angle -30
		// gives x 0.5, angle 0 gives x 0, and angle 30 gives x -0.5.
		float percentage = (angle + halfAngleRange) / angleRange;
		float xPos = halfXRange - (xPosRange * percentage);
		
		float halfZRange = halfXRange * zPosRangeMult;
		// z falls in the range -1.5 to 1.5. After scaleFactor 0.02, x stays within ±0.01 and z
		// within ±0.03.
		float zPos = Random.Range(-halfZRange, halfZRange);
		
		wind.transform.localPosition = new Vector3(xPos * scaleFactor, 0f, zPos * scaleFactor);
		wind.transform.localRotation = Quaternion.AngleAxis(angle, Vector3.forward); //z wind angle
	}

	void setupEventSubscriptions ()
	{
		EventManager.OnWindDirectionChange += HandleOnWindDirectionChange;
		EventManager.OnWindIndicatorHide += HandleOnWindIndicatorHide;
	}

	void OnDestroy ()
	{
		EventManager.OnWindDirectionChange -= HandleOnWindDirectionChange;
		EventManager.OnWindIndicatorHide -= HandleOnWindIndicatorHide;
	}

	void HandleOnWindIndicatorHide (bool activate)
	{
		displayDisable = !activate;
		for (int i = 0; i < activeWindObjects.Count; i++)
		{
			activeWindObjects[i].SetActive(activate);
			if (activate)
				startAnimationWithOffset(activeWindObjects[i], i);
		}
		WindBaseCircleRef.SetActive(activate);
	}
	

	void HandleOnWindDirectionChange (float fA)
	{
		Quaternion angleTargetRot = Quaternion.AngleAxis(fA, Vector3.up);
		
		//local base rotation
		targetRotation = WindDirectionPointerRef.transform.parent.rotation *angleTargetRot * Quaternion.AngleAxis(180f, Vector3.up);
		
		// Stops earlier tweens, so quick successive changes restart cleanly.
		EZAnimator.instance.Stop(WindBaseCircleRef);
		EZAnimator.instance.Stop(windHolderRef.gameObject);
		AnimateRotation.Do(WindBaseCircleRef, EZAnimation.ANIM_MODE.To, targetRotation.eulerAngles, EZAnimation.elasticOut,  1f, 0f, null, onCompleteRingChange);
		// The holder turns linearly in 0.4 seconds, while the ring eases elastically over 1
		// second. Both end on the same targetRotation.
		AnimateRotation.Do(windHolderRef.gameObject, EZAnimation.ANIM_MODE.To, targetRotation.eulerAngles, EZAnimation.linear,  0.4f, 0f, null, onCompleteWindAngleChange);
		// The holder grows to (1.8, 1.8, 1.2) in 0.4 seconds, then onScaleUpMiddle shrinks it back
		// to one over 1 second.
		AnimateScale.Do(windHolderRef.gameObject, EZAnimation.ANIM_MODE.To, new Vector3(1.8f,1.8f, 1.2f), EZAnimation.circOut, 0.4f, 0f, null, onScaleUpMiddle);
	}

	public void onCompleteRingChange (EZAnimation anim)
	{
		WindBaseCircleRef.transform.rotation = targetRotation;
	}

	public void onCompleteWindAngleChange (EZAnimation anim)
	{
		windHolderRef.rotation = targetRotation;
	}

	public void onScaleUpMiddle (EZAnimation anim)
	{
		AnimateScale.Do(windHolderRef.gameObject, EZAnimation.ANIM_MODE.To, Vector3.one, EZAnimation.circOut, 1f, 0f, null, onScaleUpComplete);
	}

	public void onScaleUpComplete (EZAnimation anim)
	{
		windHolderRef.localScale = Vector3.one;
	}

	
	// Update is called once per frame
	void Update ()
	{
		if (displayDisable) return;
		for (int i = 0; i < activeWindObjects.Count; i++)
		{
			GameObject windObj = activeWindObjects[i];
			// A finished clip restarts from time 0 with a new random speed, so the initial stagger
			// is not kept.
			if (!windObj.animation.isPlaying)
			{
				//replay animation
				windObj.animation["Take 001"].speed = 0.75f + Random.Range(-0.25f, 0.25f);
				windObj.animation["Take 001"].time = 0f;
				windObj.animation.Play();
			}
		}
	}
}
