using UnityEngine;

/// <summary>
/// Also runs in the editor, so the colour previews without playing.
/// </summary>
[ExecuteInEditMode]

public class SpriteChangeColor : MonoBehaviour 
{
	UISprite sprite;
	public Color ColorValue = Color.white;

	void Awake()
	{
		sprite = GetComponent<UISprite>();
	}

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Reapplied every frame, overriding colour set elsewhere.
		sprite.color = ColorValue;
	}
}
