/*
 * Forwards a symbol and a tail skin to the sibling HeroRenderer, and tints the highlight box with
 * the symbol's color.
 */
using UnityEngine;

namespace ColorShape.UI {
	[RequireComponent(typeof(HeroRenderer))]
	public class CustomableHero : MonoBehaviour {
		public HighlightBox box;
		
		private Symbol mSymbol;
		
		private HeroRenderer mHeroRenderer;
		
		public Symbol Symbol {
			get { return mSymbol; }
			set { 
				mSymbol = value;
				// mHeroRenderer is set in Awake, so assigning Symbol or Skin before Awake has run
				// hits a null renderer.
				mHeroRenderer.Symbol = value;
				box.colorSet = value.Color;
			}
		}
		
		public TailSkin Skin {
			set { 
				mHeroRenderer.Skin = value;
			}
		}
		
		void Awake() {
			mHeroRenderer = GetComponent<HeroRenderer>();
		}
	}
}
