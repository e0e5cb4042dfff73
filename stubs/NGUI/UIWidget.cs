// Stand-in for NGUI 2.x (Tasharen Entertainment) widgets: labels, sprites, textures and sliders keep what the game sets on them; nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	[SerializeField] protected Color mColor = Color.white;
	public Color color { get { return mColor; } set { mColor = value; } }

	public void MakePixelPerfect()
	{
		Vector3 s = transform.localScale, p = transform.localPosition;
		transform.localScale = new Vector3(Mathf.Round(s.x), Mathf.Round(s.y), 1f);
		transform.localPosition = new Vector3(Mathf.Round(p.x), Mathf.Round(p.y), Mathf.Round(p.z));
	}
}

public class UILabel : UIWidget
{
	[SerializeField] string mText = "";
	public UIFont font;
	public string text { get { return mText; } set { if (value != null) mText = value; } }
}

public class UISprite : UIWidget
{
	[SerializeField] UIAtlas mAtlas;
	[SerializeField] string mSpriteName = "";
	public UIAtlas atlas { get { return mAtlas; } set { mAtlas = value; } }
	public string spriteName { get { return mSpriteName; } set { mSpriteName = value ?? ""; } }
}

public class UITexture : UIWidget
{
	[SerializeField] Texture mTexture;
	public Texture mainTexture { get { return mTexture; } set { mTexture = value; } }
}

public class UIAtlas : MonoBehaviour
{
}

public class UIFont : MonoBehaviour
{
	public int size = 16;
}

public class UISlider : MonoBehaviour
{
	[SerializeField] float rawValue = 1f;
	/// <summary>
	/// In this stub, setting the value only stores it clamped to 0..1; NGUI's slider also resizes
	/// its foreground widget and raises its change notification.
	/// </summary>
	public float sliderValue { get { return rawValue; } set { rawValue = Mathf.Clamp01(value); } }
}

public class UICamera : MonoBehaviour
{
	public bool useMouse = true;
	public bool useTouch = true;
}
