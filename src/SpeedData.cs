/*
 * Inspector-editable speed step: target count, speed value and lerp time, with a hidden Action
 * flag.
 */
using UnityEngine;

[System.Serializable]
public class SpeedData
{
	public int TargetCount;
	public float SpeedValue;
	public float LerpTime;
	[HideInInspector] public bool Action;
}
