/*
 * Setup records the page's resting position and hides it, so Setup must run before Show. Show
 * cancels any running hide tween, places the page one screen width to the right, and slides it
 * back in 0.5 seconds. Hide slides it out and deactivates it.
 */
using UnityEngine;
using DG.Tweening;

public class TeamPageView : MonoBehaviour
{
    private Vector3 targetPos;
    private Tween _hideTween;

    public void Setup()
    {
        gameObject.SetActive(false);
        targetPos = gameObject.transform.position;
    }

    public void Show()
    {
        if (_hideTween != null)
        {
            _hideTween.Kill();
        }
        gameObject.SetActive(true);
        transform.position = new Vector3(targetPos.x + Screen.width, targetPos.y, targetPos.z);
        transform.DOMoveX(targetPos.x, 0.5f);
    }

    public void Hide()
    {
        _hideTween = transform.DOMoveX(targetPos.x + Screen.width, 0.5f).OnComplete(() =>
        {
            gameObject.SetActive(false);
        });
    }
}
