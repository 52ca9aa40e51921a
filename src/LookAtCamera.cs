using UnityEngine;

public class LookAtCamera : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // Finds the camera by name every frame; nothing is found if no object is called Main
        // Camera.
        transform.LookAt(GameObject.Find("Main Camera").transform);
	}
}
