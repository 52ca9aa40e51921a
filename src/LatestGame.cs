/*
 * Shows a promoted game's icon from ReadXMLData and opens its store link on click; if that data
 * isn't loaded when enabled, the object deactivates itself.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class LatestGame : MonoBehaviour {

	RawImage gameIcon;

	Button latestGameButton;
	void Awake()
	{
		gameIcon = GetComponent<RawImage> ();

		latestGameButton = GetComponent<Button> ();
		latestGameButton.onClick.AddListener (() => {
			ViewLatestGame ();
		});
	}

	void OnEnable () {

		if (ReadXMLData.Instance && ReadXMLData.Instance.dataLoaded)
		{
			gameIcon.texture = ReadXMLData.Instance.iconTexture;
		}else
		{
			gameObject.SetActive (false);
		}
	}

	void ViewLatestGame()
	{
		Application.OpenURL(ReadXMLData.Instance.playStoreLink);
	}


}
