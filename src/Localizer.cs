using System.Collections.Generic;
using System.Globalization;
using ColorShape;
using UnityEngine;

/// <summary>
/// The game's strings in the player's language, from Resources/Strings/&lt;language&gt;.txt, one
/// key=value a line; English where the game has no strings for the language.
/// </summary>
public class Localizer
{
	#region Private members

	static Localizer mShared = null;

	Dictionary<string, string> mStrings = new Dictionary<string, string>();
	CultureInfo mCultureInfo;

	#endregion

	#region Constructor

	Localizer()
	{
		mCultureInfo = Utils.GetCultureInfoFromSystemLanguageName(Application.systemLanguage.ToString());
		TextAsset strings = mCultureInfo != null ? Resources.Load<TextAsset>("Strings/" + mCultureInfo.TwoLetterISOLanguageName) : null;
		if (strings == null)
		{
			mCultureInfo = Utils.GetCultureInfoFromSystemLanguageName("English");
			strings = Resources.Load<TextAsset>("Strings/" + mCultureInfo.TwoLetterISOLanguageName);
		}

		foreach (string line in strings.text.Split('\n'))
		{
			int separator = line.IndexOf('=');
			if (separator > 0)
				mStrings[line.Substring(0, separator).Trim()] = line.Substring(separator + 1).Trim();
		}
	}

	#endregion

	#region Public members

	public static Localizer Shared
	{
		get { return mShared ?? (mShared = new Localizer()); }
	}

	/// <summary>
	/// The two-letter language code, e.g. "en".
	/// </summary>
	public string CurrentLocale
	{
		get { return mCultureInfo.TwoLetterISOLanguageName; }
	}

	public CultureInfo CurrentCultureInfo
	{
		get { return mCultureInfo; }
	}

	/// <summary>
	/// An unknown key is given back as it is.
	/// </summary>
	public string Localize(string key)
	{
		string value;
		return mStrings.TryGetValue(key, out value) ? value : key;
	}

	#endregion
}
