/*
 * Loads every TailSkin asset from the Resources folder TailSkins once, on first use of the lazy
 * Shared singleton, and answers all lookups from that array.
 */
using System.Linq;

public class TailSkinProvider
{
	#region Private members

	static TailSkinProvider mShared = null;

	TailSkin[] mLoadedSkins;

	#endregion

	#region Constructor

	TailSkinProvider()
	{
        mLoadedSkins = UnityEngine.Resources.LoadAll<TailSkin>("TailSkins");
    }

    #endregion

    #region Public members

    // Singleton
    public static TailSkinProvider Shared
	{
		get { return mShared ?? (mShared = new TailSkinProvider()); }
	}

	public TailSkin[] GetAvailableTailSkins()
	{
		// Returns a new array sorted by price on each call.
		return mLoadedSkins.OrderBy(sk => sk.price).ToArray();
	}

	public TailSkin GetSkin(string identifier)
	{
		return mLoadedSkins.FirstOrDefault(sk => sk.identifier == identifier);
	}

	public TailSkin GetDefaultSkin()
	{
		var defaultSkin = mLoadedSkins.FirstOrDefault(sk => sk.identifier == "default");
		if (defaultSkin != null)
			return defaultSkin;
		
		// Falls back to the first loaded skin when none is named default, or null when nothing
		// loaded.
		return mLoadedSkins.FirstOrDefault(); // or first
	}

	#endregion
}
