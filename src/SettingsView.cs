/*
 * A settings screen that keeps no settings of its own. Its toggles and texts hold the shown state,
 * and each tap from the UI flips the matching toggle or records the choice, then raises an event
 * for whoever listens. Init and SetUniformSelected fill the texts, and the two scene methods swap
 * this scene for Home or Credits.
 */
using System;
using strange.extensions.mediation.impl;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SettingsView : View {
  /// <summary>
  /// Every event starts with an empty handler, so each tap method can raise it without a null
  /// check.
  /// </summary>
  public event Action onResetUser = () => {};
  public event Action onLanguageChanged = () => {};
  public event Action onBack = () => {};
  public event Action onMusicToggled = () => {};
  public event Action onSoundFXToggled = () => {};
  public event Action onVideoAdsToggled = () => {};
  public event Action onSelectVehicleToggled = () => {};
  public event Action onCredits = () => {};
  public event Action<CharacterUniformId> onUniformSelected = u => {};

  public Toggle musicToggle;
  public Toggle soundFXToggle;
  public Toggle videoAdsToggle;
  public Toggle selectVehicleToggle;
  public Text languageText;
  public Text uniformText;

  /// <summary>
  /// Set by Init and SelectLanguage. onLanguageChanged carries no value, so this field is where the
  /// newly chosen language is kept.
  /// </summary>
  public string selectedLanguage;

  public bool musicActive {
    get { return musicToggle.isOn; }
    set { musicToggle.isOn = value; }
  }

  public bool soundFXActive {
    get { return soundFXToggle.isOn; }
    set { soundFXToggle.isOn = value; }
  }

  public bool videoAdsActive {
    get { return videoAdsToggle.isOn; }
    set { videoAdsToggle.isOn = value; }
  }

  public bool selectVehicleActive {
    get { return selectVehicleToggle.isOn; }
    set { selectVehicleToggle.isOn = value; }
  }

  public void Init(string language) {
    selectedLanguage = language;
    languageText.text = language;
  }

  public void SetUniformSelected(CharacterUniformId uniform) {
    uniformText.text = uniform.ToString();
  }

  public void SetVideoAdsToogle(bool visible) {
    videoAdsToggle.gameObject.SetActive(visible);
  }

  /// <summary>
  /// The next scene is loaded additively before this one is unloaded. Both calls are asynchronous,
  /// so neither change has finished when the method returns; LoadCreditsScene works the same way.
  /// </summary>
  public void ReturnToHomeScene() {
    SceneManager.LoadSceneAsync(SceneNames.Home, LoadSceneMode.Additive);
    SceneManager.UnloadSceneAsync(SceneNames.Settings);
  }

  public void LoadCreditsScene() {
    SceneManager.LoadSceneAsync(SceneNames.Credits, LoadSceneMode.Additive);
    SceneManager.UnloadSceneAsync(SceneNames.Settings);
  }

  // what the buttons and toggles call when tapped
  public void OnMusicToggled() {
    // The toggle is flipped before the event is raised, so a handler reading musicActive already
    // sees the new value. The other three toggle methods keep the same order.
    musicActive = !musicActive;
    onMusicToggled();
  }

  public void OnSoundFXToggled() {
    soundFXActive = !soundFXActive;
    onSoundFXToggled();
  }

  public void OnVideoAdsToggled() {
    videoAdsActive = !videoAdsActive;
    onVideoAdsToggled();
  }

  public void OnSelectVehicleToggled() {
    selectVehicleActive = !selectVehicleActive;
    onSelectVehicleToggled();
  }

  public void SelectUniform(CharacterUniformId uniform) {
    onUniformSelected(uniform);
  }

  public void SelectLanguage(string language) {
    selectedLanguage = language;
    onLanguageChanged();
  }

  public void OnBack() {
    onBack();
  }

  public void OnCredits() {
    onCredits();
  }

  public void OnResetUser() {
    onResetUser();
  }
}
