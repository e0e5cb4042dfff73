using UnityEngine;

// 로비 튜토리얼 팝업(TUTORIAL_TITLE_01~10)과 정보 팝업(INFO_TITLE_nn)
public class TutoPopupUICtrl : MonoBehaviour
{
	public GameObject	TutoPopup;		// 튜토리얼 팝업 (BT_TutoPopup 포함)
	public UILabel		Label_Tuto;
	public GameObject	InfoPopup;		// 정보 팝업 (자식 BT_InfoPopUp 으로 닫음)
	public UILabel		Label_Info;
	public int			MaxStep = 10;

	/// <summary>
	/// Zero until the first NextStep, then 1..MaxStep. It is never reset here, so StartTutorial
	/// opens the tutorial only once for this object.
	/// </summary>
	private int			m_CurrStep = 0;

	void Awake()
	{
		TutoPopup.SetActive(false);
		InfoPopup.SetActive(false);
	}

	public void StartTutorial()
	{
		// 랭킹을 다시 불러도 진행 중이면 그대로
		if(m_CurrStep > 0) return;

		NextStep();
	}

	public void NextStep()
	{
		if(m_CurrStep >= MaxStep)
		{
			// 로비 튜토리얼 끝 -> 튜토리얼 게임 시작
			TutoPopup.SetActive(false);
			TitleUICtrl.GetInstance().GetLodingUI().GetComponent<LoadingUICtrl>().SetSceneType(LoadingUICtrl.SCENE_TYPE.SCENE_TUTORIAL);
			TitleUICtrl.GetInstance().LoadCutScene();
			return;
		}

		// Incremented before formatting, so the first text is TUTORIAL_TITLE_01 and step 10 gives
		// TUTORIAL_TITLE_10.
		m_CurrStep++;
		Label_Tuto.text = LocalizeCtrl.GetInstance().GetText(string.Format("TUTORIAL_TITLE_{0:D2}", m_CurrStep));
		TutoPopup.SetActive(true);
	}

	public void ShowInfo(int index)
	{
		// D2 pads to two digits: index 3 gives INFO_TITLE_03, and 123 stays INFO_TITLE_123.
		Label_Info.text = LocalizeCtrl.GetInstance().GetText(string.Format("INFO_TITLE_{0:D2}", index));
		InfoPopup.SetActive(true);
	}
}
