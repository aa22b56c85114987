/*
 * Acts as a central hub of static events that UI and gameplay scripts subscribe to, plus one
 * Dispatch method per event that raises it. Because the events are static, subscribers attach with
 * the class name and never need an instance. Senders call the Dispatch methods through the
 * instance field, so an EventManager must have run Awake before anything dispatches. The pause,
 * unpause and quit dispatchers also set Time.timeScale, which freezes or resumes scaled time for
 * the whole game.
 */
using UnityEngine;

public class EventManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake. It stays null until some EventManager wakes, and if several exist, the last
    /// one to wake replaces it.
    /// </summary>
    public static EventManager instance;

    public delegate void SingleIntHandler(int iA);
    public delegate void SingleFloatHandler(float fA);
    public delegate void BoolHandler(bool activate);
    public delegate void DoubleFloatHandler(float A, float B);
    public delegate void StringHandler(string str);
    public delegate void DoubleIntHandler(int A, int B);
    public delegate void TripleIntHandler(int A, int B, int C);
    public delegate void LevelHandler();
    public delegate void AudioHandler(AudioClip clip);
    public delegate void SingleVectorHandler(Vector3 vec);

    public static event SingleIntHandler OnTabMenuClose;
    public static event SingleFloatHandler OnWindDirectionChange;
    public static event BoolHandler OnWindIndicatorHide;
    public static event LevelHandler OnWindIndicatorDisabled;
    public static event LevelHandler OnLocationCompassEnabled;
    public static event LevelHandler OnBackerDataUpdate;
    public static event LevelHandler OnLevelSetup;
    public static event LevelHandler OnLevelStart;
    public static event LevelHandler OnPauseGame;
    public static event LevelHandler OnUnPauseGame;
    public static event LevelHandler OnLevelEnd;
    public static event LevelHandler OnQuitGame;

    void Awake()
    {
        instance = this;
    }

    public void DispatchOnBackerDataUpdate()
    {
        // Invoking a static event with no subscribers would throw NullReferenceException. Each
        // dispatcher therefore checks for null first and does nothing when no one is listening.
        if (EventManager.OnBackerDataUpdate != null)
            EventManager.OnBackerDataUpdate();
    }

    public void DispatchOnLocationCompassEnabled()
    {
        if (EventManager.OnLocationCompassEnabled != null)
            EventManager.OnLocationCompassEnabled();
    }

    public void DispatchOnWindIndicatorDisabled()
    {
        if (EventManager.OnWindIndicatorDisabled != null)
            EventManager.OnWindIndicatorDisabled();
    }

    public void DispatchOnWindIndicatorHide(bool val)
    {
        if (EventManager.OnWindIndicatorHide != null)
            EventManager.OnWindIndicatorHide(val);
    }

    public void DispatchOnWindDirectionChange(float val)
    {
        if (EventManager.OnWindDirectionChange != null)
            EventManager.OnWindDirectionChange(val);
    }

    public void DispatchOnTabMenuClose(int val)
    {
        if (EventManager.OnTabMenuClose != null)
            EventManager.OnTabMenuClose(val);
    }

    public void DispatchOnLevelSetup()
    {
        if (EventManager.OnLevelSetup != null)
            EventManager.OnLevelSetup();
    }

    public void DispatchOnLevelStart()
    {
        if (EventManager.OnLevelStart != null)
            EventManager.OnLevelStart();
    }

    public void DispatchOnLevelEnd()
    {
        if (EventManager.OnLevelEnd != null)
            EventManager.OnLevelEnd();
    }

    public void DispatchOnPauseGame()
    {
        // Time is frozen before the handlers run, so every OnPauseGame subscriber already sees
        // timeScale 0.
        Time.timeScale = 0;
        if (EventManager.OnPauseGame != null)
            EventManager.OnPauseGame();
    }

    public void DispatchOnUnPauseGame()
    {
        // Time resumes before the handlers run, so OnUnPauseGame subscribers see timeScale 1.
        Time.timeScale = 1;
        if (EventManager.OnUnPauseGame != null)
            EventManager.OnUnPauseGame();
    }

    public void DispatchOnQuitToMainMenu()
    {
        if (EventManager.OnQuitGame != null)
            EventManager.OnQuitGame();

        // Unlike pause and unpause, time is reset only after the quit handlers have run. Handlers
        // still see the old scale, for example 0 if the game was paused, and the scale is always
        // left at 1 afterwards.
        Time.timeScale = 1;
    }

}
