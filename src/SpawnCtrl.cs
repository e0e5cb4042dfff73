/*
 * Activates pooled objects on a timer once a pattern change is seen. OnEnable records
 * PatternManager.Count and the time, and clears each entry's Action flag. Update then activates
 * each inactive target once, at its Pos height, after its Delaytime passes. Nothing happens while
 * paused, while unparented, or while the player is boosting or dead.
 */
using UnityEngine;

public class SpawnCtrl : MonoBehaviour
{
	public SpawnObject[] SpawnList;

	private PatternManager m_PatternManager = null;
	private GameObject m_SpawnPosition = null;

	private float m_time = 0.0f;
	private int m_CurrCount = 0;   

	void Start ()
	{
		var patternobj = GameObject.FindWithTag("PatternManager");
		if( patternobj != null )
			m_PatternManager = patternobj.GetComponent<PatternManager>();
		
		var obj = GameObject.FindWithTag("SpawnPosition");
		if( obj != null )
			m_SpawnPosition = obj;
	}
	
	void Update ()
	{
		if( Time.timeScale == 0.0f )
			return;
		
		if( m_PatternManager == null )
			return;
		
		if(gameObject.transform.parent == null )
			return;

		if( PlayerCtrl.GetInstance().IsState( PlayerCtrl.STATE.BOOSTER ) )
			return;

		if( PlayerCtrl.GetInstance().IsState( PlayerCtrl.STATE.DEAD ) )
			return;

		// While the count equals the one seen at enable, the start time keeps moving, so delays
		// count from the change. A Delaytime of 1.5 with a change at second 10 fires near 11.5.
		if( m_PatternManager.Count == m_CurrCount )
		{
			m_time = Time.time;
			return;
		}

		for( int i = 0 ; i < SpawnList.Length ; ++i )
		{
			if( SpawnList[i].Action )
				continue;

			if( Time.time-m_time > SpawnList[i].Delaytime )
			{
				SpawnList[i].Action = true;

				if( !SpawnList[i].TargetObject.activeInHierarchy )
				{
					var pos = SpawnList[i].TargetObject.transform.localPosition;
					pos.y = SpawnList[i].Pos;
					SpawnList[i].TargetObject.transform.localPosition = new Vector3( pos.x , pos.y , pos.z );
					SpawnList[i].TargetObject.SetActive(true);
				}
			}
		}				
	}

	void OnEnable()
	{
		if( m_PatternManager == null )
		{
			var patternobj = GameObject.FindGameObjectWithTag("PatternManager");
			if( patternobj != null )
				m_PatternManager = patternobj.GetComponent<PatternManager>();
		}

		m_CurrCount = m_PatternManager.Count;
		m_time = Time.time;

		foreach( SpawnObject obj in SpawnList )
		{
			obj.Action = false;
		}
		
	}
}
