/*
 * Pools objects by name. GetSpawnObject returns the named pool's first inactive object, or null
 * when the name is unknown or all are active.
 */
using UnityEngine;

[System.Serializable]
public class PoolData
{
	public string Name;
	public GameObject[] SpawnList;
	
	public PoolData()
	{
	}

	public GameObject GetObject()
	{
		foreach( GameObject obj in SpawnList )
		{
			if( !obj.activeInHierarchy )
				return obj;
		}	

		return null;
	}
}


public class SpawnPoolCtrl : MonoBehaviour
{
	public PoolData[] PoolList;

	void Start ()
	{
	}
	
	void Update ()
	{

	}

	public GameObject GetSpawnObject( string listname )
	{
		foreach( PoolData data in PoolList )
		{
			if( data.Name == listname )
				return data.GetObject();
		}

		return null;
	}
}
