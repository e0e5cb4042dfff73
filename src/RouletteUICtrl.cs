/*
 * Runs a roulette panel. It switches between a skin-selection view and the roulette view, and a
 * tap starts the spin animation. When the reward animation calls back, it shows a popup after a
 * delay, and a later close call dismisses the popup before hiding the panel.
 */
using UnityEngine;
using System.Collections;

public class RouletteUICtrl : MonoBehaviour {

	public GameObject SelectSkin;
	public GameObject Roulette;
	public RouletteAniEvent AniEvent;
	public RoulettePopWindow PopWindowUI;

	public int CharID;
	public int SkinID;

	private bool m_IsCash = false;

	/// <summary>
	/// Hides the popup on every enable, so a new visit starts without the last reward window.
	/// </summary>
	void OnEnable(){
		PopWindowUI.gameObject.SetActive(false);
	}

	public void ShowSelectSkinUI(){
		m_IsCash = true;
		this.gameObject.SetActive(true);
		SelectSkin.SetActive(true);
		Roulette.SetActive(false);
	}

	public void ShowRouletteUI(){
		AniEvent.IsTouch = false;
		this.gameObject.SetActive(true);
		SelectSkin.SetActive(false);
		Roulette.SetActive(true);
		AniEvent.rewardAniDelegate = OnRewardAni;
	}

	private void BT_Roulette(){
		// IsTouch is a one-shot gate: it is cleared before the spin starts, so repeated taps do
		// nothing until it is set true again.
		if(!AniEvent.IsTouch) return;
		AniEvent.IsTouch = false;
		AniEvent.ArrowImg.gameObject.SetActive(false);
		AniEvent.animation.Play("Roulette_RotBT");
		SoundCtrl.PlaySound(7);
	}

	public void SetData(int charID, int skinID){
		CharID = charID;
		SkinID = skinID;
	}

	private void OnRewardAni(){
		StartCoroutine(DelayPopupWindow());
	}

	/// <summary>
	/// Runs on this object, so disabling the panel during the one-second wait cancels both the fade
	/// and the popup.
	/// </summary>
	private IEnumerator DelayPopupWindow(){
		yield return new WaitForSeconds(1f);
		CameraFade.StartAlphaFade(new Color(1,1,1), false, 0.5f);
		PopWindowUI.gameObject.SetActive(true);
	}

	private void OnCloseCage(){
		AniEvent.OnCloseCage();		
		StartCoroutine(DelayCloseCage());
	}

	private IEnumerator DelayCloseCage(){
		PopWindowUI.CloseWindowAni();
		yield return new WaitForSeconds(.6f);
		Roulette.SetActive(false);
		this.gameObject.SetActive(false);
	}
}
