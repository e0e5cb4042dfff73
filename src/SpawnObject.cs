/*
 * Inspector-editable spawn entry: delay, position value and target object, with a hidden Action
 * flag.
 */
using UnityEngine;
using System;

[Serializable]
public class SpawnObject
{
	public float Delaytime;
	public float Pos;
	public GameObject TargetObject;
	[HideInInspector]
	public bool Action;
	
	public SpawnObject()
	{
	}
}
