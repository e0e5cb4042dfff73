/*
 * Activates objects by distance after the player passes this trigger. Entering it records
 * InGameUICtrl.MoveDistance and arms Update. Update activates each inactive target once, at its
 * Pos height, when the distance run since then passes that entry's Distance. OnEnable disarms the
 * trigger, clears each Action flag and shows the mesh only in debug mode.
 */
using UnityEngine;
using System;

[Serializable]
public class SpawnObject2
{
	public float Distance;
	public float Pos;
	public GameObject TargetObject;
	[HideInInspector]
	public bool Action;
	
	public SpawnObject2()
	{
	}
}

public class SpawnTriggerCtrl : MonoBehaviour {
	public bool IsDebugLine;
	public bool IsCleanMemory;
	public SpawnObject2[] SpawnList;

	private GameObject m_SpawnPosition = null;
	private int m_CurrDis = 0;
	private int m_CurrCount = 0;
	private bool m_Action = false;

	void Start () 
	{
		var obj = GameObject.FindWithTag("SpawnPosition");
		if( obj != null )
			m_SpawnPosition = obj;
	}
	
	void Update ()
	{	
		if( Time.timeScale == 0.0f )
			return;

		if(gameObject.transform.parent == null )
			return;

		if( m_Action == false )
			return;

		for( int i = 0 ; i < SpawnList.Length ; ++i )
		{
			if( SpawnList[i].Action )
				continue;

			// If the trigger was hit at distance 200, an entry with Distance 30 fires once
			// MoveDistance exceeds 230.
			if( InGameUICtrl.GetInstance().MoveDistance-m_CurrDis > SpawnList[i].Distance )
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
		m_Action = false;

		for( int i = 0 ; i < SpawnList.Length ; ++i )
		{
			SpawnList[i].Action = false;
		}		

		MeshRenderer meshrenderer = GetComponent<MeshRenderer>();
		meshrenderer.enabled = IsDebugLine;
	}

	void OnTriggerEnter(Collider other)
	{
		if( m_Action )
			return;

		if(!other.CompareTag("Player"))
			return;

		// PlayerCtrl is taken from the parent of the colliding object. Arming is skipped while
		// boosting or dead, or when the list is empty.
		var ctrl = other.gameObject.transform.parent.gameObject.GetComponent<PlayerCtrl>();
		
		if( ctrl == null )
			return;
		
		if( ctrl.IsState( PlayerCtrl.STATE.BOOSTER ) )
			return;
		
		if( ctrl.IsState( PlayerCtrl.STATE.DEAD ) )
			return;

		if( SpawnList.Length == 0 )
			return;
		
		// A clean-memory trigger only forces a garbage collection and never arms, so its list is
		// never spawned.
		if( IsCleanMemory )
		{			
			System.GC.Collect();
			return;
		}

		m_CurrDis = InGameUICtrl.GetInstance().MoveDistance;
		m_Action = true;
	}

}
