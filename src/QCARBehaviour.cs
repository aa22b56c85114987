using UnityEngine;

/// <summary>
/// A class for configuring QCAR and Unity 3D at the behaviour level.
/// </summary>
[RequireComponent(typeof(Camera))]
public class QCARBehaviour : QCARAbstractBehaviour
{
    #region CONSTRUCTORS

    /// <summary>
    /// Supplies the Android player object to the base behaviour on construction.
    /// </summary>
    private QCARBehaviour() : base()
    {
        mAndroidUnityPlayer = new AndroidUnityPlayer();
    }

    #endregion // CONSTRUCTORS
}
