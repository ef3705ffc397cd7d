// Stand-in for the Unity engine (UnityEngine): plain components — Renderer, MeshRenderer,
// SpriteRenderer, TextMesh, Collider, BoxCollider, Collider2D, BoxCollider2D, AudioSource, AudioClip.
namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;

		/// <summary>World-space box: centred on the object; sized from the sprite (100 pixels per
		/// unit) or, for a TextMesh, 0.1 units per character times characterSize; scaled by localScale.</summary>
		public Bounds bounds
		{
			get
			{
				Vector3 size = Vector3.zero;
				SpriteRenderer sr = this as SpriteRenderer;
				TextMesh tm = gameObject.GetComponent<TextMesh>();
				if (sr != null && sr.sprite != null)
					size = new Vector3(sr.sprite.rect.width / 100f, sr.sprite.rect.height / 100f, 0f);
				else if (tm != null && tm.text != null)
					size = new Vector3(tm.text.Length * 0.1f * tm.characterSize, 0.1f * tm.characterSize, 0f);
				Vector3 scale = transform.localScale;
				size = new Vector3(size.x * scale.x, size.y * scale.y, size.z * scale.z);
				return new Bounds(transform.position, size);
			}
		}
	}

	public class MeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	/// <summary>3D text; adding one also adds the MeshRenderer that draws it (as Unity does).</summary>
	public class TextMesh : Component
	{
		public string text = "";
		public float characterSize = 1f;

		internal override void OnAttached(bool byAddComponent)
		{
			if (byAddComponent && gameObject.GetComponent<Renderer>() == null)
				gameObject.AddComponent<MeshRenderer>();
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider { }

	public class Collider2D : Behaviour
	{
		public Vector2 offset;
	}

	public class BoxCollider2D : Collider2D { }

	public class AudioClip : Object
	{
		public AudioClip() { }

		public AudioClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}

		/// <summary>Length in seconds.</summary>
		public float length { get; private set; }
	}

	/// <summary>Plays nothing: Play marks the source playing for the clip's length.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		float playingUntil = -1f;
		bool playing;

		public bool isPlaying
		{
			get { return playing && Time.time < playingUntil; }
		}

		public void Play()
		{
			playing = true;
			playingUntil = Time.time + (clip != null ? clip.length : 0f);
		}

		public void PlayOneShot(AudioClip oneShot) { PlayOneShot(oneShot, 1f); }

		public void PlayOneShot(AudioClip oneShot, float volumeScale)
		{
			float end = Time.time + (oneShot != null ? oneShot.length : 0f);
			if (!playing || end > playingUntil) playingUntil = end;
			playing = true;
		}

		public void Stop()
		{
			playing = false;
		}
	}
}
