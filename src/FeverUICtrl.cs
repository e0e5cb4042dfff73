/*
 * Plays a fever banner each time it is enabled. The image is reset to local x 1100 and slides to
 * 0, then out to -1100, and the object disables itself afterwards. Because local positions are
 * used, only x changes.
 */
using UnityEngine;
using System.Collections;

public class FeverUICtrl : MonoBehaviour {

	public UISprite FeverImg = null;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnEnable()
	{
		FeverImg.transform.localPosition 
			= new Vector3(1100, FeverImg.transform.localPosition.y, FeverImg.transform.localPosition.z);
		
		StartCoroutine(EffectStart());
	}
	
	IEnumerator EffectStart()
	{
		iTween.MoveTo(FeverImg.gameObject, iTween.Hash(
				"x", 0f,
				"time", 1,
				"easetype", iTween.EaseType.easeOutQuad,
				"islocal", true));
				
		// The two-second wait covers the one-second slide in plus one second on screen.
		yield return new WaitForSeconds(2f);
		
		iTween.MoveTo(FeverImg.gameObject, iTween.Hash(
				"x", -1100f,
				"time", 1,
				"easetype", iTween.EaseType.easeInQuad,
				"islocal", true));
		
		// The extra half second lets the one-second slide out finish before the object hides.
		yield return new WaitForSeconds(1.5f);
	
		gameObject.SetActive(false);
	}
	
}
