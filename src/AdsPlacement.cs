/*
 * Hooks that an ads object implements for each screen or gameplay moment.
 */
using UnityEngine;

public interface AdsPlacement
{
	void OnLoading();
	void OnHomeButton();
	void OnNextButton();
	void OnReplayButton();
	void OnGamePause();
	void OnGameFail();
	void OnGameComplete();
	void OnMoreGames();
	void OnExitScreen();
	void OnSettingsScreen();
}
