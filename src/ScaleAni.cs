/*
 * Pulses the x and y scale, each swinging between its starting value and that value plus
 * TargetScale, at a rate set by Speed.
 */
using UnityEngine;

public class ScaleAni : MonoBehaviour {

	public Vector3 TargetScale;
	public float Speed;

	private Vector3 _OldScale;

	private void Awake(){
		_OldScale = transform.localScale;
	}

	private void Update(){
		transform.localScale = new Vector3(
			_OldScale.x + Mathf.PingPong(Time.time*Speed, TargetScale.x), 
			_OldScale.y + Mathf.PingPong(Time.time*Speed, TargetScale.y), 
			_OldScale.z
			);
	}
}
