using UnityEngine;

/// <summary>
/// Starts loading MainMenu in Awake through the Loading component.
/// </summary>
public class StartupScene : MonoBehaviour {

	public GameObject loading;

	// Use this for initialization
	void Awake () {

		loading.GetComponent<Loading> ().LoadScene ("MainMenu");

	}
}
