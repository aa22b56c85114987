/*
 * Implements IBehaviourComponentFactory. Each method adds the concrete subclass declared in this
 * project to the given GameObject and returns it typed as its abstract base. Code that holds only
 * the interface therefore gets these concrete components without naming them.
 * ComponentFactoryStarterBehaviour installs an instance as BehaviourComponentFactory.Instance in
 * its Awake, so this factory is used only after that Awake has run. Each call adds a new component
 * even if the GameObject already has one of that type.
 */
using UnityEngine;

/// <summary>
/// This component factory creates Vuforia Behaviour components.
/// Augmentations can create their own factories with the same public methods to add 
/// custom behaviours.
/// </summary>
public class VuforiaBehaviourComponentFactory : IBehaviourComponentFactory
{
    #region PUBLIC_METHODS

    public MaskOutAbstractBehaviour AddMaskOutBehaviour(GameObject gameObject)
    {
        // Adds the MaskOutBehaviour subclass, whose Start swaps the renderer's materials for the
        // mask material.
        MaskOutBehaviour component = gameObject.AddComponent<MaskOutBehaviour>();
        return component;
    }

    public VirtualButtonAbstractBehaviour AddVirtualButtonBehaviour(GameObject gameObject)
    {
        VirtualButtonBehaviour component = gameObject.AddComponent<VirtualButtonBehaviour>();
        return component;
    }

    public TurnOffAbstractBehaviour AddTurnOffBehaviour(GameObject gameObject)
    {
        // Adds the TurnOffBehaviour subclass, whose Awake destroys the MeshRenderer and MeshFilter
        // while Vuforia is enabled.
        TurnOffBehaviour component = gameObject.AddComponent<TurnOffBehaviour>();
        return component;
    }

    public ImageTargetAbstractBehaviour AddImageTargetBehaviour(GameObject gameObject)
    {
        ImageTargetAbstractBehaviour component = gameObject.AddComponent<ImageTargetBehaviour>();
        return component;
    }

    public MarkerAbstractBehaviour AddMarkerBehaviour(GameObject gameObject)
    {
        MarkerAbstractBehaviour component = gameObject.AddComponent<MarkerBehaviour>();
        return component;
    }

    public MultiTargetAbstractBehaviour AddMultiTargetBehaviour(GameObject gameObject)
    {
        MultiTargetAbstractBehaviour component = gameObject.AddComponent<MultiTargetBehaviour>();
        return component;
    }

    public CylinderTargetAbstractBehaviour AddCylinderTargetBehaviour(GameObject gameObject)
    {
        CylinderTargetAbstractBehaviour component = gameObject.AddComponent<CylinderTargetBehaviour>();
        return component;
    }

    public WordAbstractBehaviour AddWordBehaviour(GameObject gameObject)
    {
        // Adds WordBehaviour, the empty subclass of WordAbstractBehaviour.
        WordAbstractBehaviour component = gameObject.AddComponent<WordBehaviour>();
        return component;
    }

    #endregion // PUBLIC_METHODS
}
