/*
 * Bobs an object between its first local position and MoveValue above it; a set m_Action freezes
 * it, and re-enabling clears the flag and resets the position.
 */
using UnityEngine;

// 아이템 위아래 흔들림, 자석에 끌려가면(m_Action) 멈춤
public class IteamMove : MonoBehaviour
{
	public float MoveSpeed = 0.5f;
	public float MoveValue = 0.2f;
	public bool m_Action;

	Vector3 m_StartPos;
	bool m_IsUp = true;

	void Awake()
	{
		m_StartPos = transform.localPosition;
	}

	void OnEnable()
	{
		m_Action = false;
		transform.localPosition = m_StartPos;
	}

	void Update()
	{
		if(m_Action) return;

		Vector3 target = m_IsUp ? m_StartPos + Vector3.up * MoveValue : m_StartPos;
		transform.localPosition = Vector3.MoveTowards(transform.localPosition, target, MoveSpeed * Time.deltaTime);
		// MoveTowards lands exactly on the target, so this test does become true and flips
		// direction.
		if(transform.localPosition.Equals(target))
		{
			m_IsUp = !m_IsUp;
		}
	}
}
