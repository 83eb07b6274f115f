using UnityEngine;

/// <summary>
/// Starts the platform services and opens the game's pages outside the app.
/// </summary>
public class AppManager : Singleton<AppManager>
{
	const string contactEmail = "contact@colorshape.example";

	/// <summary>
	/// Starts the store and signs the player in to the platform.
	/// </summary>
	public void Warmup()
	{
		StoreManager.Shared.Warmup();
		Social.localUser.Authenticate(success => Debug.Log("Signed in to the platform: " + success));
	}

	public void OpenRatingPage()
	{
		Application.OpenURL("market://details?id=" + Application.identifier);
	}

	public void SendUsEmail()
	{
		Application.OpenURL("mailto:" + contactEmail + "?subject=ColorShape");
	}
}
