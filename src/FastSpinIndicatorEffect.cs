/*
 * Fades a renderer in while auto-spin is running and the player's spin count passes the fast-spin
 * threshold, and fades it out otherwise. Start subscribes one handler to both the auto-spin start
 * and stop events, and OnDestroy removes it.
 */
using MideRel;
using PirateKings.Utils;

public class FastSpinIndicatorEffect : SimpleRendererFader
{
    public FastSpinIndicatorEffect() { }

    // Use this for initialization
    protected void Start()
    {
        Initialize();
    }

    protected void OnDestroy()
    {
        JellyServiceLocator.AutoSpinController.OnStart -= OnAutoSpinStateChange;
        JellyServiceLocator.AutoSpinController.OnStop -= OnAutoSpinStateChange;
    }

    #region Public methods
    public void Initialize()
    {
        JellyServiceLocator.AutoSpinController.OnStart += OnAutoSpinStateChange;
        JellyServiceLocator.AutoSpinController.OnStop += OnAutoSpinStateChange;
        // Starts hidden, so the first qualifying start event fades in.
        IsVisible = false;
    }

     #endregion

    #region Private methods

    private bool ShouldShowEffect
    {
        get
        {
            bool shouldSpinFast = JellyServiceLocator.FastSpinController.ShouldSpinFast(GameManager.Instance.Spins);
            bool isAutoSpinRunning = JellyServiceLocator.AutoSpinController.IsAutoSpinRunning;
            return isAutoSpinRunning && shouldSpinFast;
        }
    }

    private void OnAutoSpinStateChange()
    {
        // Only auto-spin start and stop events reach this check, so a spin count crossing the
        // threshold mid-run shows nothing until the next event.
        if (ShouldShowEffect && !IsVisible)
        {
            FadeIn();
        }
        else if (!ShouldShowEffect && IsVisible)
        {
            FadeOut();
        }
    }
    #endregion
}
