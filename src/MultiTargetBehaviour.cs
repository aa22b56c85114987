/*
 * Empty subclass that inherits all of its behaviour from MultiTargetAbstractBehaviour.
 */
using UnityEngine;


public class MultiTargetBehaviour : MultiTargetAbstractBehaviour
{
}
