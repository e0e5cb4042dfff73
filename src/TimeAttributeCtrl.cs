/*
 * Temporarily halts the shared pattern speed. On Start it remembers the current speed and ramps it
 * down to zero. It then holds for LifeTime seconds, ramps back up to the remembered value and
 * removes this component.
 */
using UnityEngine;
using System.Collections;

public class TimeAttributeCtrl : MonoBehaviour 
{
	public float LifeTime;
	public float offset;
	float      m_OldSpeed;
	float      m_currSpeed;

	PatternManager m_PatternMgr;
	void Start () 
	{
		GameObject obj = GameObject.FindWithTag("PatternManager");
		if( obj != null )
		{
			m_PatternMgr = obj.GetComponent<PatternManager>();
			m_OldSpeed = m_PatternMgr.Speed;
		}

		StartCoroutine( DelayTime() );
	}

	void Update () 
	{
	
	}

	IEnumerator DelayTime()
	{
		yield return StartCoroutine( SpeedControl(0) );
		yield return new WaitForSeconds(LifeTime);
		yield return StartCoroutine( SpeedControl(m_OldSpeed) );

		// Destroy(this) removes only this component, not its GameObject.
		Destroy( this );
	}

	/// <summary>
	/// Each step changes Speed by offset and also waits offset seconds. From 3 with offset 0.5, the
	/// downward ramp passes 2.5, 2.0 and so on, reaching 0 in six steps. The final assignment snaps
	/// Speed to exactly targetSpeed.
	/// </summary>
	IEnumerator SpeedControl( float targetSpeed )
	{
		int dir = targetSpeed > m_PatternMgr.Speed ? 1 : -1;
		while( true )
		{
			m_PatternMgr.Speed += dir * offset;
			if( dir == 1 && m_PatternMgr.Speed >= targetSpeed )
			{
				break;
			}
			else if( dir == -1 && m_PatternMgr.Speed <= 0 )
			{
				break;
			}

			yield return new WaitForSeconds( offset );
		}

		m_PatternMgr.Speed = targetSpeed;
	}
}
