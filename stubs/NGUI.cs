// Stand-in for the NGUI plug-in (global namespace, as NGUI has none): the widgets the scripts
// touch — UILabel, UIInput, UISprite, UI2DSprite, UIAtlas, UIPanel, UIRoot, UIScrollBar — as
// plain MonoBehaviours holding their values. Clicks come through UnityHost.Click (OnClick).
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
	public Color color = Color.white;
}

public class UIInput : MonoBehaviour
{
	public string value = "";
}

public class UIAtlas : MonoBehaviour { }

public class UISprite : MonoBehaviour
{
	public string spriteName = "";
	public UIAtlas atlas;
}

public class UI2DSprite : MonoBehaviour
{
	public Sprite sprite2D;
}

public class UIPanel : MonoBehaviour
{
	/// <summary>Clip region: x, y = centre; z, w = width, height.</summary>
	public Vector4 baseClipRegion = new Vector4(0f, 0f, 300f, 200f);
	public Vector2 clipOffset;
}

public class UIRoot : MonoBehaviour { }

public class UIScrollBar : MonoBehaviour
{
	public float value;
}
