/*
 * Serializable pairing of an integer index with a GameObject, editable in the Inspector.
 */
using UnityEngine;

[System.Serializable]
public class EffectItem
{
	public int EffectIndex;
	public GameObject Effect;
}
