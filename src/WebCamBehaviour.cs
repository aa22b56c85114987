using UnityEngine;


/// <summary>
/// Component that holds webcam behaviour functions
/// </summary>
[RequireComponent(typeof(Camera))]
public class WebCamBehaviour : WebCamAbstractBehaviour
{
}
