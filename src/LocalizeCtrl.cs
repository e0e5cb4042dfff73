/*
 * Lazily built singleton that chooses the Korean or English string table once, by device language,
 * and forwards each GetText lookup to it.
 */
using UnityEngine;

// 기기 언어가 한국어면 한국어, 아니면 영어 문자열
public class LocalizeCtrl
{
	private static LocalizeCtrl m_Instance = null;
	private LocalizeInterface m_Text;

	public static LocalizeCtrl GetInstance()
	{
		if(m_Instance == null)
		{
			m_Instance = new LocalizeCtrl();
		}
		return m_Instance;
	}

	LocalizeCtrl()
	{
		// The tables are components and need a host object, which survives scene loads along with
		// the singleton.
		GameObject obj = new GameObject("LocalizeCtrl");
		GameObject.DontDestroyOnLoad(obj);

		if(Application.systemLanguage == SystemLanguage.Korean)
		{
			m_Text = obj.AddComponent<LocalizeTextKR>();
		}
		else
		{
			m_Text = obj.AddComponent<LocalizeTextEn>();
		}
	}

	public string GetText(string key)
	{
		return m_Text.GetText(key);
	}
}
