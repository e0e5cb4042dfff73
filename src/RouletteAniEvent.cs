/*
 * Drives roulette animation states. The wait state shows the arrow, plays the wait clip and sets
 * IsTouch; the reward state shows the cage, plays the open clip and calls rewardAniDelegate, which
 * must be assigned first. OnCloseCage stops the animation and hides the cage.
 */
using UnityEngine;

public class RouletteAniEvent : MonoBehaviour
{	
	public GameObject ArrowImg;
	public GameObject Cage;
	
	public bool IsTouch;
	
	public delegate void CloseCageDelegate();
	
	public CloseCageDelegate rewardAniDelegate;
	
	void OnChangeWaitAni()
	{
		ArrowImg.gameObject.SetActive(true);
		animation.Play("Roulette_Wait");
		IsTouch = true;
	}
	
	void OnRewardAni()
	{
		Cage.gameObject.SetActive(true);
		animation.Play("Roulette_OpenCage");
		
		rewardAniDelegate();
	}
	
	public void OnCloseCage()
	{
		animation.Stop();
		Cage.gameObject.SetActive(false);
	}
}
