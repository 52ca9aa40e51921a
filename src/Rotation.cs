using UnityEngine;

/// <summary>
/// Turns speed degrees about Y every frame, so the rate tracks frame rate.
/// </summary>
public class Rotation : MonoBehaviour
{
	public float speed = 0.5f;
	// Update is called once per frame
	void Update()
	{
		transform.Rotate(0f, speed, 0f);
	}
}
