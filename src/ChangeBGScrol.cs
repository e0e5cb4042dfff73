/*
 * Exposes a speed, a background object and a particle effect as Inspector fields.
 */
using UnityEngine;

public class ChangeBGScrol : MonoBehaviour {
	
	public float Speed;
	public GameObject BGImg;
	public ParticleSystem Effect;
	
	
	void Start () {
	}
	
	
	void Update () {

	}
	
	void Enable ()
	{

	}
	
}
