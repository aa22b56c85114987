/*
 * Empty subclass that inherits all of its behaviour from VirtualButtonAbstractBehaviour.
 */
using UnityEngine;

public class VirtualButtonBehaviour : VirtualButtonAbstractBehaviour 
{
}
