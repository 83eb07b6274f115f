// Stand-in for the UI Extensions package (the first commit carries its Accordion): the scroll snap
// that holds the pages, the text with links, and the curved text effect.
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.UI.Extensions
{
	/// <summary>
	/// Its pages are the children of the ScrollRect's content.
	/// </summary>
	public class HorizontalScrollSnap : Behaviour
	{
		Transform Container
		{
			get { return GetComponent<ScrollRect>().content; }
		}

		public void AddChild(GameObject go, bool worldPositionStays)
		{
			go.transform.SetParent(Container, worldPositionStays);
		}

		public void RemoveAllChildren(out GameObject[] childrenRemoved)
		{
			childrenRemoved = Container.mChildren.Select(t => t.gameObject).ToArray();
			foreach (GameObject child in childrenRemoved)
				child.transform.SetParent(null, true);
		}

		/// <summary>
		/// Slides the content so that the page shows.
		/// </summary>
		public void GoToScreen(int screenIndex)
		{
			RectTransform content = (RectTransform)Container;
			content.anchoredPosition = new Vector2(-screenIndex * ((RectTransform)transform).rect.width, content.anchoredPosition.y);
		}
	}

	public class TextPic : Text
	{
		public class HrefClickEvent : UnityEvent<string>
		{
		}

		public HrefClickEvent onHrefClick = new HrefClickEvent();
	}

	public class CurvedText : Behaviour
	{
	}
}
