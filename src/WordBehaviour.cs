/*
 * Empty subclass that inherits all of its behaviour from WordAbstractBehaviour.
 */
using UnityEngine;

public class WordBehaviour : WordAbstractBehaviour 
{
}
