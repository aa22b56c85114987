using UnityEngine;

/// <summary>
/// Class that redefines default Vuforia Render Behavior.
/// </summary>
public class BGRenderingBehaviour : BGRenderingAbstractBehaviour
{

}
