/*
 * Gameplay-selection screen. The tap or swipe button records that mode in PlayerManager, loads the
 * Game scene and plays the click. Escape loads Game without changing the recorded mode.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using BayatGames.Windy;
using ColorShape.UI;
using ColorShape;

public class GameplayComponent : MonoBehaviour
{
	public AudioClip clickFx;
    public EventSystem eventSystem;
	public Button tapButton;

	private void Start() {
        AdsManager.Instance.HideBanner();
    }

	private void Update() {
		BackTouchAndroid();
		HandleMenuButtonAppleTV();
	}

	public void OnTapGameplayButtonClicked() {
		PlayerManager.Instance.SelectTapGameplay();
		SceneManager.LoadSceneAsync("Game", LoadSceneMode.Single);
		SoundManager.Instance.Play(clickFx);
	}

	public void OnSwipeGameplayButtonClicked() {
		PlayerManager.Instance.SelectSwipeGameplay();
		SceneManager.LoadSceneAsync ("Game", LoadSceneMode.Single);
		SoundManager.Instance.Play(clickFx);
	}

	/// <summary>
	/// Escape goes straight to Game and keeps whichever gameplay mode was already selected.
	/// </summary>
	private void BackTouchAndroid() {
		if (Input.GetKeyDown(KeyCode.Escape))
			SceneManager.LoadSceneAsync("Game", LoadSceneMode.Single);
	}

	private void HandleMenuButtonAppleTV() {
	}

}
