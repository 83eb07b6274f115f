/*
 * Start tints the scenery, fills the list with the provider's available skins and shows the
 * current coins. While the component is enabled, the counter follows PlayerManager.OnCoinsChanged,
 * so buying a skin updates it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using ColorShape;
using ColorShape.UI;

/// <summary>
/// The trail skins screen: lists the available skins and shows the player's coins.
/// </summary>
public class CustomizationComponent : MonoBehaviour
{
	public TailSkinList tailSkinList;
	public Counter coinsCounter;
	public Scenery scenery;
	public AudioClip clickFx;

	private void Start() {
		scenery.Color = SceneryColorSet.Customization.GetPrimaryColor();
		tailSkinList.Skins = TailSkinProvider.Shared.GetAvailableTailSkins();
		coinsCounter.Count = PlayerManager.Instance.Coins;
	}

	private void OnEnable() {
		PlayerManager.OnCoinsChanged += OnPlayerCoinsChanged;
	}

	private void OnDisable() {
		// Unsubscribing here stops the static event from calling this screen once it is disabled
		// or destroyed.
		PlayerManager.OnCoinsChanged -= OnPlayerCoinsChanged;
	}

	public void OnBackButtonClicked() {
		SceneManager.LoadSceneAsync("Home", LoadSceneMode.Single);
		SoundManager.Instance.Play(clickFx);
	}

	private void OnPlayerCoinsChanged(int amount) {
		coinsCounter.Count = amount;
	}
}
