using UnityEngine;

public class UI_CenterMenuController : MonoBehaviour
{
    public UIPanelManager PanelManagerRef;

	// Use this for initialization
	void Start () {
        EventManager.OnTabMenuClose += HandleOnTabMenuClose;
	}

    void OnDestroy()
    {
        EventManager.OnTabMenuClose -= HandleOnTabMenuClose;
    }

    void HandleOnTabMenuClose(int iA)
    {
        // Only values below 100 dismiss the panel; 100 and above leave it open.
        if(100 > iA)
        {
            PanelManagerRef.Dismiss();
        }
    }

    // Update is called once per frame
	void Update () {
	
	}
}
