/*
 * Counter badge that each frame paints its background in the color set's main color and its text
 * in the set's background color. When the type changes it sets the layout's left padding for that
 * type and asks AssetLoader for the sprite matching this counter.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace ColorShape.UI {
	[ExecuteInEditMode]
	public class Counter : MonoBehaviour {
		public enum Type {
			Coins,
			Diamond,
			ActionCoins,
		}
		
		public Type type;
		
		public ColorSet colorSet;
		public TextMeshProUGUI countText;
		
		private int mCount;
		/// <summary>
		/// Nullable so the first Update always runs RefreshDisplay.
		/// </summary>
		private Type? mLoadedType;
		
		private Image mBackgroundImage;
		private HorizontalLayoutGroup mHorizontalLayoutGroup;
		
		public int Count {
			set {
				mCount = value;
				// "N0" gives group separators and no decimals in the localizer's culture, e.g.
				// 12345 shows as "12,345" in an English culture.
				countText.text = mCount.ToString("N0", Localizer.Shared.CurrentCultureInfo);
			}
		}
		
		private void Awake() {
			mBackgroundImage = GetComponent<Image>();
			mHorizontalLayoutGroup = GetComponent<HorizontalLayoutGroup>();
		}
		
		private void Update () {
			
			Color color = colorSet.GetMainColor();
			// Avoid useless material changes
			if (mBackgroundImage.color != color) {
				mBackgroundImage.color = color;
			}
			
			Color textColor = colorSet.GetBackgroundColor();
			if (countText.color != textColor) {
				countText.color = textColor;
			}
			
			if (mLoadedType != type) {
				RefreshDisplay(type);
				mLoadedType = type;
			}
		}
		
		private void RefreshDisplay(Type type) {
			switch (type) {
				case Type.Coins:
					mHorizontalLayoutGroup.padding.left = 10;
					break;

				case Type.Diamond:
					mHorizontalLayoutGroup.padding.left = 10;
					break;

				case Type.ActionCoins:
					// ActionCoins gets a wider left padding than the other two types, which share
					// 10.
					mHorizontalLayoutGroup.padding.left = 28;
					break;

				default:
					break;
			}
			
			// Runs for every type, including any the switch leaves to the default case.
			mBackgroundImage.sprite = AssetLoader.GetSprite(this);
		}
	}
}
