using UnityEngine;

/// <summary>
/// A component for hiding trackable words at runtime
/// </summary>
public class TurnOffWordBehaviour : MonoBehaviour
{

    void Awake()
    {
        // TurnOffBehaviour components should only be active if Vuforia
        // is enabled and running
        if (QCARRuntimeUtilities.IsQCAREnabled())
        {
            MeshRenderer meshRenderer = GetComponent<MeshRenderer>();
            Destroy(meshRenderer);

            // Only a child named exactly "Text" is removed; if there is none, that step is
            // skipped.
            Transform text = transform.FindChild("Text");
            if (text != null)
            {
                Destroy(text.gameObject);
            }
        }
    }
}
