/*
 * Steps through three cut scene panels: each OnComplate callback hides one panel and shows the
 * next, and the third one loads the stage. A press loads the stage at once, and m_IsTouch makes
 * that skip fire only once.
 */
using UnityEngine;

public class CutScene_5Ctrl : MonoBehaviour {
	
	public GameObject[] SceneList;
	
	bool m_IsTouch = false;
	
	// Use this for initialization
	
	void OnEnable () 
	{
		SceneList[0].SetActive(true);
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(m_IsTouch)
		{
			return;
		}
		
		if(!m_IsTouch && Input.GetMouseButton(0))
		{
			m_IsTouch = true;
			TitleUICtrl.GetInstance().LoadStage();
		}
	}
	
	void OnComplate_1()
	{
		SceneList[0].SetActive(false);
		SceneList[1].SetActive(true);
	}
	
	void OnComplate_2()
	{
		SceneList[1].SetActive(false);
		SceneList[2].SetActive(true);
	}
	
	void OnComplate_3()
	{
		TitleUICtrl.GetInstance().LoadStage();
	}
}
