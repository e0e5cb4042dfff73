using UnityEngine;

public class RotAni : MonoBehaviour {
	
	public float Speed;
	
	// Update is called once per frame
	void Update () {		
		// Speed is in degrees per second about local Z, independent of frame rate.
		transform.Rotate(0, 0, this.Speed*Time.deltaTime, Space.Self);
	}
}
