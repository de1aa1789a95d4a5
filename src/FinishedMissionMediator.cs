using System.Collections;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.SceneManagement;

public class FinishedMissionMediator : EventMediator {
  // duration of initial celebration, in between continue button is revealed, but is inert
  private const float CELEBRATION_DURATION_MINIMUM = 4f;
  // duration of extended celebration, when baby talk etc has ended, that is the max until the scene ends automatically.
  private const float CELEBRATION_DURATION_MAXIMUM = 15f;

  private bool _acceptingInput;

  [Inject]
  public FinishedMissionView view {
    get;
    set;
  }

  [Inject]
  public Mission mission {
    get;
    set;
  }

  [Inject]
  public UIState uiState {
    get;
    set;
  }

  [Inject]
  public AudioService audioService {
    get;
    set;
  }

  public override void OnRegister() {
    base.OnRegister();
    dispatcher.AddListener(EventId.MISSION_FINISHED, OnMissionFinished);
    view.onContinue += OnContinue;
  }

  private void OnDestroy() {
    dispatcher.RemoveListener(EventId.MISSION_FINISHED, OnMissionFinished);
    view.onContinue -= OnContinue;
  }

  private void OnMissionFinished(IEvent payload) {
    view.Show();
    StartCoroutine(Celebrate());
  }

  private IEnumerator Celebrate() {
    yield return new WaitForSeconds(CELEBRATION_DURATION_MINIMUM);
    _acceptingInput = true;
    yield return new WaitForSeconds(CELEBRATION_DURATION_MAXIMUM - CELEBRATION_DURATION_MINIMUM);
    OnContinue();
  }

  private void OnContinue() {
    if (_acceptingInput) {
      _acceptingInput = false;
      StopAllCoroutines();
      uiState.continueAction = delegate {
        // HOTFIX - need to explicitly stop all looped sounds, otherwise
        // they will be carried over to the subsequent scene.
        audioService.StopAllLoops();
        audioService.StopMusic();

        SceneManager.LoadSceneAsync("05_House", LoadSceneMode.Additive);
        SceneManager.UnloadSceneAsync(gameObject.scene.name);
      };

      dispatcher.Dispatch(EventId.UI_TRANSITION_SHOW);
    }
  }

}
