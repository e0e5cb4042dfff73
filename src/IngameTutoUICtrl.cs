/*
 * Steps through an array of tutorial panels one at a time, starting with the first on Start.
 * Showing a step marks the in-game controller as showing a tutorial popup and not playing, and
 * opens a DelayTime window during which hide calls are ignored. HideCurrStep closes the current
 * panel, resumes play and shows the next panel; after the last one it clears the first-tutorial
 * flag and saves 0 to PlayerPrefs.
 */
using UnityEngine;
using System.Collections;

public class IngameTutoUICtrl : MonoBehaviour 
{
	public GameObject[]		TutorialList;
	
	private int				m_CurrStep;
	
	public float		DelayTime 	= 1.0f;
	private bool		m_bIsAction	= true;
	
	void Start()
	{
		ShowStep( 0 );
	}
	
	public int GetCurrStep()
	{
		return m_CurrStep;
	}
	
	IEnumerator CoDelayTime()
	{
		m_bIsAction = false;
		
		yield return new WaitForSeconds( DelayTime );
		
		m_bIsAction = true;
	}
	
	public void ShowStep( int nIndex )
	{
		if( nIndex < 0 || nIndex >= TutorialList.Length )
			return;
		
		TutorialList[ nIndex ].SetActive( true );
		
		m_CurrStep = nIndex;
		
		InGameUICtrl.GetInstance().IsTutorialPopup = true;
		InGameUICtrl.GetInstance().IsPlay = false;
		
		StartCoroutine( CoDelayTime() );
	}
	
	public void HideStep( int nIndex )
	{
		if( !m_bIsAction )
			return;
			
		if( nIndex < 0 || nIndex >= TutorialList.Length )
			return;
		
		TutorialList[ nIndex ].SetActive( false );
		
		InGameUICtrl.GetInstance().IsTutorialPopup = false;
		InGameUICtrl.GetInstance().IsPlay = true;
	}
	
	public void HideCurrStep()
	{
		if( !m_bIsAction )
			return;
			
		TutorialList[ m_CurrStep ].SetActive( false );
		
		InGameUICtrl.GetInstance().IsTutorialPopup = false;
		InGameUICtrl.GetInstance().IsPlay = true;
		
		if( m_CurrStep + 1 < TutorialList.Length )
			ShowStep( m_CurrStep + 1 );
		else
		{
			GameCtrl.IsFirstTutorial = false;
			PlayerPrefs.SetInt( "IsFirstTutorial", 0 );
		}
	}
}
