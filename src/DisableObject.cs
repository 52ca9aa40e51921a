/*
 * Deactivates its GameObject time seconds after each enable.
 */
using UnityEngine;

public class DisableObject : MonoBehaviour {

    public float time;

    void OnEnable()
    {
        Invoke("Disable", time);
    }

    void Disable()
    {
        gameObject.SetActive(false);
    }
}
