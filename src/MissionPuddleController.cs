using System.Collections;
using DorteTro.Shared.Pool;
using UnityEngine;

/// Hotspot that controls the logic related to the Puddles in the truck mission
[RequireComponent(typeof(BoxCollider2D))]
public class MissionPuddleController : MonoBehaviour {

  public PrefabInstancePool pool;

  public AudioId sound = AudioId.TruckPuddleWet;

  private void OnDisable() {
    StopAllCoroutines();
  }

  private void OnTriggerEnter2D(Collider2D other) {
    // Check if the other collider is a truck wheel
    TruckWheel wheel = other.GetComponent<TruckWheel>();

    // If yes we trigger the puddle
    if (wheel != null) {
      OnCollision(wheel);
    }
  }

  private void OnCollisionEnter2D(Collision2D col) {
    // Check if the other collider is a truck wheel
    TruckWheel wheel = col.gameObject.GetComponent<TruckWheel>();

    // If yes we trigger the puddle
    if (wheel != null) {
      OnCollision(wheel);
    }
  }

  private void OnCollision(TruckWheel wheel) {
    Debug.Log("[MissionPuddleController::OnCollision] Triggering puddle");
    StartCoroutine(ShowSplash());

    // access AudioService
    AudioService audioService = Singleton.Get<AudioService>();
    audioService.PlayEffect(sound);
  }

  private IEnumerator ShowSplash() {
    GameObject instance = null;

    instance = pool.Get();
    instance.transform.SetParent(this.transform);
    instance.transform.localScale = Vector3.one;
    instance.transform.localPosition = Vector3.zero;
    instance.SetActive(true);

    yield return new WaitForSeconds(1.5f);

    instance.SetActive(false);
    pool.Return(instance);
  }

}
