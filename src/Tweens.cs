/*
 * Serializable tween settings: start and end vectors, speed, start delay, tween type and easing.
 */
using UnityEngine;

[System.Serializable]
public class Tweens
{
	public Vector3 initialVector;
	public Vector3 finalVector;
	public float speed =0.1f;
	public float startingWait;
	public TweenType tweenType;
	public LeanTweenType type;


}
