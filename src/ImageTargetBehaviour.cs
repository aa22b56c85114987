/*
 * Empty subclass that inherits all of its behaviour from ImageTargetAbstractBehaviour.
 */
using UnityEngine;

public class ImageTargetBehaviour : ImageTargetAbstractBehaviour
{
}
