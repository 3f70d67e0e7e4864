using System;
using System.Collections;
using MideRel.Extensions;
using UnityEngine;

/// <summary>
/// A star won that flies from where it was won to the stars counter, on the GUI or the world
/// camera, and hides when it reaches its end.
/// </summary>
public class FlyingStar : MonoBehaviour
{
    [SerializeField] private float _defaultTweenTime = 1f;

    private Coroutine _flight;

    public event Action ReachedEnd;

    public bool IsGuiStar { get; private set; }

    public void Play(Vector3 startPosition, Vector3 endPosition, bool isGuiStar)
    {
        Play(startPosition, endPosition, _defaultTweenTime, isGuiStar);
    }

    public void Play(Vector3 startPosition, Vector3 endPosition, float tweenTime, bool isGuiStar)
    {
        IsGuiStar = isGuiStar;
        gameObject.SetActive(true);
        if (_flight != null)
        {
            StopCoroutine(_flight);
        }

        _flight = StartCoroutine(Fly(startPosition, endPosition, tweenTime));
    }

    public void StarReachedEnd()
    {
        if (_flight != null)
        {
            StopCoroutine(_flight);
            _flight = null;
        }

        gameObject.SetActive(false);
        ReachedEnd.SafeInvoke();
    }

    private IEnumerator Fly(Vector3 startPosition, Vector3 endPosition, float tweenTime)
    {
        for (float t = 0f; t < tweenTime; t += Time.deltaTime)
        {
            transform.position = Vector3.Lerp(startPosition, endPosition, t / tweenTime);
            yield return null;
        }

        transform.position = endPosition;
        _flight = null;
        StarReachedEnd();
    }
}
