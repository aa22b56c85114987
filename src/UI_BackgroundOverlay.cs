/*
 * Tints the UIButton on this object black at alpha 0.75. When fading is armed, it sets the tint to
 * fully transparent and animates it to that alpha over 0.5 s. A tab-menu-close event re-arms the
 * fade and clears the tint, unless ignoreTabCloseEvent is set.
 */
using UnityEngine;

public class UI_BackgroundOverlay : MonoBehaviour
{
    private UIButton buttonCtrl;
    /// <summary>
    /// OnEnable can run before Start, while buttonCtrl is still null. This flag skips the refresh
    /// until Start has run.
    /// </summary>
    private bool hasStarted = false;
    private bool doFadeAlpha = false;
    public bool animateFade;
    private float restingAlpha = 0.75f;
    public bool ignoreTabCloseEvent;
    
	// Use this for initialization
	void Start () {
        EventManager.OnTabMenuClose += HandleOnTabMenuClose;
        doFadeAlpha = animateFade;
        buttonCtrl = transform.GetComponent<UIButton>();
	    hasStarted = true;
        updateUI();
	}

    void OnDestroy()
    {
        // Subscriptions to the static event would otherwise keep calling this handler after the
        // object is destroyed.
        EventManager.OnTabMenuClose -= HandleOnTabMenuClose;
    }


    void HandleOnTabMenuClose(int iA)
    {   
        if(!ignoreTabCloseEvent)
        {
            doFadeAlpha = animateFade;
            buttonCtrl.SetColor(new Color(0, 0, 0, 0));
        }
    }

    void OnEnable()
    {
        if (hasStarted == true)
        {
            updateUI();
        }
    }

    void OnDisable()
    {
        if (doFadeAlpha == true)
        {
            buttonCtrl.SetColor(new Color(0, 0, 0, 0));
        }
    }

    void updateUI()
    {
        if (doFadeAlpha == true)
        {
            buttonCtrl.SetColor(new Color(0, 0, 0, 0));
            fadeInBG();
        }
        else
        {
            buttonCtrl.SetColor(new Color(0, 0, 0, restingAlpha));
        }
    }

    void fadeInBG()
    {
        if(!ignoreTabCloseEvent)
        {
            // Clearing the flag makes later enables show the resting tint directly. With
            // ignoreTabCloseEvent set, the flag stays armed and every enable fades again.
            doFadeAlpha = false;
        }
        FadeSpriteAlpha.Do(buttonCtrl, EZAnimation.ANIM_MODE.To, new Color(0, 0, 0, restingAlpha), EZAnimation.linear, 0.5f,0,null, onCompleteChange);
    }

    public void onCompleteChange(EZAnimation anim)
    {
        // Sets the final colour exactly once the animation completes.
        buttonCtrl.SetColor(new Color(0, 0, 0, restingAlpha));
    }
}
