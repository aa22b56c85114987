/*
 * Empty subclass that inherits all of its behaviour from CloudRecoAbstractBehaviour.
 */
using UnityEngine;

public class CloudRecoBehaviour : CloudRecoAbstractBehaviour 
{
}
