/*
 * Fades a CanvasGroup in over half a second and then calls back; Uncover fades it out and
 * deactivates it when the fade ends.
 */
using System;
using DG.Tweening;
using strange.extensions.mediation.impl;
using UnityEngine;

public class UITransitionView : View
{
    private const float FADE_DURATION = 0.5f;

    public CanvasGroup cover;

    public void Cover(Action onCovered)
    {
        cover.alpha = 0f;
        cover.gameObject.SetActive(true);
        cover.DOFade(1f, FADE_DURATION).OnComplete(() => onCovered());
    }

    public void Uncover()
    {
        cover.DOFade(0f, FADE_DURATION).OnComplete(() => cover.gameObject.SetActive(false));
    }
}
