/*
 * Requests 60 frames per second and creates the game context on Awake.
 */
using strange.extensions.context.impl;
using UnityEngine;

public class GameRoot : ContextView {

    void Awake() {
        Application.targetFrameRate = 60;

        context = new GameContext(this);
    }
}
