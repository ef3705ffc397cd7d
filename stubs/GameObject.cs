// Stand-in for the Unity engine (UnityEngine): Object, GameObject, Component and Behaviour —
// objects in a scene hierarchy with components, activation, Find, Instantiate and Destroy.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>Base of everything the engine owns. A destroyed object compares equal to null, as in Unity.</summary>
	public class Object
	{
		string objectName = "";
		internal bool destroyed;

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		public static Object Instantiate(Object original)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject go = original as GameObject;
			if (go != null) return go.CloneIntoScene();
			Component comp = original as Component;
			if (comp != null)
			{
				GameObject clone = comp.gameObject.CloneIntoScene();
				return clone.components[comp.gameObject.components.IndexOf(comp)];
			}
			Object copy = (Object)original.MemberwiseClone();
			copy.name = original.name + "(Clone)";
			return copy;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object copy = Instantiate(original);
			GameObject go = copy as GameObject;
			if (go == null && copy is Component) go = ((Component)copy).gameObject;
			if (go != null) go.transform.position = position;
			return copy;
		}

		/// <summary>Destroys a GameObject (with its children) or a component. Inside a frame the
		/// destruction happens at the end of the frame, as in Unity; outside a frame at once.</summary>
		public static void Destroy(Object obj)
		{
			if (obj == null) return;
			UnityHost.RequestDestroy(obj);
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object other)
		{
			if (other == null) return destroyed;
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode() { return base.GetHashCode(); }

		public override string ToString() { return name + " (" + GetType().Name + ")"; }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		readonly Transform trans;
		bool activeSelfFlag = true;
		internal bool inSceneRoots;   // a root object that belongs to the current scene
		internal bool beingDestroyed;

		/// <summary>Tag; a Camera on an object tagged "MainCamera" is Camera.main.</summary>
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool addToScene)
		{
			this.name = name;
			trans = new Transform();
			trans.gameObject = this;
			components.Add(trans);
			if (addToScene) UnityHost.AddRoot(this);
		}

		public Transform transform { get { return trans; } }

		public bool activeSelf { get { return activeSelfFlag; } }

		public bool activeInHierarchy
		{
			get
			{
				if (destroyed || beingDestroyed || !activeSelfFlag) return false;
				Transform p = trans.parent;
				if (p != null) return p.gameObject.activeInHierarchy;
				return inSceneRoots;
			}
		}

		public void SetActive(bool value)
		{
			if (destroyed || activeSelfFlag == value) return;
			activeSelfFlag = value;
			RefreshTree();
		}

		// Runs Awake/OnEnable/OnDisable (and stops coroutines) wherever the activation of this
		// object or one below it no longer matches what its behaviours last saw.
		internal void RefreshTree()
		{
			foreach (Component c in components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null) mb.RefreshLifecycle();
			}
			foreach (Transform child in trans.children.ToArray())
				child.gameObject.RefreshTree();
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in components)
			{
				T t = c as T;
				if (t != null) return t;
			}
			return null;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		/// <summary>First T on this object or below it, depth first, on active objects only (as Unity).</summary>
		public T GetComponentInChildren<T>() where T : class
		{
			if (!activeInHierarchy) return null;
			T own = GetComponent<T>();
			if (own != null) return own;
			foreach (Transform child in trans.children)
			{
				T found = child.gameObject.GetComponentInChildren<T>();
				if (found != null) return found;
			}
			return null;
		}

		/// <summary>Every T on this object and below it; only on active objects unless includeInactive.</summary>
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : class
		{
			var found = new List<T>();
			CollectInChildren(found, includeInactive);
			return found.ToArray();
		}

		void CollectInChildren<T>(List<T> found, bool includeInactive) where T : class
		{
			if (!includeInactive && !activeInHierarchy) return;
			foreach (Component c in components)
			{
				T t = c as T;
				if (t != null) found.Add(t);
			}
			foreach (Transform child in trans.children)
				child.gameObject.CollectInChildren(found, includeInactive);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		/// <summary>Adds a component; a MonoBehaviour gets Awake and OnEnable at once when the
		/// object is already active in the hierarchy, else when it becomes active.</summary>
		public Component AddComponent(Type type)
		{
			if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
				throw new ArgumentException("AddComponent: " + type + " is not a concrete Component type");
			if (type == typeof(Transform)) return trans;
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			c.OnAttached(true);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				UnityHost.RegisterBehaviour(mb);
				mb.RefreshLifecycle();
			}
			return c;
		}

		/// <summary>Finds an active object by name, or by path: "/A/B" from a scene root, "A/B" anywhere.</summary>
		public static GameObject Find(string name)
		{
			if (string.IsNullOrEmpty(name)) return null;
			bool fromRoot = name.StartsWith("/");
			string[] parts = name.Trim('/').Split('/');
			foreach (GameObject root in UnityHost.Roots)
			{
				GameObject found = fromRoot ? FindFromRoot(root, parts, 0) : FindAnywhere(root, parts);
				if (found != null) return found;
			}
			return null;
		}

		static GameObject FindFromRoot(GameObject go, string[] parts, int index)
		{
			if (go.name != parts[index]) return null;
			if (index == parts.Length - 1) return go.activeInHierarchy ? go : null;
			foreach (Transform child in go.trans.children)
			{
				GameObject found = FindFromRoot(child.gameObject, parts, index + 1);
				if (found != null) return found;
			}
			return null;
		}

		static GameObject FindAnywhere(GameObject go, string[] parts)
		{
			if (go.activeInHierarchy && go.name == parts[parts.Length - 1] && AncestorsMatch(go, parts))
				return go;
			foreach (Transform child in go.trans.children)
			{
				GameObject found = FindAnywhere(child.gameObject, parts);
				if (found != null) return found;
			}
			return null;
		}

		static bool AncestorsMatch(GameObject go, string[] parts)
		{
			Transform t = go.trans;
			for (int i = parts.Length - 2; i >= 0; i--)
			{
				t = t.parent;
				if (t == null || t.gameObject.name != parts[i]) return false;
			}
			return true;
		}

		// Copies this object, its children and components; the copy becomes a scene root and
		// its behaviours are woken as the copy is active.
		internal GameObject CloneIntoScene()
		{
			var map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(null, map);
			copy.name = name + "(Clone)";
			foreach (Object o in map.Values)
			{
				Component c = o as Component;
				if (c != null && !(c is Transform)) RemapReferences(c, map);
			}
			Vector3 pos = trans.position;
			UnityHost.AddRoot(copy);
			copy.trans.localPosition = pos;
			copy.RegisterTree();
			copy.RefreshTree();
			return copy;
		}

		GameObject CloneTree(Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(name, false);
			map[this] = copy;
			map[trans] = copy.trans;
			copy.activeSelfFlag = activeSelfFlag;
			copy.tag = tag;
			copy.trans.localPosition = trans.localPosition;
			copy.trans.localScale = trans.localScale;
			foreach (Component c in components)
			{
				if (c is Transform) continue;
				Component cc = c.CloneFor(copy);
				copy.components.Add(cc);
				map[c] = cc;
			}
			if (parent != null)
			{
				copy.trans.parentTransform = parent;
				parent.children.Add(copy.trans);
			}
			foreach (Transform child in trans.children)
				child.gameObject.CloneTree(copy.trans, map);
			return copy;
		}

		// Fields of a cloned component that pointed into the original tree now point into the copy.
		static void RemapReferences(Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!typeof(Object).IsAssignableFrom(f.FieldType) && f.FieldType != typeof(object)) continue;
					Object value = f.GetValue(c) as Object;
					Object mapped;
					if ((object)value != null && map.TryGetValue(value, out mapped)) f.SetValue(c, mapped);
				}
			}
		}

		void RegisterTree()
		{
			foreach (Component c in components)
			{
				c.OnAttached(false);
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null) UnityHost.RegisterBehaviour(mb);
			}
			foreach (Transform child in trans.children) child.gameObject.RegisterTree();
		}

		// Destroys this object and everything below it now: OnDisable, then OnDestroy, then gone.
		internal void DestroyNow()
		{
			if (destroyed) return;
			MarkBeingDestroyed();
			RefreshTree();
			CallOnDestroyTree();
			trans.Detach();
			MarkDestroyed();
		}

		internal void MarkBeingDestroyed()
		{
			beingDestroyed = true;
			foreach (Transform child in trans.children) child.gameObject.MarkBeingDestroyed();
		}

		void CallOnDestroyTree()
		{
			foreach (Component c in components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null) mb.CallOnDestroy();
			}
			foreach (Transform child in trans.children.ToArray()) child.gameObject.CallOnDestroyTree();
		}

		void MarkDestroyed()
		{
			destroyed = true;
			foreach (Component c in components)
			{
				c.destroyed = true;
				c.OnDetached();
			}
			foreach (Transform child in trans.children) child.gameObject.MarkDestroyed();
		}

		internal void RemoveComponentNow(Component c)
		{
			if (c is Transform || !components.Contains(c)) return;
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				mb.beingRemoved = true;
				mb.RefreshLifecycle();
				mb.CallOnDestroy();
			}
			components.Remove(c);
			c.destroyed = true;
			c.OnDetached();
		}
	}

	public class Component : Object
	{
		GameObject owner;

		public GameObject gameObject
		{
			get { return owner; }
			internal set { owner = value; }
		}

		public Transform transform { get { return owner == null ? null : owner.transform; } }

		public override string name
		{
			get { return owner == null ? base.name : owner.name; }
			set { if (owner == null) base.name = value; else owner.name = value; }
		}

		public T GetComponent<T>() where T : class { return owner.GetComponent<T>(); }
		public Component GetComponent(Type type) { return owner.GetComponent(type); }
		public T GetComponentInChildren<T>() where T : class { return owner.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : class { return owner.GetComponentsInChildren<T>(includeInactive); }

		// Called when the component joins an object (added, or as part of a clone).
		internal virtual void OnAttached(bool byAddComponent) { }

		// Called when the component or its object is destroyed.
		internal virtual void OnDetached() { }

		internal virtual Component CloneFor(GameObject newOwner)
		{
			Component c = (Component)MemberwiseClone();
			c.owner = newOwner;
			return c;
		}
	}

	public class Behaviour : Component
	{
		bool enabledFlag = true;

		public bool enabled
		{
			get { return enabledFlag; }
			set
			{
				if (enabledFlag == value) return;
				enabledFlag = value;
				OnEnabledChanged();
			}
		}

		public bool isActiveAndEnabled
		{
			get { return enabledFlag && gameObject != null && gameObject.activeInHierarchy; }
		}

		internal virtual void OnEnabledChanged() { }
	}
}
