/*
 * Picks the scene's weather once on wake by toggling the rain and fog objects.
 */
using UnityEngine;

public class RandomWeather : MonoBehaviour {

  public GameObject rain;
  public GameObject fog;

  private void Awake() {
    ChooseWeather();
  }

  private void ChooseWeather() {
    rain.SetActive(false);
    fog.SetActive(false);

    // The integer range excludes 100: 0–19 rain, 20–39 fog, 40–59 both, 60–99 neither.
    int rng = Random.Range(0, 100);
    if (rng < 20) {
      rain.SetActive(true);
    } else if (rng < 40) {
      fog.SetActive(true);
    } else if (rng < 60) {
      rain.SetActive(true);
      fog.SetActive(true);
    } else {
      // sunny day ...
    }
  }
}
