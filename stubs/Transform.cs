// Stand-in for the Unity engine (UnityEngine): Transform — parent/children and positions.
// Simplified: position = parent.position + localPosition (no rotation or scale maths).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition = Vector3.zero;
		public Vector3 localScale = Vector3.one;

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		/// <summary>Setting the parent keeps the world position (as Unity's parent setter does);
		/// null makes the object a root of the current scene.</summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (value == parentTransform) return;
				for (Transform t = value; t != null; t = t.parentTransform)
					if (t == this) throw new System.InvalidOperationException("Cannot parent a transform to itself or its child");
				Vector3 world = position;
				Detach();
				if (value == null)
				{
					UnityHost.AddRoot(gameObject);
				}
				else
				{
					parentTransform = value;
					value.children.Add(this);
				}
				position = world;
				gameObject.RefreshTree();
			}
		}

		// Removes this transform from its parent's children or from the scene roots.
		internal void Detach()
		{
			if (parentTransform != null)
			{
				parentTransform.children.Remove(this);
				parentTransform = null;
			}
			else
			{
				UnityHost.RemoveRoot(gameObject);
			}
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) { return children[index]; }

		/// <summary>Finds a child by name or by a relative path "a/b", inactive ones included.</summary>
		public Transform Find(string path)
		{
			Transform current = this;
			foreach (string part in path.Split('/'))
			{
				if (part.Length == 0) continue;
				Transform next = null;
				foreach (Transform child in current.children)
				{
					if (child.gameObject.name == part) { next = child; break; }
				}
				if (next == null) return null;
				current = next;
			}
			return current;
		}

		internal override Component CloneFor(GameObject newOwner)
		{
			throw new System.InvalidOperationException("Transforms are cloned with their GameObject");
		}
	}
}
