/*
 * Keeps the music and sound-effect settings in PlayerPrefs and mirrors them on the on/off buttons.
 * A stored 0, the default, means enabled and 1 means disabled. Start registers this object on
 * GameController, syncs the buttons and starts the home music. The music toggles only save the
 * setting and raise musicCheck; the next Update then stops or plays the music source to match.
 */
using UnityEngine;
using UnityEngine.Audio;

public class SoundControl : MonoBehaviour {

	public AudioSource mainMenuMusicManager;
	public AudioSource mainMenuSoundManager;

	public AudioClip buttonClickSound;
	public AudioClip homeMusic;
	public AudioClip storeMusic;
	public AudioClip missionSelectionMusic;
	public AudioClip PurchaseSound;
	public AudioClip typingSound;

	public GameObject musicOnButton, musicOffButton, soundOnButton, soundOffButton;

	// Use this for initialization
	void Start () {

		Singleton<GameController>.Instance.soundControl = this;

		if(isMusicOn()){
			musicOnButton.SetActive(true);
			musicOffButton.SetActive(false);
		}
		else{
			musicOnButton.SetActive(false);
			musicOffButton.SetActive(true);
		}

		if(isSoundOn()){
			soundOnButton.SetActive(true);
			soundOffButton.SetActive(false);
		}
		else{
			soundOnButton.SetActive(false);
			soundOffButton.SetActive(true);
		}

		mainMenuMusicManager.clip = homeMusic;
		if (isMusicOn()) {
			mainMenuMusicManager.Play();		
		}

	}

	public void MusicOn(){
		if(isSoundOn()){
			mainMenuSoundManager.PlayOneShot(buttonClickSound);
		}
		setMusic(0);
		musicCheck = true;
		musicOnButton.SetActive(true);
		musicOffButton.SetActive(false);
	}

	public void MusicOff(){
		if (isSoundOn()) {
			mainMenuSoundManager.PlayOneShot (buttonClickSound);
		}
		setMusic(1);
		musicCheck = true;
		musicOnButton.SetActive(false);
		musicOffButton.SetActive(true);
	}

	/// <summary>
	/// The click check runs before the change, so turning sound on is silent and turning it off
	/// still clicks.
	/// </summary>
	public void soundOn(){
		if(isSoundOn()){
			mainMenuSoundManager.PlayOneShot(buttonClickSound);
		}
		setSound(0);
		soundOnButton.SetActive(true);
		soundOffButton.SetActive(false);
	}

	public void soundOff(){
		if(isSoundOn()){
			mainMenuSoundManager.PlayOneShot(buttonClickSound);
		}
		
		setSound(1);
		soundOnButton.SetActive(false);
		soundOffButton.SetActive(true);
	}

	//		method to check sound and music is turned on or not
	public static bool isSoundOn() {
		
		// A missing key reads as 0, so sound starts enabled on a fresh install.
		if (PlayerPrefs.GetInt ("sound", 0) == 0)
			return true;
		return false;	
	}

	public static bool isMusicOn() {
		if (PlayerPrefs.GetInt ("music", 0) == 0)
			return true;
		return false;	
	}

	/*********************Setting sounds*********************/
	public static void setMusic(int val) {
		
		PlayerPrefs.SetInt ("music", val);

	}

	public static void setSound(int val) {
		
		PlayerPrefs.SetInt ("sound", val);

	}

	/// <summary>
	/// Set by the music buttons and cleared by Update after one pass.
	/// </summary>
	public bool musicCheck;

	void Update(){

		if(musicCheck){

			// Values other than 0 or 1 leave playback unchanged.
			if (PlayerPrefs.GetInt ("music", 0) == 1) {
				mainMenuMusicManager.Stop ();
			} else if (PlayerPrefs.GetInt ("music", 0) == 0) {
				// Play restarts the current clip from the beginning, even if it is already
				// playing.
				mainMenuMusicManager.Play ();
			}
			musicCheck = false;
		}

	}

}
