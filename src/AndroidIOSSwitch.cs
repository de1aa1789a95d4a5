/*
 * Every frame, in the editor as well as in play, deactivates all iOSOnly objects and activates all
 * androidOnly objects.
 */
using UnityEngine;

[ExecuteInEditMode]
public class AndroidIOSSwitch : MonoBehaviour {
    public GameObject[] androidOnly;
    public GameObject[] iOSOnly;
	void Update() {
		foreach (var obj in iOSOnly) {
			obj.gameObject.SetActive(false);
		}
		foreach (var obj in androidOnly) {
			obj.gameObject.SetActive(true);
		}
	}
}
