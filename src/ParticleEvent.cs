/*
 * Particle-effect categories, with None as the default zero value.
 */
using UnityEngine;

public enum ParticleEvent
{
	None,
	Attack,
	UI
}
