using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The loading screen on the loading object; loads the named scene.
/// </summary>
public class Loading : MonoBehaviour {

	public void LoadScene(string sceneName) {
		SceneManager.LoadScene(sceneName);
	}
}
