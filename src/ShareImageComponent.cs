/*
 * Builds a score image for sharing. Setting Score writes the number and colors this object's
 * SpriteRenderer with the primary color of the score's rank; Start loads the store badges and
 * localized labels for the current locale.
 */
using UnityEngine;
using TMPro;
using ColorShape;

public class ShareImageComponent : MonoBehaviour {
	public SpriteRenderer badgeIOS;
	public SpriteRenderer badgeAndroid;
	public TextMeshPro scoreText;
	public TextMeshPro myScoreText;
	public TextMeshPro downloadText;
	
	private int mScore;

	public int Score {
		get { return mScore; }
		set {
			mScore = value;
			scoreText.text = mScore.ToString();
			ColorShape.RankColorSet rankColorSet = ColorShape.Colors.GetRankColor(mScore);
			SpriteRenderer background = GetComponent<SpriteRenderer>();
			background.color = rankColorSet.GetPrimaryColor();
		}
	}
	
	// Use this for initialization
	void Start () {
		string locale = Localizer.Shared.CurrentLocale;
		// The locale is appended to the resource path; if no such sprite exists, Resources.Load
		// returns null and the badge shows nothing.
		badgeIOS.sprite = Resources.Load<Sprite>(string.Format("Share/ov_appstore_badge_{0}", locale));
		badgeAndroid.sprite = Resources.Load<Sprite>(string.Format("Share/ov_playstore_badge_{0}", locale));
		
		myScoreText.text = Localizer.Shared.Localize("share.label.myscore");
		downloadText.text = Localizer.Shared.Localize("share.label.download");
	}
}
