/*
 * Static helper whose Mute method tests whether the app runs as an iPhone player.
 */
using UnityEngine;

public
class xCodeBridge {
    public static void Mute() {
        if (Application.platform == RuntimePlatform.IPhonePlayer) {
        }
    }
}
