/*
 * Endlessly eases the object up and down by amplitudeY, centred on its starting height.
 */
using DG.Tweening;
using UnityEngine;

public class WaveMover : MonoBehaviour {

  public float amplitudeY = 1;
  public float duration = 3;

  public void Start() {
    Vector3 pos = transform.localPosition;
    pos.y -= amplitudeY / 2f;
    transform.localPosition = pos;

    Tweener tweener = transform.DOLocalMoveY(pos.y + amplitudeY, duration).SetEase(Ease.InOutQuad).SetLoops(-1, LoopType.Yoyo);
    // Starts up to one second into the cycle, so instances move out of sync.
    tweener.fullPosition = Random.Range(0, 1f);
  }
}
