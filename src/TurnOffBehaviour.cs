using UnityEngine;

/// <summary>
/// A component for hiding trackable objects at runtime
/// </summary>
public class TurnOffBehaviour : TurnOffAbstractBehaviour
{

    #region UNTIY_MONOBEHAVIOUR_METHODS

    void Awake()
    {
        // TurnOffBehaviour components should only be active if Vuforia
        // is enabled and running
        if (QCARRuntimeUtilities.IsQCAREnabled())
        {
            // Removing the mesh renderer and filter hides the target's own mesh at runtime.
            // Destroy takes effect at the end of the frame.
            MeshRenderer meshRenderer = GetComponent<MeshRenderer>();
            Destroy(meshRenderer);

            MeshFilter meshFilter = GetComponent<MeshFilter>();
            Destroy(meshFilter);
        }
    }

    #endregion // UNTIY_MONOBEHAVIOUR_METHODS
}
