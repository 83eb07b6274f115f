/*
 * Base for preview widgets: setting TintColor stores the color set and calls the RefreshTintColor
 * hook, which subclasses override to apply it.
 */
using ColorShape;

public abstract class ExampleViewer : UnityEngine.MonoBehaviour {
	private ColorSet mTintColor;

	public ColorSet TintColor {
		get { return mTintColor; }
		set {
			mTintColor = value;
			RefreshTintColor();
		}
	}

	protected virtual void RefreshTintColor() {}
}
