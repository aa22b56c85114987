using UnityEngine;

/// <summary>
/// A component for updating background camera layer.
/// </summary>
[RequireComponent(typeof(Camera))]
public class SetBGCameraLayerBehaviour : SetBGCameraLayerAbstractBehaviour
{
}
