using UnityEngine;

/// <summary>
/// Component that keeps the device awake
/// </summary>
[RequireComponent(typeof(QCARBehaviour))]
public class KeepAliveBehaviour : KeepAliveAbstractBehaviour
{
}
