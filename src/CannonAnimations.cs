using System.Collections;
using RSG;
using TMPro;
using UnityEngine;

/// <summary>
/// The attack cannon: its show, load and fire clips on its Animation, the cannon ball and the bet
/// multiplier shown on the barrel. The ball goes back to its place, hidden, after each shot.
/// </summary>
[RequireComponent(typeof(Animation))]
public class CannonAnimations : JellySingletonHolder<CannonAnimations, CannonAnimations>
{
    private const string SHOW_ANIMATION = "Show";
    private const string LOAD_ANIMATION = "Load";
    private const string MULTIPLIER_FORMAT = "x{0}";

    [SerializeField] private GameObject _cannonBall;
    [SerializeField] private float _cannonBallCurveHeight = 5f;
    [SerializeField] private float _cannonBallFlyTime = 1f;
    [SerializeField] private GameObject _multiplierIndicator;
    [SerializeField] private TextMeshProUGUI _multiplierText;

    private Vector3 _cannonBallStartPosition;

    public GameObject CannonBall
    {
        get { return _cannonBall; }
    }

    public float CannonBallCurveHeight
    {
        get { return _cannonBallCurveHeight; }
    }

    public float CannonBallFlyTime
    {
        get { return _cannonBallFlyTime; }
    }

    protected override void Awake()
    {
        base.Awake();
        _cannonBallStartPosition = _cannonBall.transform.localPosition;
    }

    public IPromise ShowCannon()
    {
        return PlayAnimation(SHOW_ANIMATION);
    }

    public IPromise PlayCannonLoad()
    {
        return PlayAnimation(LOAD_ANIMATION);
    }

    /// <summary>
    /// The indicator shows only for a bet above 1x.
    /// </summary>
    public void SetCannonMultiplierIndicator(int multiplier)
    {
        _multiplierIndicator.SetActive(multiplier > 1);
        _multiplierText.text = string.Format(MULTIPLIER_FORMAT, multiplier);
    }

    public void ResetCannonBall()
    {
        _cannonBall.SetActive(false);
        _cannonBall.transform.localPosition = _cannonBallStartPosition;
    }

    private IPromise PlayAnimation(string animationName)
    {
        var promise = new Promise();
        StartCoroutine(PlayAndWait(animationName, promise));
        return promise;
    }

    private IEnumerator PlayAndWait(string animationName, Promise onCompletedPromise)
    {
        Animation cannonAnimation = GetComponent<Animation>();
        cannonAnimation.Play(animationName);
        yield return new WaitForSeconds(cannonAnimation[animationName].length);
        onCompletedPromise.Resolve();
    }
}
