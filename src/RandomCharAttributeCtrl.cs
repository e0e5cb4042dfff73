/*
 * Item that, when used, runs a timed character change. It plays a shock effect, pauses play, and
 * shows the character background and the portrait matching Type. After a wait, it asks
 * PatternManager for the fever pattern for that type, spawns RandomPlayer, resumes play and
 * destroys the item.
 */
using UnityEngine;
using System.Collections;
using System;

public class RandomCharAttributeCtrl : MonoBehaviour 
{
	public enum TYPE
	{
		TYPE_1,
		TYPE_2,
		TYPE_3,
		TYPE_4,
		TYPE_5
	}

	public TYPE Type = TYPE.TYPE_1;
	public GameObject RandomPlayer;
	public float Speed;
	public int EffectIndex;

	InGameUICtrl   m_uictrl;
	PatternManager m_PatternManager;
	void UseItem()
	{
		GameObject obj = GameObject.FindWithTag("UIManager");
		m_uictrl = obj.GetComponent<InGameUICtrl>();

		obj = GameObject.FindWithTag("PatternManager");
		if( obj != null )
		{
			m_PatternManager = obj.GetComponent<PatternManager>();
		}

		StartCoroutine( ChangeCharacter() );

		// The achievement counter rises at once, before the coroutine finishes.
		InGameUICtrl.GetInstance().ResultAchData.ChangeCharItemCount++;
	}

	void ShockEffect()
	{
		GameObject NewEffect = EffectCtrl.Instance.GetEffect( EffectIndex );
		NewEffect.transform.position = new Vector3( transform.position.x, transform.position.y, NewEffect.transform.position.z );
	}

	IEnumerator ChangeCharacter()
	{
		ShockEffect();
		yield return new WaitForSeconds(0.5f);

		m_uictrl.IsPlay = false;
		m_uictrl.ShowCharBG(true);
		int nType=0;
		// TYPE_1 to TYPE_5 map to indices 0 to 4. The same index selects the CharacterImgList
		// entry, so that list needs five entries, and is passed to the fever pattern.
		switch( Type )
		{
			case TYPE.TYPE_1 :
				m_uictrl.CharacterImgList[0].SetActive(true);
				nType = 0;
				break;
			case TYPE.TYPE_2 :
				m_uictrl.CharacterImgList[1].SetActive(true);
				nType = 1;
				break;
			case TYPE.TYPE_3 :
				m_uictrl.CharacterImgList[2].SetActive(true);
				nType = 2;
				break;
			case TYPE.TYPE_4 :
				m_uictrl.CharacterImgList[3].SetActive(true);
				nType = 3;
				break;
			case TYPE.TYPE_5 :
				m_uictrl.CharacterImgList[4].SetActive(true);
				nType = 4;
				break;
		}
		// From use to the new pattern takes 2.5 s in total: 0.5 s for the effect and 2 s for the
		// portrait.
		yield return new WaitForSeconds(2.0f);

		m_PatternManager.CreateFeverPattern(nType);
		Instantiate(RandomPlayer);
		m_uictrl.IsPlay = true;
		m_uictrl.ShowCharBG(false);
		Destroy(this.gameObject);
	}
}
