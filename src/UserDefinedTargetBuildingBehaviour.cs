/*
 * Empty subclass that inherits all of its behaviour from
 * UserDefinedTargetBuildingAbstractBehaviour.
 */
using UnityEngine;


public class UserDefinedTargetBuildingBehaviour : UserDefinedTargetBuildingAbstractBehaviour
{
}
