using UnityEngine;

/// <summary>
/// A component for implementing Mask Out
/// </summary>
public class MaskOutBehaviour : MaskOutAbstractBehaviour
{

    #region UNTIY_MONOBEHAVIOUR_METHODS

    void Start()
    {
        // Materials stay unchanged when Vuforia is not enabled.
        if (QCARRuntimeUtilities.IsQCAREnabled())
        {
            // Figure out how many materials the object shares
            int materialCount = renderer.materials.Length;
            // Reading renderer.materials makes per-object material copies in Unity; only their
            // count is used here.
            if (materialCount == 1)
            {
                // If only one material, set the encapsulating material on it
                renderer.sharedMaterial = maskMaterial;
            }
            else
            {
                // Otherwise, create a new array of materials with the Stencil Mask material
                Material[] newMaterials = new Material[materialCount];
                for (int i = 0; i < materialCount; i++)
                {
                    newMaterials[i] = maskMaterial;
                }
                // Every slot gets the same mask material, so all submeshes render with it.
                renderer.sharedMaterials = newMaterials;
            }
        }
    }

    #endregion // UNTIY_MONOBEHAVIOUR_METHODS
}
