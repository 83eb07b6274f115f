// Stand-in for the Unity engine: the host world. It keeps the scene and runs the frames that Unity
// would run (Start, FixedUpdate, physics, Update, coroutines, animator events, destroys, scene
// loads). The start (example/) and the tests drive it: they register scenes and assets, set the
// input and run frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.Events;

namespace UnityEngine
{
	public static class Host
	{
		public const float FrameTime = 1f / 60f;

		static List<GameObject> mRoots = new List<GameObject>();
		static List<Component> mComponents = new List<Component>();
		static List<Coroutine> mCoroutines = new List<Coroutine>();
		static List<Object> mPendingDestroys = new List<Object>();
		static List<KeyValuePair<int, Action>> mLater = new List<KeyValuePair<int, Action>>();
		static Dictionary<string, Action> mScenes = new Dictionary<string, Action>();
		static Dictionary<string, Object> mAssets = new Dictionary<string, Object>();
		static Dictionary<Tuple<Type, string, int>, MethodInfo> mMethods = new Dictionary<Tuple<Type, string, int>, MethodInfo>();
		static string mPendingScene;
		static int mSuspended;
		static int mFrame;

		#region Host calls

		/// <summary>
		/// Set once the game has called Application.Quit.
		/// </summary>
		public static bool QuitRequested { get; internal set; }

		public static string ActiveScene { get; private set; }

		/// <summary>
		/// The objects at the top of the hierarchy, in creation order, kept ones included.
		/// </summary>
		public static List<GameObject> Roots
		{
			get { return mRoots.ToList(); }
		}

		public static void RegisterScene(string name, Action build)
		{
			mScenes[name] = build;
		}

		public static void RegisterAsset(string path, Object asset)
		{
			mAssets[path] = asset;
		}

		/// <summary>
		/// A prefab: an object kept out of the scene, with no lifecycle, that Instantiate clones.
		/// </summary>
		public static GameObject Prefab(string name, params Type[] components)
		{
			mSuspended++;
			GameObject go = new GameObject(name, components);
			mSuspended--;
			go.mIsPrefab = true;
			RemoveRoot(go);
			return go;
		}

		/// <summary>
		/// The key reads as pressed during the next frame.
		/// </summary>
		public static void PressKey(KeyCode key)
		{
			Input.mKeysDown.Add(key);
		}

		/// <summary>
		/// The touches that Input gives during the next frame.
		/// </summary>
		public static void SetTouches(params Touch[] touches)
		{
			Input.mTouches = touches;
		}

		public static void Frame()
		{
			mFrame++;
			// Each frame advances by a fixed 1/60 s times timeScale, unlike Unity, which measures
			// the real time since the last frame.
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;

			foreach (var later in mLater.Where(l => l.Key <= mFrame).ToList())
			{
				mLater.Remove(later);
				later.Value();
			}

			RunStarts();
			if (Time.timeScale > 0f)
			{
				// FixedUpdate and the physics step run once per frame with the frame's delta,
				// unlike Unity, which runs them zero or more times a frame at a fixed timestep.
				SendAll("FixedUpdate");
				Physics2D.Step(Time.deltaTime);
			}
			SendAll("Update");
			RunCoroutines(false);
			Animator.SendEvents(mFrame);
			RunCoroutines(true);

			Input.mKeysDown.Clear();
			Input.mTouches = new Touch[0];

			foreach (Object obj in mPendingDestroys.ToList())
				DestroyNow(obj);
			mPendingDestroys.Clear();

			if (mPendingScene != null)
			{
				string scene = mPendingScene;
				mPendingScene = null;
				LoadNow(scene);
			}
		}

		/// <summary>
		/// Back to an empty world: objects are destroyed (OnDisable runs), then every registration,
		/// preference, input and outside stand-in starts over.
		/// </summary>
		public static void Reset()
		{
			foreach (GameObject root in mRoots.ToList())
				DestroyNow(root);
			foreach (Component c in mComponents)
			{
				c.mDestroyed = true;
				c.gameObject.mDestroyed = true;
			}
			mRoots.Clear();
			mComponents.Clear();
			mCoroutines.Clear();
			mPendingDestroys.Clear();
			mLater.Clear();
			mScenes.Clear();
			mAssets.Clear();
			mPendingScene = null;
			ActiveScene = null;
			QuitRequested = false;
			Time.timeScale = 1f;
			Time.time = 0f;
			Input.mKeysDown.Clear();
			Input.mTouches = new Touch[0];
			PlayerPrefs.mValues.Clear();
			Resources.mLoaded.Clear();
			Animator.mQueue.Clear();
			Social.Reset();
			GoogleMobileAds.Api.RewardBasedVideoAd.Reset();
			UnityEngine.Purchasing.UnityPurchasing.Reset();
		}

		#endregion

		#region Inside the stand-ins

		internal static IEnumerable<Component> Components
		{
			get { return mComponents.ToList(); }
		}

		internal static Object Asset(string path)
		{
			Object asset;
			return mAssets.TryGetValue(path, out asset) ? asset : null;
		}

		internal static IEnumerable<KeyValuePair<string, Object>> Assets
		{
			get { return mAssets; }
		}

		/// <summary>
		/// Runs the action at the start of a later frame, that many frames on, as an answer from
		/// outside comes.
		/// </summary>
		internal static void Later(Action action, int frames = 1)
		{
			mLater.Add(new KeyValuePair<int, Action>(mFrame + frames, action));
		}

		internal static int CurrentFrame
		{
			get { return mFrame; }
		}

		internal static void LoadScene(string name)
		{
			if (!mScenes.ContainsKey(name))
				throw new ArgumentException("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
			mPendingScene = name;
		}

		internal static void AddRoot(GameObject go)
		{
			if (!go.mIsPrefab)
				mRoots.Add(go);
		}

		internal static void RemoveRoot(GameObject go)
		{
			mRoots.Remove(go);
		}

		internal static void Register(Component component)
		{
			mComponents.Add(component);
		}

		/// <summary>
		/// The object and its descendants, depth first; with activeOnly, inactive branches are left out.
		/// </summary>
		internal static IEnumerable<GameObject> Tree(GameObject go, bool activeOnly)
		{
			if (activeOnly && !go.mActiveSelf)
				yield break;
			yield return go;
			foreach (Transform child in go.transform.mChildren.ToList())
			{
				foreach (GameObject descendant in Tree(child.gameObject, activeOnly))
					yield return descendant;
			}
		}

		internal static List<Component> ActiveComponents(GameObject go)
		{
			return Tree(go, true).SelectMany(g => g.mComponents).ToList();
		}

		#endregion

		#region Lifecycle

		/// <summary>
		/// Awake, then OnEnable, for each component of an object that has become active, unless a
		/// scene or a clone is still being built.
		/// </summary>
		internal static void Activate(GameObject go)
		{
			if (mSuspended > 0 || !go.activeInHierarchy)
				return;
			foreach (Component c in ActiveComponents(go))
			{
				if (c.mDestroyed || !c.gameObject.activeInHierarchy)
					continue;
				if (!c.mAwoken)
				{
					c.mAwoken = true;
					Send(c, "Awake");
				}
				Behaviour b = c as Behaviour;
				if (b != null && b.mEnabled && !b.mOnEnableCalled && b.gameObject.activeInHierarchy && !b.mDestroyed)
				{
					b.mOnEnableCalled = true;
					Send(b, "OnEnable");
				}
			}
		}

		internal static void Deactivate(List<Component> components)
		{
			foreach (Component c in components)
			{
				Behaviour b = c as Behaviour;
				if (b != null && b.mOnEnableCalled)
				{
					b.mOnEnableCalled = false;
					Send(b, "OnDisable");
				}
			}
			mCoroutines.RemoveAll(co => !co.mOwner || !co.mOwner.gameObject.activeInHierarchy);
		}

		internal static void Destroy(Object obj)
		{
			if (obj && !mPendingDestroys.Contains(obj))
				mPendingDestroys.Add(obj);
		}

		static void DestroyNow(Object obj)
		{
			if (!obj)
				return;
			GameObject go = obj as GameObject;
			Component component = obj as Component;
			if (go != null)
			{
				Deactivate(go.activeInHierarchy ? ActiveComponents(go) : new List<Component>());
				Transform parent = go.transform.parent;
				if (ReferenceEquals(parent, null))
					RemoveRoot(go);
				else
					parent.mChildren.Remove(go.transform);
				foreach (GameObject g in Tree(go, false).ToList())
				{
					g.mDestroyed = true;
					g.mComponents.ForEach(c => c.mDestroyed = true);
				}
			}
			else if (component != null)
			{
				Deactivate(new List<Component> { component });
				component.gameObject.mComponents.Remove(component);
			}
			obj.mDestroyed = true;
			mComponents.RemoveAll(c => c.mDestroyed);
			mCoroutines.RemoveAll(co => !co.mOwner);
		}

		static void RunStarts()
		{
			bool started = true;
			while (started)
			{
				started = false;
				foreach (Component c in mComponents.ToList())
				{
					Behaviour b = c as Behaviour;
					if (b == null || b.mStarted || !b.mAwoken || !b.isActiveAndEnabled)
						continue;
					b.mStarted = true;
					started = true;
					Send(b, "Start");
				}
			}
		}

		static void SendAll(string message)
		{
			foreach (Component c in mComponents.ToList())
			{
				Behaviour b = c as Behaviour;
				if (b != null && b.mStarted && b.isActiveAndEnabled)
					Send(b, message);
			}
		}

		/// <summary>
		/// Calls the method of that name, private or public, base classes included, as Unity's
		/// messages do; a component without it is skipped.
		/// </summary>
		internal static void Send(Component component, string message, params object[] args)
		{
			MethodInfo method = FindMethod(component.GetType(), message, args.Length);
			if (method == null)
				return;
			try
			{
				method.Invoke(component, args);
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}

		internal static MethodInfo FindMethod(Type type, string name, int parameterCount)
		{
			var key = Tuple.Create(type, name, parameterCount);
			MethodInfo found;
			if (mMethods.TryGetValue(key, out found))
				return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
			{
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameterCount);
			}
			mMethods[key] = found;
			return found;
		}

		static void LoadNow(string scene)
		{
			foreach (GameObject root in mRoots.ToList())
			{
				if (!root.mKeep)
					DestroyNow(root);
			}
			ActiveScene = scene;
			mSuspended++;
			try
			{
				mScenes[scene]();
			}
			finally
			{
				mSuspended--;
			}
			foreach (GameObject root in mRoots.ToList())
				Activate(root);
		}

		#endregion

		#region Instantiate

		/// <summary>
		/// Clones the hierarchy, copies public and serialized fields (references inside the original,
		/// listeners' targets included, point at their clones), places it, then activates the clone.
		/// </summary>
		internal static T Instantiate<T>(T original, Transform parent, Vector3? position) where T : Object
		{
			if (!original)
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original as Component).gameObject;
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject clone;
			mSuspended++;
			try
			{
				clone = CloneTree(source, map);
				clone.name = source.name + "(Clone)";
				foreach (var pair in map.ToList())
				{
					if (pair.Key is Component)
						CopyFields((Component)pair.Key, (Component)pair.Value, map);
				}
				if (parent != null)
					clone.transform.SetParent(parent, false);
				if (position.HasValue)
					clone.transform.position = position.Value;
			}
			finally
			{
				mSuspended--;
			}
			Activate(clone);
			return original is GameObject ? (T)(Object)clone : (T)map[original];
		}

		static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject clone = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
			clone.tag = source.tag;
			clone.mActiveSelf = source.mActiveSelf;
			map[source] = clone;
			map[source.transform] = clone.transform;
			foreach (Component c in source.mComponents.Skip(1))
			{
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				clone.Attach(copy);
				map[c] = copy;
			}
			foreach (Transform child in source.transform.mChildren)
				CloneTree(child.gameObject, map).transform.SetParent(clone.transform, false);
			return clone;
		}

		static void CopyFields(Component source, Component copy, Dictionary<Object, Object> map)
		{
			if (source is Behaviour)
				((Behaviour)copy).mEnabled = ((Behaviour)source).mEnabled;
			bool engine = source.GetType().Assembly == typeof(Host).Assembly;
			for (Type t = source.GetType(); t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (field.IsDefined(typeof(NonSerializedAttribute)) || (!engine && !field.IsPublic && !field.IsDefined(typeof(SerializeField))))
						continue;
					// Only Object references, UnityEvents and arrays get new values; a List or a
					// [Serializable] class instance stays shared with the original, while Unity's
					// serialization gives the clone its own copy.
					field.SetValue(copy, Remap(field.GetValue(source), map));
				}
			}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object obj = value as Object;
			if (!ReferenceEquals(obj, null))
			{
				Object mapped;
				return map.TryGetValue(obj, out mapped) ? mapped : obj;
			}
			UnityEvent unityEvent = value as UnityEvent;
			if (unityEvent != null)
			{
				UnityEvent copy = (UnityEvent)Activator.CreateInstance(value.GetType());
				foreach (UnityAction call in unityEvent.mListeners)
					copy.AddListener((UnityAction)Delegate.CreateDelegate(typeof(UnityAction), Remap(call.Target, map), call.Method));
				return copy;
			}
			Array array = value as Array;
			if (array != null)
			{
				Array copy = (Array)array.Clone();
				for (int i = 0; i < array.Length; i++)
					copy.SetValue(Remap(array.GetValue(i), map), i);
				return copy;
			}
			return value;
		}

		#endregion

		#region Coroutines

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine(owner, routine);
			mCoroutines.Add(co);
			Step(co);
			return co;
		}

		/// <summary>
		/// Runs the routine to its next yield; a yielded IEnumerator runs first, to its end.
		/// </summary>
		static void Step(Coroutine co)
		{
			co.mLastStep = mFrame;
			while (co.mStack.Count > 0)
			{
				IEnumerator top = co.mStack.Peek();
				if (!top.MoveNext())
				{
					co.mStack.Pop();
					continue;
				}
				object current = top.Current;
				if (current is IEnumerator)
				{
					co.mStack.Push((IEnumerator)current);
					continue;
				}
				co.mResumeTime = current is WaitForSeconds ? Time.time + ((WaitForSeconds)current).mSeconds : 0f;
				// Such a routine resumes in the same frame, after the animator events, with no
				// rendering in between, where Unity resumes it once the frame has been rendered.
				co.mEndOfFrame = current is WaitForEndOfFrame;
				co.mWaitFor = current as Coroutine;
				return;
			}
			co.mDone = true;
			mCoroutines.Remove(co);
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in mCoroutines.ToList())
			{
				if (co.mDone || !co.mOwner || !co.mOwner.gameObject.activeInHierarchy || co.mEndOfFrame != endOfFrame)
					continue;
				if (!endOfFrame && (co.mLastStep == mFrame || Time.time < co.mResumeTime || (co.mWaitFor != null && !co.mWaitFor.mDone)))
					continue;
				co.mEndOfFrame = false;
				Step(co);
			}
		}

		#endregion
	}

	/// <summary>
	/// A running coroutine, handed back by StartCoroutine.
	/// </summary>
	public sealed class Coroutine
	{
		internal MonoBehaviour mOwner;
		internal Stack<IEnumerator> mStack = new Stack<IEnumerator>();
		internal float mResumeTime;
		internal bool mEndOfFrame;
		internal Coroutine mWaitFor;
		internal int mLastStep;
		internal bool mDone;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			mOwner = owner;
			mStack.Push(routine);
		}
	}

	public class WaitForSeconds
	{
		internal float mSeconds;

		public WaitForSeconds(float seconds)
		{
			mSeconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame
	{
	}
}
