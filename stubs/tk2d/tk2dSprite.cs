// Stand-in for 2D Toolkit (Unikron Software) 1.x sprites: a sprite keeps its colour; nothing is drawn.
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
	[SerializeField] protected Color _color = Color.white;
	public Color color { get { return _color; } set { _color = value; } }
}

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dSlicedSprite : tk2dBaseSprite
{
}
