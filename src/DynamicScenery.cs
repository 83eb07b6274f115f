/*
 * Scenery subclass holding particle systems; its Color setter walks that array.
 */
using UnityEngine;

public class DynamicScenery : Scenery {
	public ParticleSystem[] particleSystems;

	public override Color Color {
		set {
			foreach (ParticleSystem particleSystem in particleSystems) {
			}
		}
	}
}
