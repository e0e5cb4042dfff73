/*
 * Activates and plays the new-record particle system along with its sound.
 */
using UnityEngine;

public class NewRecordEffect : MonoBehaviour 
{
	public ParticleSystem Effect;
		
	void ShowEffect()
	{
		Effect.gameObject.SetActive( true );
		
		Effect.Play();
		
		SoundCtrl.PlaySound( 86 );
	}
}
