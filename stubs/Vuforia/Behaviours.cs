// Stand-in for the Vuforia (QCAR) AR extension (global namespace): the abstract behaviours that the
// game's concrete behaviours derive from. There is no AR engine or camera here; QCAR counts as running
// while a QCARAbstractBehaviour is awake and enabled.
using UnityEngine;

public class AndroidUnityPlayer { }

public abstract class QCARAbstractBehaviour : MonoBehaviour {
	protected AndroidUnityPlayer mAndroidUnityPlayer;
}

public static class QCARRuntimeUtilities {
	public static bool IsQCAREnabled() {
		foreach (QCARAbstractBehaviour q in Object.FindLive<QCARAbstractBehaviour>()) {
			if (PlayerLoop.Runs(q)) return true;
		}
		return false;
	}
}

public abstract class MaskOutAbstractBehaviour : MonoBehaviour {
	public Material maskMaterial;
}

public abstract class TurnOffAbstractBehaviour : MonoBehaviour { }
public abstract class KeepAliveAbstractBehaviour : MonoBehaviour { }
public abstract class BGRenderingAbstractBehaviour : MonoBehaviour { }
public abstract class CloudRecoAbstractBehaviour : MonoBehaviour { }
public abstract class DataSetLoadAbstractBehaviour : MonoBehaviour { }
public abstract class SetBGCameraLayerAbstractBehaviour : MonoBehaviour { }
public abstract class TextRecoAbstractBehaviour : MonoBehaviour { }
public abstract class UserDefinedTargetBuildingAbstractBehaviour : MonoBehaviour { }
public abstract class VirtualButtonAbstractBehaviour : MonoBehaviour { }
public abstract class WebCamAbstractBehaviour : MonoBehaviour { }
