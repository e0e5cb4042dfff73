/*
 * Pickup that, on its first trigger contact with a Player-tagged collider, credits coins (doubled
 * under the player's COIN_DOUBLE state) and energy, then deactivates itself; m_Action blocks
 * repeat credits, and re-enabling clears it and restores the first local position for reuse.
 */
using UnityEngine;

// 코인, 에너지 획득 아이템
public class GetItemCtrl : MonoBehaviour
{
	public int CoinValue = 1;		// 획득 코인 (더블코인 중 2배)
	public float EnergyValue;		// 획득 에너지

	Vector3 m_StartPos;
	bool m_Action;

	void Awake()
	{
		m_StartPos = transform.localPosition;
	}

	void OnEnable()
	{
		m_Action = false;
		transform.localPosition = m_StartPos;
	}

	void OnTriggerEnter(Collider other)
	{
		if(m_Action || !other.CompareTag("Player"))
		{
			return;
		}

		m_Action = true;

		if(CoinValue > 0)
		{
			InGameUICtrl.GetInstance().GainCoin(PlayerCtrl.GetInstance().IsState(PlayerCtrl.STATE.COIN_DOUBLE) ? CoinValue * 2 : CoinValue);
		}

		if(EnergyValue > 0f)
		{
			EnegyManager.GetInstance().GainEnergy(EnergyValue);
		}

		gameObject.SetActive(false);
	}
}
