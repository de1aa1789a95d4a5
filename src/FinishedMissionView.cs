using System;
using DG.Tweening;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

public class FinishedMissionView : View {

  public event Action onContinue = () => {};

  public GameObject content;

  public Image backgroundImage;

  public void Show() {
    content.SetActive(true);

    // start playing long duration kid's cheer loop
    Singleton.Get<AudioService>().PlayLoop(AudioId.KidsCheer);

    backgroundImage.DOFade(0.4f, 1.0f);
  }

  public void OnContinue() {
    onContinue();

    // stop playing kid's cheer loop
    Singleton.Get<AudioService>().StopLoop(AudioId.KidsCheer);
  }

}
