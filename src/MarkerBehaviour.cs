/*
 * Empty subclass that inherits all of its behaviour from MarkerAbstractBehaviour.
 */
using UnityEngine;

public class MarkerBehaviour : MarkerAbstractBehaviour
{
}
