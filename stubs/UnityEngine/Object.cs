// Stand-in for the Unity engine: objects, game objects, components and the transform hierarchy.
// Only what the game's scripts call; the lifecycle itself runs in Host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Base of every engine object. A destroyed object compares equal to null, as in Unity.
	/// </summary>
	public class Object
	{
		internal bool mDestroyed;
		string mName;

		public virtual string name
		{
			get { return mName; }
			set { mName = value; }
		}

		static bool IsNull(Object o)
		{
			return ReferenceEquals(o, null) || o.mDestroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b))
				return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return !IsNull(o);
		}

		public override bool Equals(object other)
		{
			return ReferenceEquals(this, other) || (other == null && mDestroyed);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public static void Destroy(Object obj)
		{
			Host.Destroy(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			// Marks the topmost ancestor whatever object is passed, while Unity warns when the
			// object is not a root.
			Transform t = target is GameObject ? ((GameObject)target).transform : ((Component)target).transform;
			while (!ReferenceEquals(t.parent, null))
				t = t.parent;
			t.gameObject.mKeep = true;
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return Host.Instantiate(original, null, null);
		}

		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			return Host.Instantiate(original, parent, null);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			// The rotation is ignored here, unlike Unity, which applies it to the clone.
			return Host.Instantiate(original, null, position);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
		{
			// The rotation is ignored here as well.
			return Host.Instantiate(original, parent, position);
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return Host.Components.OfType<T>().FirstOrDefault(c => c && (c as Component).gameObject.activeInHierarchy);
		}
	}

	/// <summary>
	/// A node of the scene: a transform, components and an active flag.
	/// </summary>
	public sealed class GameObject : Object
	{
		internal List<Component> mComponents = new List<Component>();
		internal bool mActiveSelf = true;
		internal bool mIsPrefab;
		internal bool mKeep;
		Transform mTransform;

		public string tag = "Untagged";

		/// <summary>
		/// A RectTransform among the types becomes the object's transform, as Unity's UI objects have.
		/// </summary>
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			mTransform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
			Attach(mTransform);
			Host.AddRoot(this);
			foreach (Type type in components.Where(t => t != typeof(RectTransform)))
				AddComponent(type);
		}

		public Transform transform
		{
			get { return mTransform; }
		}

		public bool activeSelf
		{
			get { return mActiveSelf; }
		}

		public bool activeInHierarchy
		{
			get
			{
				if (!mActiveSelf || mDestroyed)
					return false;
				Transform parent = mTransform.parent;
				return ReferenceEquals(parent, null) ? !mIsPrefab : parent.gameObject.activeInHierarchy;
			}
		}

		public bool CompareTag(string value)
		{
			return tag == value;
		}

		public void SetActive(bool value)
		{
			if (value == mActiveSelf)
				return;
			bool wasActive = activeInHierarchy;
			List<Component> before = wasActive ? Host.ActiveComponents(this) : null;
			mActiveSelf = value;
			if (wasActive && !activeInHierarchy)
				Host.Deactivate(before);
			else if (!wasActive && activeInHierarchy)
				Host.Activate(this);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				foreach (Type required in require.Types)
				{
					if (GetComponent(required) == null)
						AddComponent(required);
				}
			}
			Component component = (Component)Activator.CreateInstance(type, true);
			Attach(component);
			if (activeInHierarchy)
				Host.Activate(this);
			return component;
		}

		internal void Attach(Component component)
		{
			component.mGameObject = this;
			mComponents.Add(component);
			Host.Register(component);
		}

		public Component GetComponent(Type type)
		{
			return mComponents.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.mDestroyed);
		}

		public T GetComponent<T>()
		{
			return mComponents.Where(c => !c.mDestroyed).OfType<T>().FirstOrDefault();
		}

		/// <summary>
		/// The object itself first, then its active descendants.
		/// </summary>
		public T GetComponentInChildren<T>()
		{
			return GetComponentsInChildren<T>().FirstOrDefault();
		}

		public T[] GetComponentsInChildren<T>()
		{
			List<T> found = new List<T>();
			foreach (GameObject go in Host.Tree(this, true))
				found.AddRange(go.GetComponents<T>());
			return found.ToArray();
		}

		public T[] GetComponents<T>()
		{
			return mComponents.Where(c => !c.mDestroyed).OfType<T>().ToArray();
		}
	}

	/// <summary>
	/// A part of a game object. Its name is the object's name.
	/// </summary>
	public class Component : Object
	{
		internal GameObject mGameObject;
		internal bool mAwoken;
		internal bool mStarted;

		public GameObject gameObject
		{
			get { return mGameObject; }
		}

		public Transform transform
		{
			get { return mGameObject.transform; }
		}

		public override string name
		{
			get { return mGameObject.name; }
			set { mGameObject.name = value; }
		}

		public bool CompareTag(string value)
		{
			return mGameObject.CompareTag(value);
		}

		public T GetComponent<T>()
		{
			return mGameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>()
		{
			return mGameObject.GetComponentInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return mGameObject.GetComponentsInChildren<T>();
		}
	}

	/// <summary>
	/// A component that can be switched on and off; OnEnable and OnDisable follow.
	/// </summary>
	public class Behaviour : Component
	{
		internal bool mEnabled = true;
		internal bool mOnEnableCalled;

		public bool enabled
		{
			get { return mEnabled; }
			set
			{
				if (mEnabled == value)
					return;
				mEnabled = value;
				if (mAwoken && gameObject.activeInHierarchy)
				{
					if (value)
						Host.Activate(gameObject);
					else
						Host.Deactivate(new List<Component> { this });
				}
			}
		}

		public bool isActiveAndEnabled
		{
			get { return mEnabled && !mDestroyed && gameObject.activeInHierarchy; }
		}
	}

	/// <summary>
	/// Base of the game's scripts: messages by name and coroutines.
	/// </summary>
	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Host.StartCoroutine(this, routine);
		}

		public Coroutine StartCoroutine(string methodName, object value)
		{
			var method = Host.FindMethod(GetType(), methodName, 1);
			return StartCoroutine((IEnumerator)method.Invoke(this, new[] { value }));
		}
	}

	/// <summary>
	/// A data asset, loaded through Resources or created in code.
	/// </summary>
	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject
		{
			return (T)CreateInstance(typeof(T));
		}

		public static ScriptableObject CreateInstance(Type type)
		{
			return (ScriptableObject)Activator.CreateInstance(type, true);
		}
	}

	/// <summary>
	/// Position in the hierarchy. The world position is the parent's plus the local one; rotation
	/// and scale are kept but not composed.
	/// </summary>
	public class Transform : Component
	{
		[NonSerialized] internal Transform mParent;
		[NonSerialized] internal List<Transform> mChildren = new List<Transform>();

		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 localEulerAngles;

		public Vector3 position
		{
			get { return ReferenceEquals(mParent, null) ? localPosition : mParent.position + localPosition; }
			set { localPosition = ReferenceEquals(mParent, null) ? value : value - mParent.position; }
		}

		public Transform parent
		{
			get { return mParent; }
			set { SetParent(value, true); }
		}

		public int childCount
		{
			get { return mChildren.Count; }
		}

		public Transform GetChild(int index)
		{
			return mChildren[index];
		}

		public void SetParent(Transform newParent)
		{
			SetParent(newParent, true);
		}

		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			GameObject go = gameObject;
			bool wasActive = go.activeInHierarchy;
			List<Component> before = wasActive ? Host.ActiveComponents(go) : null;
			Vector3 world = position;

			if (ReferenceEquals(mParent, null))
				Host.RemoveRoot(go);
			else
				mParent.mChildren.Remove(this);
			mParent = newParent;
			if (ReferenceEquals(newParent, null))
				Host.AddRoot(go);
			else
				newParent.mChildren.Add(this);

			if (worldPositionStays)
				position = world;

			if (wasActive && !go.activeInHierarchy)
				Host.Deactivate(before);
			else if (!wasActive && go.activeInHierarchy)
				Host.Activate(go);
		}

		public void Rotate(Vector3 axis, float angle)
		{
			// Adds axis times angle to the Euler angles, unlike Unity, which composes a rotation
			// of angle degrees about the axis; the two agree only for a single unit axis.
			localEulerAngles = localEulerAngles + axis * angle;
		}
	}

	/// <summary>
	/// The transform of a UI object, with its rectangle and anchoring offsets.
	/// </summary>
	public class RectTransform : Transform
	{
		/// <summary>
		/// A plain field that anchoredPosition and the offsets never change, unlike Unity, where
		/// the rectangle follows from anchors, offsets and the parent's size.
		/// </summary>
		public Rect rect = new Rect(0, 0, 100, 100);
		public Vector2 anchoredPosition;
		public Vector2 offsetMin;
		public Vector2 offsetMax;
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type[] Types { get; private set; }

		public RequireComponent(Type requiredComponent)
		{
			Types = new[] { requiredComponent };
		}

		public RequireComponent(Type requiredComponent, Type requiredComponent2)
		{
			Types = new[] { requiredComponent, requiredComponent2 };
		}

		public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3)
		{
			Types = new[] { requiredComponent, requiredComponent2, requiredComponent3 };
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class CreateAssetMenuAttribute : Attribute
	{
		public string fileName { get; set; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName)
		{
		}
	}
}
