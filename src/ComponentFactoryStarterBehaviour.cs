using UnityEngine;

/// <summary>
/// This component instantiates and configures the VuforiaBehaviourComponentFactory,
/// which creates Vuforia behaviours in Unity.
/// </summary>
public class ComponentFactoryStarterBehaviour : MonoBehaviour
{
    /// <summary>
    /// This runs in Awake so the factory is installed before any Start method runs.
    /// </summary>
    private void Awake()
    {
        BehaviourComponentFactory.Instance = new VuforiaBehaviourComponentFactory();
    }
}
