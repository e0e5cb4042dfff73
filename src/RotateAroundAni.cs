/*
 * Orbits the object around a pivot. On each enable, the object returns to its Awake local
 * position, takes its world position there as the centre, and is then moved up by Radius. Each
 * frame, it rotates around that centre about -Z at Speed degrees per second, reversed when
 * DirRight is false.
 */
using UnityEngine;

public class RotateAroundAni : MonoBehaviour
{	
	private Vector3 		_vecMyPos;//로컬
	private Vector3 		_vecCurPos;//월드
	private float 			_fspeed;
	public float 			Radius = 1.0f;
	public bool 			DirRight = true;
	public float 			Speed = 10.0f;
	
	void Awake()
	{
		this._vecMyPos = this.transform.localPosition;	
	}
	
	void OnEnable()
	{
		this.transform.localPosition = this._vecMyPos;
		this._vecCurPos 	= this.transform.position;			
		this.transform.localPosition = new Vector3(this._vecMyPos.x, this._vecMyPos.y + this.Radius, this._vecMyPos.z );		
		this._fspeed = DirRight? this.Speed: this.Speed * -1;
	}

	// Update is called once per frame
	void Update ()
	{		
		transform.RotateAround( this._vecCurPos, Vector3.back, _fspeed*Time.deltaTime);
	}
}
