/*
 * Round UI button that, in edit mode as well as play mode, repaints its own Image each frame with
 * the color set's main color and swaps the icon sprite whenever the chosen icon changes.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ColorShape.UI {
	[ExecuteInEditMode]
	public class CircleButton : MonoBehaviour {
		public enum Icon {
			Leaderboard,
			NoAds,
			Achievements,
			Replay,
			Share,
			SoundOff,
			SoundOn,
		    Rating,
		}
		
		public Icon icon;
		public ColorSet colorSet;
		public Image iconImage;

        private Button mButton;
		/// <summary>
		/// Null until the first Update, so the first frame always loads a sprite for the current
		/// icon.
		/// </summary>
		private Icon? mLoadedIcon;
		private Image mBackgroundImage;

		private void Awake() {
			mButton = GetComponent<Button>();
			mBackgroundImage = GetComponent<Image>();
			
			// Only the pressed state has its own trigger; normal, highlighted and disabled all map
			// to "Idle", so the animator needs just those two states.
			AnimationTriggers trigger = new AnimationTriggers();
			trigger.normalTrigger = "Idle";
			trigger.pressedTrigger = "Pressed";
			trigger.disabledTrigger = "Idle";
			trigger.highlightedTrigger = "Idle";
			mButton.animationTriggers = trigger;
		}
		
		private void Update () {
			Color color = colorSet.GetMainColor();
			// Avoid useless material changes
			if (mBackgroundImage.color != color) {
				mBackgroundImage.color = color;
			}
			
			// Comparing with the last loaded icon keeps AssetLoader from being queried every
			// frame; a sprite is fetched only when the icon value changes.
			if (mLoadedIcon != icon) {
				iconImage.sprite = AssetLoader.GetSprite(icon);
				mLoadedIcon = icon;
			}
		}
	}
}
