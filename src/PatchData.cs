/*
 * Serializable record linking an asset bundle to its URL and version number.
 */
using UnityEngine;

[System.Serializable]
public class PatchData
{
	public AssetBundle Bundle;
	public string Url;
	public int version;
}
