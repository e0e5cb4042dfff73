/*
 * Scrolls one tile of a looping background to the left while the pattern manager reports play, and
 * fades the tile's sprite colour on request. Tiles come in pairs, and each one jumps ahead of its
 * partner when it leaves the view.
 */
using UnityEngine;
using System.Collections;

public class BGAnimationCtrl : MonoBehaviour 
{
	public float Speed = 5f;

	public GameObject TargetObject;

	PatternManager m_PatternManager;
	tk2dSprite     m_Sprite;
	void Start() 
	{
		GameObject obj = GameObject.FindWithTag("PatternManager");

		if( obj != null )
		{
			m_PatternManager = obj.GetComponent<PatternManager>();
		}
		m_Sprite = GetComponent<tk2dSprite>();
	}
	
	void Update () 
	{
		if( m_PatternManager.IsPlay == false ) return;

		// Wrap point: with the partner at x 4.0, a tile that passes -1.5 is placed at 10.363, just
		// right of the partner.
		if( transform.localPosition.x < -1.5f ) 
		{
			transform.localPosition = new Vector3( TargetObject.transform.localPosition.x + 6.363f, transform.localPosition.y ,transform.localPosition.z ) ;
		}
		
		// Speed adds to the shared pattern speed, so a pattern speed of 0 still leaves the tile
		// scrolling at Speed.
		transform.Translate( -Vector3.right*( Speed + m_PatternManager.Speed  )*Time.deltaTime, Space.Self );
	}

	public Color GetColor()
	{
		return m_Sprite.color;
	}

	public void StartChangeColor( Color color )
	{
		StartCoroutine( ChangeColor( color ) );
	}

	/// <summary>
	/// t rises by 0.01 about 100 times, and each step waits at least 0.01 s, so the fade lasts
	/// roughly a second or more. The final assignment then lands exactly on the target.
	/// </summary>
	IEnumerator ChangeColor( Color color )
	{
		float t = 0;

		Color col = m_Sprite.color;
		while( t < 1 )
		{
			m_Sprite.color = Color.Lerp( col, color, t );
			t += 0.01f;
			yield return new WaitForSeconds(0.01f);
		}

		m_Sprite.color = color;
	}
}
