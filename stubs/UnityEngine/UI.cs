// Stand-in for the Unity engine: UI, event system, events and scene management. UI components keep
// the values the game sets and draw nothing.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public struct ColorBlock
	{
		public Color normalColor { get; set; }
		public Color highlightedColor { get; set; }
		public Color pressedColor { get; set; }
		public float colorMultiplier { get; set; }
	}

	public class AnimationTriggers
	{
		public string normalTrigger { get; set; }
		public string highlightedTrigger { get; set; }
		public string pressedTrigger { get; set; }
		public string disabledTrigger { get; set; }
	}

	public class Selectable : Behaviour
	{
		public bool interactable = true;
		public ColorBlock colors;
		public AnimationTriggers animationTriggers = new AnimationTriggers();

		/// <summary>
		/// The Image on the same object.
		/// </summary>
		public Image image
		{
			get { return GetComponent<Image>(); }
		}
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent
		{
		}

		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class ScrollRect : Behaviour
	{
		public RectTransform content;
	}

	public class LayoutGroup : Behaviour
	{
		public RectOffset padding = new RectOffset();
	}

	public class HorizontalLayoutGroup : LayoutGroup
	{
	}

	public class VerticalLayoutGroup : LayoutGroup
	{
	}

	public class ContentSizeFitter : Behaviour
	{
	}

	public class ToggleGroup : Behaviour
	{
	}
}

namespace UnityEngine.EventSystems
{
	/// <summary>
	/// The scene's event system; nothing is drawn, so no pointer is ever over an object.
	/// </summary>
	public class EventSystem : Behaviour
	{
		public bool sendNavigationEvents = true;

		public static EventSystem current { get; private set; }

		public bool IsPointerOverGameObject(int pointerId)
		{
			return false;
		}

		void OnEnable()
		{
			current = this;
		}

		void OnDisable()
		{
			if (current == this)
				current = null;
		}
	}

	public class BaseEventData
	{
	}

	public interface ISelectHandler
	{
		void OnSelect(BaseEventData eventData);
	}

	public interface IDeselectHandler
	{
		void OnDeselect(BaseEventData eventData);
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public delegate void UnityAction<T0>(T0 arg0);

	/// <summary>
	/// The scene has no file here: the listeners that the host adds stand for the ones a scene
	/// saves, so a clone of a prefab calls its own components, and the host reads their methods.
	/// </summary>
	public class UnityEvent
	{
		internal List<UnityAction> mListeners = new List<UnityAction>();

		public void AddListener(UnityAction call)
		{
			mListeners.Add(call);
		}

		public int GetPersistentEventCount()
		{
			return mListeners.Count;
		}

		public string GetPersistentMethodName(int index)
		{
			return mListeners[index].Method.Name;
		}

		public void Invoke()
		{
			foreach (UnityAction call in mListeners.ToArray())
				call();
		}
	}

	public class UnityEvent<T0>
	{
		List<UnityAction<T0>> mListeners = new List<UnityAction<T0>>();

		public void AddListener(UnityAction<T0> call)
		{
			mListeners.Add(call);
		}

		public void RemoveListener(UnityAction<T0> call)
		{
			mListeners.Remove(call);
		}

		public void Invoke(T0 arg0)
		{
			foreach (UnityAction<T0> call in mListeners.ToArray())
				call(arg0);
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single,
	}

	public class AsyncOperation
	{
	}

	/// <summary>
	/// A load happens at the end of the frame: the scene's objects go, unless kept, and the
	/// builder the host registered for the name runs. An unknown name throws.
	/// </summary>
	public static class SceneManager
	{
		public static void LoadScene(string sceneName)
		{
			Host.LoadScene(sceneName);
		}

		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			Host.LoadScene(sceneName);
			return new AsyncOperation();
		}

		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
		{
			return LoadSceneAsync(sceneName);
		}
	}
}
