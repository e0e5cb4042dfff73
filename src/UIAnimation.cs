/*
 * Tweens a window's scale on open and close over AniTime seconds of real time, deactivating it
 * after a close.
 */
using UnityEngine;
using System.Collections;

// 팝업 창 열기/닫기 연출 (크기), 닫기가 끝나면 창을 끈다
public class UIAnimation : MonoBehaviour
{
	public float AniTime = 0.3f;

	Vector3 m_Scale;
	bool m_IsInit = false;
	int m_AniCount = 0;

	public void OpenWindowAni()
	{
		if(!m_IsInit)
		{
			m_IsInit = true;
			m_Scale = transform.localScale;
		}
		StartCoroutine(CoWindowAni(Vector3.zero, m_Scale, false));
	}

	public void CloseWindowAni()
	{
		StartCoroutine(CoWindowAni(transform.localScale, Vector3.zero, true));
	}

	IEnumerator CoWindowAni(Vector3 from, Vector3 to, bool IsClose)
	{
		// A later open or close bumps m_AniCount, so an older run quits after its current frame.
		int count = ++m_AniCount;
		float beginTime = Time.realtimeSinceStartup;
		float t = 0f;

		while(t < 1f)
		{
			t = Mathf.Clamp((Time.realtimeSinceStartup - beginTime) / AniTime, 0f, 1f);
			transform.localScale = Vector3.Lerp(from, to, t);
			yield return null;

			// 다른 연출이 시작되면 중지
			if(count != m_AniCount) yield break;
		}

		if(IsClose)
		{
			gameObject.SetActive(false);
			// Before any open m_Scale is unset, so the scale the close began from is restored.
			transform.localScale = m_IsInit ? m_Scale : from;
		}
	}
}
