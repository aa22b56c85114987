/*
 * Empty subclass that inherits all of its behaviour from DataSetLoadAbstractBehaviour.
 */
using UnityEngine;

public class DataSetLoadBehaviour : DataSetLoadAbstractBehaviour
{
}
