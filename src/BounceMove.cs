/*
 * Moves an object back and forth between its starting local position and a point BounsValue away
 * in one of four directions. If DelayTime is positive, it pauses for that long at each end.
 * OnEnable resets the position and the direction every time the object is enabled.
 */
using UnityEngine;
using System.Collections;

public class BounceMove : MonoBehaviour 
{
	public enum TYPE
	{
		LEFT,
		RIGHT,
		UP,
		DOWN
	}
	public float   BounceSpeed;
	public float   BounsValue;
	public float   DelayTime;
	public TYPE    MoveType;

	Vector3 m_StartPos;
	Vector3 m_TargetPos;
	Vector3 m_CurPos;
	
	bool  m_IsBack;
	bool  m_IsAction = true;
	void Awake()
	{
		// Captured once, so every later enable restarts from the position the object had at Awake.
		m_StartPos = transform.localPosition;
	}

	void OnEnable()
	{
		transform.localPosition = m_StartPos;

		switch( MoveType )
		{
			case TYPE.LEFT :
				m_TargetPos = new Vector3( m_StartPos.x - BounsValue, m_StartPos.y, m_StartPos.z );
				break;
			case TYPE.RIGHT :
				m_TargetPos = new Vector3( m_StartPos.x + BounsValue, m_StartPos.y, m_StartPos.z );
				break;
			case TYPE.UP :
				m_TargetPos = new Vector3( m_StartPos.x, m_StartPos.y + BounsValue, m_StartPos.z );
				break;
			case TYPE.DOWN :
				m_TargetPos = new Vector3( m_StartPos.x, m_StartPos.y - BounsValue, m_StartPos.z );
				break;
		}

		// Motion starts toward the target; m_IsBack being true means the next leg returns to the
		// start.
		m_CurPos = m_TargetPos;
		m_IsBack = true;
		m_IsAction = true;
	}

	void Update()
	{
		if( m_IsAction == false ) return;

		float speed = BounceSpeed * Time.deltaTime;
		transform.localPosition = Vector3.MoveTowards( transform.localPosition, m_CurPos, speed );

		// MoveTowards never overshoots and returns the exact target once it is within reach, so
		// this equality does become true. Example: UP with BounsValue 2 from y 0 moves to y 2,
		// back to 0, then to 2 again.
		if( transform.localPosition.Equals( m_CurPos ) == true )
		{
			if( m_IsBack )
			{
				m_CurPos = m_StartPos;
			}
			else
			{
				m_CurPos = m_TargetPos;
			}
			
			m_IsBack = ! m_IsBack;

			if( DelayTime > 0.0f )
			{
				StartCoroutine( CoDelayTime() );
			}
		}
	}

	/// <summary>
	/// While m_IsAction is false, Update returns early and the object holds still.
	/// </summary>
	IEnumerator CoDelayTime()
	{
		m_IsAction = false;

		yield return new WaitForSeconds( DelayTime );

		m_IsAction = true;
	}
}
