/*
 * Empty subclass that inherits all of its behaviour from CylinderTargetAbstractBehaviour.
 */
using UnityEngine;

public class CylinderTargetBehaviour : CylinderTargetAbstractBehaviour
{
}
