using UnityEngine;

public class SceneryElement : MonoBehaviour {

  // width of element in world units (ignores scale)
  public float width;

}
