// Stand-in for the Vuforia (QCAR) AR extension (global namespace): trackables, their event handlers and
// the behaviour factory. No camera tracks anything here: the host reports a target's status, which
// reaches the handlers registered on that target.
using System.Collections.Generic;
using UnityEngine;

public interface ITrackableEventHandler {
	void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus);
}

public abstract class TrackableBehaviour : MonoBehaviour {
	public enum Status { UNKNOWN, UNDEFINED, NOT_FOUND, DETECTED, TRACKED, EXTENDED_TRACKED }

	List<ITrackableEventHandler> handlers = new List<ITrackableEventHandler>();
	public string mTrackableName = "";
	Status currentStatus;
	public string TrackableName { get { return mTrackableName; } }

	public void RegisterTrackableEventHandler(ITrackableEventHandler handler) { handlers.Add(handler); }

	/// <summary>Host call: the AR engine reports a target. One the scene lacks is made through the factory.</summary>
	public static void Report(string targetName, Status status) {
		TrackableBehaviour target = null;
		foreach (TrackableBehaviour t in FindLive<TrackableBehaviour>()) if (t.TrackableName == targetName) target = t;
		if (target == null) {
			target = BehaviourComponentFactory.Instance.AddImageTargetBehaviour(new GameObject(targetName));
			target.mTrackableName = targetName;
		}
		Status previous = target.currentStatus;
		target.currentStatus = status;
		foreach (ITrackableEventHandler h in target.handlers.ToArray()) h.OnTrackableStateChanged(previous, status);
	}
}

public abstract class ImageTargetAbstractBehaviour : TrackableBehaviour { }
public abstract class MarkerAbstractBehaviour : TrackableBehaviour { }
public abstract class MultiTargetAbstractBehaviour : TrackableBehaviour { }
public abstract class CylinderTargetAbstractBehaviour : TrackableBehaviour { }
public abstract class WordAbstractBehaviour : TrackableBehaviour { }

public interface IBehaviourComponentFactory {
	MaskOutAbstractBehaviour AddMaskOutBehaviour(GameObject gameObject);
	VirtualButtonAbstractBehaviour AddVirtualButtonBehaviour(GameObject gameObject);
	TurnOffAbstractBehaviour AddTurnOffBehaviour(GameObject gameObject);
	ImageTargetAbstractBehaviour AddImageTargetBehaviour(GameObject gameObject);
	MarkerAbstractBehaviour AddMarkerBehaviour(GameObject gameObject);
	MultiTargetAbstractBehaviour AddMultiTargetBehaviour(GameObject gameObject);
	CylinderTargetAbstractBehaviour AddCylinderTargetBehaviour(GameObject gameObject);
	WordAbstractBehaviour AddWordBehaviour(GameObject gameObject);
}

public static class BehaviourComponentFactory {
	public static IBehaviourComponentFactory Instance { get; set; }
}
