/*
 * Empty subclass that inherits all of its behaviour from TextRecoAbstractBehaviour.
 */
using UnityEngine;

public class TextRecoBehaviour : TextRecoAbstractBehaviour 
{
}
