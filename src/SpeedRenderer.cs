/*
 * Places a particle emitter just above the top of the main camera's view, stretches it across the
 * screen width, and lets callers pause or resume it.
 */
using UnityEngine;

public class SpeedRenderer : MonoBehaviour {
    private ParticleSystem mParticleSystem;

    void Awake () {
        mParticleSystem = GetComponent<ParticleSystem>();

        // Orthographic size is half the view height, so this is the full height. The emitter sits
        // one unit beyond half of it.
        float sHeight = Camera.main.orthographicSize * 2.0f;
        float sWidth = sHeight * Camera.main.aspect;
        transform.position = new Vector3 (0, sHeight / 2 + 1f, 0);

        ParticleSystem.ShapeModule shape = mParticleSystem.shape;
        shape.radius = sWidth / 2;
    }

    public void TogglePause (bool paused) {
        if (paused) {
            mParticleSystem.Pause();
        } else {
            mParticleSystem.Play();
        }
    }
}
