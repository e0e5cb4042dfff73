/*
 * Plays the game over screen's three particle effects one after another, 0.2 seconds apart,
 * through PlayParticle.
 */
using UnityEngine;
using System.Collections;

public class GameOverUICtrl : MonoBehaviour {

	public UILabel Label_Score 		= null;
	public UILabel Label_Distance 	= null;
	public UILabel Label_Gold 		= null;
	
	public UILabel Label_Level 		= null;
	public UILabel Label_Exp 		= null;
	
	public UISlider ExpGage 		= null;
	
	public UISprite CharImg			= null;
	
	public GameObject BestRecord 	= null;
	
	public GameObject[] particleList;
	
	public void PlayParticle()
	{
		StartCoroutine(CoPlayParticle());
	}
	
	/// <summary>
	/// Out-of-range indexes are ignored, so a list shorter than three plays fewer effects.
	/// GetComponentInChildren checks the object itself first, so the second Play may hit the same
	/// system.
	/// </summary>
	void Play(int nIndex)
	{
		if(nIndex < 0 || nIndex >= particleList.Length)
		{
			return;
		}
		
		ParticleSystem p = particleList[nIndex].GetComponent<ParticleSystem>();
		p.Play();
		
		p = particleList[nIndex].GetComponentInChildren<ParticleSystem>();
		p.Play();
	}
	
	IEnumerator CoPlayParticle()
	{
		Play (0);
		yield return new WaitForSeconds(0.2f);
		
		Play (1);
		yield return new WaitForSeconds(0.2f);
		
		Play (2);
	}
}
