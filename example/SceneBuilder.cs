// The host's part of a Unity scene file: it makes the objects a scene's scripts look up, puts the
// scripts on them and fills their inspector fields with objects named after the fields.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class SceneBuilder
{
	static readonly List<GameObject> moi = new List<GameObject>();

	/// <summary>
	/// An object at a path such as "/OnlyStick/StickMove" (made with its parents), or a root.
	/// Roots stay inactive until Activate, so scripts wake up with their fields filled.
	/// </summary>
	public static GameObject Obj(string path)
	{
		GameObject parent = null;
		GameObject go = null;
		foreach (string ten in path.Trim('/').Split('/'))
		{
			go = Child(parent, ten);
			if (go == null)
			{
				go = Widget(ten, parent);
			}
			parent = go;
		}
		return go;
	}

	static GameObject Child(GameObject parent, string ten)
	{
		if (parent != null)
		{
			Transform t = parent.transform.Find(ten);
			return t == null ? null : t.gameObject;
		}
		return moi.Find(g => g.name == ten);
	}

	/// <summary>
	/// A plain NGUI widget: collider, label, sprite and input, as the screens' buttons and texts have.
	/// </summary>
	public static GameObject Widget(string ten, GameObject parent)
	{
		GameObject go = new GameObject(ten);
		if (parent == null)
		{
			go.SetActive(false);
			moi.Add(go);
		}
		else
		{
			go.transform.parent = parent.transform;
		}
		go.AddComponent<BoxCollider>();
		go.AddComponent<UILabel>();
		go.AddComponent<UISprite>();
		go.AddComponent<UIInput>();
		return go;
	}

	/// <summary>
	/// Puts a script on the object and fills its empty public fields: a GameObject or component
	/// field gets a child named after it, an asset field a blank asset.
	/// </summary>
	public static T Script<T>(GameObject go) where T : Component
	{
		T c = go.AddComponent<T>();
		Fill(c, go);
		return c;
	}

	public static void Fill(object c, GameObject go)
	{
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (f.GetValue(c) != null || f.DeclaringType.Assembly == typeof(GameObject).Assembly)
			{
				continue;
			}
			Type t = f.FieldType;
			GameObject con = Child(go, f.Name);
			if (t == typeof(GameObject))
			{
				f.SetValue(c, con ?? Widget(f.Name, go));
			}
			else if (typeof(Component).IsAssignableFrom(t))
			{
				con = con ?? Widget(f.Name, go);
				f.SetValue(c, con.GetComponent(t) ?? con.AddComponent(t));
			}
			else if (t == typeof(AudioClip) || t == typeof(Sprite) || t == typeof(Texture2D))
			{
				UnityEngine.Object a = (UnityEngine.Object) Activator.CreateInstance(t, true);
				a.name = f.Name;
				f.SetValue(c, a);
			}
		}
	}

	/// <summary>
	/// Sets the named objects inactive, as the scene file has them at load.
	/// </summary>
	public static void Hide(GameObject parent, params string[] ten)
	{
		foreach (string s in ten)
		{
			parent.transform.Find(s).gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Wakes the scene: every root made since the last call becomes active.
	/// </summary>
	public static void Activate()
	{
		List<GameObject> roots = new List<GameObject>(moi);
		moi.Clear();
		foreach (GameObject go in roots)
		{
			go.SetActive(true);
		}
	}
}
