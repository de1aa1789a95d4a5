using System.Collections.Generic;
using DorteTro.Shared.Extensions;
using UnityEngine;

/// Spawns elements in the background which represent the environment when driving the truck.
///
/// How it is organized.
/// A fixed amount of elements is placed in a row next to each other.
/// As the truck moves and one element gets too far behind, we move it in front of the row again, keeping the elements in same
/// sequence (as chosen by random when we select from the prefabs).
public class SceneryElementSpawner : MonoBehaviour {

  // how far ahead anchor before elements are moved
  public float shiftDistance = 60;

  public Transform positionAnchor;
  public int amountElements = 4;

  public bool deactivatePrefabsOnAwake;
  public GameObject[] prefabs;

  public enum Direction {
    Left,
    Right
  };

  public Direction direction;

  private float _currentXOffset;
  private bool _shouldSpawn;

  private List<SceneryElement> _sceneryElements = new List<SceneryElement>();

  private void Awake() {
    if (deactivatePrefabsOnAwake) {
      // prefabs are only needed as templates to create the clones used for the sceneryElements
      // the original prefabs would waste execution time (frame drops)
      for (int i = 0; i < prefabs.Length; i++) {
        prefabs[i].SetActive(false);
      }
    }
    InititalizeSceneryElements();
    _shouldSpawn = true; // here it activates the spawning of SceneryElements
  }

  /// Finishes spawner, keeping the scenery as is without shifting parts.
  ///
  /// Must be called on end of mission.
  public void Finish() {
    FinishWith(null);
  }

  /// Finishes spawner, keeping the scenery as is without shifting parts. Replaces the element that is in at
  /// that moment with specified element (needed to protect the hotspot from being destroyed)
  ///
  /// Must be called on end of mission.
  public void FinishWith(SceneryElement element) {
    _shouldSpawn = false;

    // sort elements by distance to truck (from the direction where it comes at any time, e.g. right side on drive to left)
    if (direction == Direction.Left) {
      _sceneryElements.Sort((x, y) => y.transform.position.x.CompareTo(x.transform.position.x));
    } else {
      _sceneryElements.Sort((x, y) => x.transform.position.x.CompareTo(y.transform.position.x));
    }

    float anchorX = positionAnchor.position.x;

    bool hasInserted = false;
    for (int i = 0; i < _sceneryElements.Count; i++) {
      SceneryElement currElement = _sceneryElements[i];

      float currElementX = currElement.transform.position.x;

      if (direction == Direction.Left && currElementX > anchorX - shiftDistance ||
          direction == Direction.Right && currElementX < anchorX + shiftDistance) {
        // elements from here on are still too close to truck, skip
        continue;
      }

      if (element != null && !hasInserted) {
        // set element on the end, basically in the position next to where the rest is. so its at the end of the visible elements
        float positionX = direction == Direction.Left ? currElementX + currElement.width / 2 - element.width / 2 : currElementX - currElement.width / 2 + element.width / 2;
        Vector3 pos = element.transform.position;
        pos.x = positionX;

        element.transform.position = pos;
        element.gameObject.SetActive(true);

        hasInserted = true;
      }

      currElement.gameObject.SetActive(false);
    }

    _shouldSpawn = false;
  }

  /// Initializes scenery
  private void InititalizeSceneryElements() {
    List<GameObject> elements = new List<GameObject>(this.prefabs);
    elements.Shuffle();

    for (int i = 0; i < amountElements; i++) {
      // refill if amount of segments here insufficient
      if (elements.Count == 0) {
        elements.AddRange(prefabs);
        elements.Shuffle();
      }

      // pick any prefab from list
      GameObject prefab = elements[elements.Count - 1];
      elements.RemoveAt(elements.Count - 1);

      // create next element and prepare it for usage
      GameObject element = GameObject.Instantiate(prefab);
      SceneryElement sceneryElement = element.GetComponent<SceneryElement>();
      element.transform.SetParent(transform);
      element.transform.localScale = Vector3.one;
      element.transform.localPosition = Vector3.zero;
      element.SetActive(true);
      _currentXOffset += this._sceneryElements.Count == 0 ? 0 : sceneryElement.width / 2;

      // position right away after initializing, next to the previous element
      Vector3 localElementPosition = element.transform.localPosition;
      localElementPosition.x = this.direction == Direction.Left ? -_currentXOffset : _currentXOffset;
      element.transform.localPosition = localElementPosition;
      _currentXOffset += sceneryElement.width / 2;

      // add to our list
      _sceneryElements.Add(sceneryElement);
    }
  }

  /// Update is called once per frame
  private void Update() {
    // see script description on how scenery movement works
    if (!_shouldSpawn) {
      return;
    }

    float anchorX = positionAnchor.position.x;
    for (int i = 0; i < _sceneryElements.Count; i++) {
      SceneryElement currElement = _sceneryElements[i];
      if (ShouldShift(currElement, anchorX)) {
        Vector3 localElementPosition = currElement.transform.localPosition;
        _currentXOffset += currElement.width / 2;
        // position it to the right (or to the left) in the same distance it was when initialized.
        // we want the same tile sequence to repeat over and over again (as opposed to shuffling it again).
        localElementPosition.x = this.direction == Direction.Left ? -_currentXOffset : _currentXOffset;
        currElement.transform.localPosition = localElementPosition;
        _currentXOffset += currElement.width / 2;
      }
    }
  }

  private bool ShouldShift(SceneryElement element, float x) {
    if (direction == Direction.Left) {
      return element.transform.position.x - x > shiftDistance;
    } else {
      return x - element.transform.position.x > shiftDistance;
    }
  }

}
