using UnityEngine;

// 언어별 문자열 테이블의 기반 (LocalizeTextKR, LocalizeTextEn)
public abstract class LocalizeInterface : MonoBehaviour
{
	/// <summary>
	/// Returns the text for key. LocalizeTextEn returns null for an unknown key.
	/// </summary>
	public abstract string GetText(string key);
}
