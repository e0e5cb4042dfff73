/*
 * Runs the title scene: it checks server status, downloads the patch bundles listed in a
 * tab-separated file, binds the downloaded textures to UI materials, and logs the user in through
 * Facebook or as a guest. Server calls go through NetCtrl, which is given the name of a callback
 * method on this GameObject. Each startup callback shows an error box when the response has a
 * "message" field; otherwise it fills DataCtrl and sends the next request, from the character
 * catalog through to the user's game info and friends. The chain ends in CallBackFriendAdd, which
 * applies the saved character selection through ChangeCharacter and shows the main panels. After
 * login the same object recomputes character stats when parts change, handles shop purchases, rank
 * and daily rewards, cut-scene transitions and a once-per-second ad check. State is shared through
 * static GameCtrl fields, the DataCtrl singleton and the fixed index layout of UIList, MatUIList
 * and CutSceneMtList.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.IO;


/// <summary>
/// Found by GetInstance through the "UIManager" tag, so the GameObject carrying this component
/// needs that tag whenever Awake has not yet stored the instance.
/// </summary>
public class TitleUICtrl : MonoBehaviour
{
	public Texture2D				DefaultImg;
	public PlayerInfo				Playerinfo;
	/// <summary>
	/// Prefab cloned by SetHead, SetBody and SetAcc under the changed part; each clone copies this
	/// prefab's own local position and scale.
	/// </summary>
	public GameObject				ActorEffect;		// 2D Actor Effect
	public GameObject				DanEffect;
	/// <summary>
	/// One material per character, indexed by CharacterID - 1 (character 1 uses index 0).
	/// LoadUITexture fills their textures, and UnloadCutSceneTexture clears the entries for every
	/// other character.
	/// </summary>
	public Material[]				CutSceneMtList;
	/// <summary>
	/// Index layout used by LoadUITexture: 0 main UI, 1 loading, 2 country, 3 rider, 4 to 8
	/// characters 1 to 5, 9 achievements. The array therefore needs at least ten entries, and
	/// OnDestroy clears the texture of each one.
	/// </summary>
	public Material[]				MatUIList;
	/// <summary>
	/// GetAtlas maps request indexes 0 to 5 onto entries 1 to 6 and anything else onto entry 0, so
	/// the array needs seven entries.
	/// </summary>
	public UIAtlas[]				UIAtlasList;
	/// <summary>
	/// Panel order matters: the Get...UI accessors read fixed positions 0 to 14, and AllHide
	/// deactivates each entry.
	/// </summary>
	public GameObject[]				UIList;
	public GameObject				UIPopup;
	/// <summary>
	/// Entry 0 is returned by GetPopupSelectContryUI.
	/// </summary>
	public GameObject[]				UIPopupList;
	public GameObject				BG;
	public GameObject				CutSceneRoot;
	public CommonUICtrl				CommonUI;
	public GameObject				BT_FaceBookLogin;
	public GameObject				BT_GuestLogin;
	public UILabel					Label_LodingMsg;
	public UICamera					CameraUI;
	public TutoPopupUICtrl			TutoUICtrl;
	/// <summary>
	/// Only the first URL is read, by LoadPathFile.
	/// </summary>
	public string[]					PatchURLList;
	/// <summary>
	/// Assigned in Awake. GetInstance looks it up by tag only while it is still null.
	/// </summary>
	private static TitleUICtrl		Instance = null;
	/// <summary>
	/// Set to true by SetCharacter, SetHead, SetBody, SetAcc and SetDan when the selection actually
	/// changes; nothing in this class sets it back to false.
	/// </summary>
	public bool						bIsCharSave = false;
	[HideInInspector]
	public bool						bIsShowAd = true;
	public UILabel					Label_Version;
	/// <summary>
	/// Filled in CallBackUserGameInfo. Its bAction flag tells GetLastWeekReward whether a
	/// world-rank reward is still waiting to be shown.
	/// </summary>
	public STWeekRankData			stWorldRankData;
	/// <summary>
	/// Same as the world-rank data, for the friend-rank reward shown after the world one.
	/// </summary>
	public STWeekRankData			stFriendRankData;
	/// <summary>
	/// Filled in CallBackUserGameInfo. bAction is true when the reward value is above zero, and
	/// GetDayReward clears it once its message box is closed.
	/// </summary>
	public STDayRewardData			stDayRewardData;

	/// <summary>
	/// Returns the cached instance or finds it on the object tagged "UIManager". The result is null
	/// when no such object exists or it has no TitleUICtrl, and a null result is looked up again on
	/// the next call.
	/// </summary>
	public static TitleUICtrl GetInstance()
	{
		if(Instance == null)
		{
			GameObject UIManagerObj = GameObject.FindWithTag("UIManager");
			if(UIManagerObj != null)
			{
				Instance = UIManagerObj.GetComponent<TitleUICtrl>();
			}
		}

		return Instance;
	}

	// Use this for initialization
	void Awake () {

		// Instance init
		Instance = this;

		// PatchManager Init
		PatchManager.GetInstance().Init();
	}
	
	// Use this for initialization
	void Start () {

		// Every UIList panel starts hidden so that only the panels chosen below become visible.
		AllHide();

		// On a later visit to the title scene, the reload branch is used: it unloads BG, GameUI
		// and Object and asks for the character bundles again. On the first launch, textures are
		// bound only after patching, inside LoadPathFile.
		if(!GameCtrl.IsFirstGame)
		{
			LoadUITexture(true);
		}

		// The first launch goes through server check, patch download and login. A later visit
		// skips login and only refreshes the user's game info with the session values already held
		// in GameCtrl.
		if(GameCtrl.IsFirstGame)
		{
			GetLoginUI().SetActive(true);
			StartLogin();
		}
		else
		{
			BG.SetActive(true);
			CallUserGameInfo();
			CommonUI.gameObject.SetActive(true);
			GetMainRankUI().SetActive(true);
		}

		// Background music is started on both paths.
		SoundCtrl.PlayBGFadeSound(true, 2.0f);

		// Produces, for example, "Ver. 1.0" when GameCtrl.Version is "1.0".
		Label_Version.text = string.Format("Ver. {0}", GameCtrl.GetInstance().Version);
	}

	/// <summary>
	/// Coroutines stop when their GameObject is deactivated, so the ad timer is restarted and ads
	/// are allowed again each time the object is re-enabled.
	/// </summary>
	void OnEnable()
	{
		bIsShowAd = true;
		StartCoroutine(CoAdTime());
	}

	/// <summary>
	/// Fades the current background sound out over one second, waits that second, then fades in
	/// again with the extra argument 2. This runs as the cut scene begins.
	/// </summary>
	IEnumerator CutSceneBGChange()
	{
		SoundCtrl.PlayBGFadeSound(false, 1f);
		yield return new WaitForSeconds(1f);
		SoundCtrl.PlayBGFadeSound(true, 1f, 2);
	}

	/// <summary>
	/// The materials in MatUIList outlive this object, so their textures are detached to drop the
	/// references to the bundle textures before the forced collection.
	/// </summary>
	void OnDestroy()
	{
		for(int i = 0 ; i < MatUIList.Length ; i++)
		{
			MatUIList[i].mainTexture = null;
		}

		System.GC.Collect();
	}

	/// <summary>
	/// Logs out by tearing down local state and reloading the first scene. Facebook logout happens
	/// first, then PlayerPrefs are wiped (including the "IsGuest" flag read by LoadPathFile) and
	/// GameCtrl is re-initialised.
	/// </summary>
	public void LogOut()
	{
		// Facebook Logout
		if(FaceBookServiceCtrl.GetInstance().IsLogin)
		{
			FaceBookServiceCtrl.GetInstance().LogOut();
		}
		
		// playerprefs clear
		PlayerPrefs.DeleteAll();
		DataCtrl.GetInstance().SaveGameData();
		
		// GC
		System.GC.Collect();
		
		// GameData Clear;
		GameCtrl.Init();
		GameCtrl.GetInstance().SendMessage("GetDeviceID");	// Init() 이 DeviceID 를 비우므로 다시 읽는다 (게스트 재로그인)
		
		// LoadPathFile checks this flag: it skips the automatic guest login and shows both login
		// buttons so the user chooses again.
		GameCtrl.IsLogOut = true;

		// Reloads scene 0, which creates a fresh title scene whose Start sees the reset GameCtrl
		// state.
		Application.LoadLevel(0);
	}

	/// <summary>
	/// Switching to the character that is already selected returns early, so the stored part
	/// choices and the save flag are left untouched. Ids are 1-based: character 3 copies its saved
	/// set from SelectCharacterDataList[2].
	/// </summary>
	public void SetCharacter(int id)
	{
		if(DataCtrl.GetInstance().SelectPlayInfo.CharacterID == id)
		{
			return;
		}
		// Marks the selection as changed before the part fields are overwritten.
		bIsCharSave = true;
		DataCtrl.GetInstance().SelectPlayInfo.CharacterID = id;
		// Head, body, accessory and rider choices are restored from the per-character slot, so
		// each character remembers its own outfit.
		DataCtrl.GetInstance().SelectPlayInfo.HeadID = DataCtrl.GetInstance().SelectCharacterDataList[id - 1].HeadID;
		DataCtrl.GetInstance().SelectPlayInfo.HeadGrade = DataCtrl.GetInstance().SelectCharacterDataList[id - 1].HeadGrade;
		DataCtrl.GetInstance().SelectPlayInfo.BodyID = DataCtrl.GetInstance().SelectCharacterDataList[id - 1].BodyID;
		DataCtrl.GetInstance().SelectPlayInfo.BodyGrade = DataCtrl.GetInstance().SelectCharacterDataList[id - 1].BodyGrade;
		DataCtrl.GetInstance().SelectPlayInfo.ACCID = DataCtrl.GetInstance().SelectCharacterDataList[id - 1].ACCID;
		DataCtrl.GetInstance().SelectPlayInfo.ACCGrade = DataCtrl.GetInstance().SelectCharacterDataList[id - 1].ACCGrade;
		DataCtrl.GetInstance().SelectPlayInfo.ManDelionID = DataCtrl.GetInstance().SelectCharacterDataList[id - 1].ManDelionID;
		DataCtrl.GetInstance().SelectPlayInfo.ManDelionGrade = DataCtrl.GetInstance().SelectCharacterDataList[id - 1].ManDelionGrade;
	}

	/// <summary>
	/// Marks the save flag only when grade or id differs. The values are still written, and the
	/// effect is still spawned, even when nothing changed.
	/// </summary>
	public void SetHead(int grade, int id)
	{
		if(DataCtrl.GetInstance().SelectPlayInfo.HeadGrade != grade || DataCtrl.GetInstance().SelectPlayInfo.HeadID != id)
		{
			bIsCharSave = true;
		}
		DataCtrl.GetInstance().SelectPlayInfo.HeadGrade = grade;
		DataCtrl.GetInstance().SelectPlayInfo.HeadID = id;
		// Also writes into the saved slot of the current character (CharacterID 2 writes slot 1),
		// so SetCharacter can restore this head after switching away and back. SetCharacter must
		// therefore run before this when both change.
		DataCtrl.GetInstance().SelectCharacterDataList[DataCtrl.GetInstance().SelectPlayInfo.CharacterID - 1].HeadGrade = grade;
		DataCtrl.GetInstance().SelectCharacterDataList[DataCtrl.GetInstance().SelectPlayInfo.CharacterID - 1].HeadID = id;

		// A new effect instance is created on each call and parented to the head, using the
		// prefab's local offset and scale.
		GameObject effect = (GameObject)Instantiate(ActorEffect);
		effect.transform.parent = Playerinfo.Head.transform;
		effect.transform.localPosition = ActorEffect.transform.localPosition;
		effect.transform.localScale = ActorEffect.transform.localScale;
	}

	/// <summary>
	/// Same flow as SetHead for the body part: flag on change, write both SelectPlayInfo and the
	/// current character's slot, then spawn ActorEffect under the body.
	/// </summary>
	public void SetBody(int grade, int id)
	{
		if(DataCtrl.GetInstance().SelectPlayInfo.BodyGrade != grade || DataCtrl.GetInstance().SelectPlayInfo.BodyID != id)
		{
			bIsCharSave = true;
		}
		DataCtrl.GetInstance().SelectPlayInfo.BodyGrade = grade;
		DataCtrl.GetInstance().SelectPlayInfo.BodyID = id;
		DataCtrl.GetInstance().SelectCharacterDataList[DataCtrl.GetInstance().SelectPlayInfo.CharacterID - 1].BodyGrade = grade;
		DataCtrl.GetInstance().SelectCharacterDataList[DataCtrl.GetInstance().SelectPlayInfo.CharacterID - 1].BodyID = id;

		GameObject effect = (GameObject)Instantiate(ActorEffect);
		effect.transform.parent = Playerinfo.Body.transform;
		effect.transform.localPosition = ActorEffect.transform.localPosition;
		effect.transform.localScale = ActorEffect.transform.localScale;
	}

	/// <summary>
	/// Same flow as SetHead for the accessory. An id of 0 elsewhere means no accessory, and
	/// ChangeCharacter hides the accessory object for it.
	/// </summary>
	public void SetAcc(int grade, int id)
	{
		if(DataCtrl.GetInstance().SelectPlayInfo.ACCGrade != grade || DataCtrl.GetInstance().SelectPlayInfo.ACCID != id)
		{
			bIsCharSave = true;
		}
		DataCtrl.GetInstance().SelectPlayInfo.ACCGrade = grade;
		DataCtrl.GetInstance().SelectPlayInfo.ACCID = id;
		DataCtrl.GetInstance().SelectCharacterDataList[DataCtrl.GetInstance().SelectPlayInfo.CharacterID - 1].ACCGrade = grade;
		DataCtrl.GetInstance().SelectCharacterDataList[DataCtrl.GetInstance().SelectPlayInfo.CharacterID - 1].ACCID = id;

		GameObject effect = (GameObject)Instantiate(ActorEffect);
		effect.transform.parent = Playerinfo.Acc.transform;
		effect.transform.localPosition = ActorEffect.transform.localPosition;
		effect.transform.localScale = ActorEffect.transform.localScale;
	}

	/// <summary>
	/// Same flow for the rider, but it spawns DanEffect under Playerinfo.Dandelion instead of
	/// ActorEffect.
	/// </summary>
	public void SetDan(int grade, int id)
	{
		if(DataCtrl.GetInstance().SelectPlayInfo.ManDelionGrade != grade || DataCtrl.GetInstance().SelectPlayInfo.ManDelionID != id)
		{
			bIsCharSave = true;
		}
		DataCtrl.GetInstance().SelectPlayInfo.ManDelionGrade = grade;
		DataCtrl.GetInstance().SelectPlayInfo.ManDelionID = id;
		DataCtrl.GetInstance().SelectCharacterDataList[DataCtrl.GetInstance().SelectPlayInfo.CharacterID - 1].ManDelionGrade = grade;
		DataCtrl.GetInstance().SelectCharacterDataList[DataCtrl.GetInstance().SelectPlayInfo.CharacterID - 1].ManDelionID = id;

		GameObject effect = (GameObject)Instantiate(DanEffect);
		effect.transform.parent = Playerinfo.Dandelion.transform;
		effect.transform.localPosition = DanEffect.transform.localPosition;
		effect.transform.localScale = DanEffect.transform.localScale;
	}

	/// <summary>
	/// Rebuilds the shown character and all derived play stats. Visual parts are swapped first,
	/// then the shop gauges are reset and SelectPlayInfo is reinitialised. Next come the
	/// character's base stats, the bonuses summed from owned parts, the shop item upgrades, and
	/// finally a character-specific option from the accessory sums. Later steps overwrite some
	/// values set by SetCharacterData.
	/// </summary>
	public void ChangeCharacter(int id, int hg, int head, int bg, int body, int ag, int acc, int dg, int dan)
	{
		Playerinfo.ChangeHead(id, hg, head);
		Playerinfo.ChangeBody(id, bg, body);
		Playerinfo.ChaangeDandelion(dg, dan);
		// An accessory id of 0 or below means none, so ChangeAcc is skipped and the accessory
		// object is hidden below.
		if(acc > 0)
		{
			Playerinfo.ChangeAcc(id, ag, acc);
		}

		if(acc > 0)
		{
			Playerinfo.Acc.gameObject.SetActive(true);
		}
		else
		{
			Playerinfo.Acc.gameObject.SetActive(false);
		}

		// The shop panel's gauges and labels show the results computed below, so it is fetched
		// from UIList[3] first.
		ShopUICtrl shopUICtrl = GetShopUI().GetComponent<ShopUICtrl>();
		shopUICtrl.ResetGage();

		// The speed and weight gauges come from per-character offset data, not from the shop
		// values.
		PlayerData data = ActorOffsetCtrl.GetInstance().GetPlayerData(id);

		shopUICtrl.Gage_Speed.sliderValue = data.GageUpSpeed;
		shopUICtrl.Gage_Weight.sliderValue = data.GageDownSpeed;
		// SetCharacterData adds its values with +=, so Init runs first; the totals then start from
		// whatever Init leaves in SelectPlayInfo.
		DataCtrl.GetInstance().SelectPlayInfo.Init();

		float EnergyDesc = 0f;
		float CloudCrash = 0f;
		float EnergyAdd = 0f;

		Shop_SkinData sData = DataCtrl.GetInstance().ShopDataList.GetCharacterData(id);
		// sData is also read directly by the formulas below, so the character's shop entry must
		// exist.
		SetCharacterData(sData); // 캐릭터 가진화

		// Head -> Energy Decrease
		for(int i = 0 ; i < DataCtrl.GetInstance().HeadItemList.Count ; i++)
		{
			// Only heads belonging to this character count. Every owned head adds, not only the
			// equipped one: two owned heads with EnergyDec 5 and 3 give EnergyDesc 8.
			if(DataCtrl.GetInstance().HeadItemList[i].ID != id) continue;

			Shop_SkinData skinData = DataCtrl.GetInstance().ShopDataList.GetHeadData(DataCtrl.GetInstance().HeadItemList[i].Grade, id, DataCtrl.GetInstance().HeadItemList[i].SubID);
			EnergyDesc += skinData.EnergyDec;
		}
		
		// Body -> Crash
		for(int i = 0 ; i < DataCtrl.GetInstance().BodyItemList.Count ; i++)
		{
			if(DataCtrl.GetInstance().BodyItemList[i].ID != id) continue;
			
			Shop_SkinData skinData = DataCtrl.GetInstance().ShopDataList.GetBodyData(DataCtrl.GetInstance().BodyItemList[i].Grade, id, DataCtrl.GetInstance().BodyItemList[i].SubID);
			// Body parts feed the crash reduction through CrashAllValue, summed in the same way
			// over every owned body of this character.
			CloudCrash += skinData.CrashAllValue;
		}

		// Acc
		float[] AccOpt = new float[5];
		// AccOpt has five slots indexed by character number minus 1, so skinData.SN must be
		// between 1 and 5. Only the slot of the current character is read in the switch below.
		for(int i = 0 ; i < DataCtrl.GetInstance().AccItemList.Count ; i++)
		{
			if(DataCtrl.GetInstance().AccItemList[i].ID != id) continue;
			
			Shop_SkinData skinData = DataCtrl.GetInstance().ShopDataList.GetAccData(DataCtrl.GetInstance().AccItemList[i].Grade, id, DataCtrl.GetInstance().AccItemList[i].SubID);
			// For example, two owned accessories of character 2 with option values 4 and 6 make
			// AccOpt[1] equal to 10.
			AccOpt[skinData.SN - 1] += skinData.CharOptionValue;
		}

		// Man -> Energy Magnification
		for(int i = 0 ; i < DataCtrl.GetInstance().DanItemList.Count ; i++)
		{
			// Unlike the loops above, riders are not filtered by character: each owned rider adds
			// its EnergyAdd percentage.
			Shop_SkinData skinData = DataCtrl.GetInstance().ShopDataList.GetManData(DataCtrl.GetInstance().DanItemList[i].Grade, DataCtrl.GetInstance().DanItemList[i].ID);
			EnergyAdd += skinData.EnergyAdd;
		}

		// Scales the base by the rider percentage, overwriting the sum from SetCharacterData. A
		// base of 10 with riders totalling 20 gives 10 + 10 × 0.2 = 12.
		DataCtrl.GetInstance().SelectPlayInfo.Gage_EnergyAdd = sData.EnergyAdd + sData.EnergyAdd * (EnergyAdd / 100f);
		// The sliders take 0 to 1, so percentages are divided by 100: 20 becomes 0.2.
		shopUICtrl.Gage_EnergyAdd.sliderValue = EnergyAdd / 100f;
		shopUICtrl.Gage_EnergyDec.sliderValue = EnergyDesc / 100f;
		shopUICtrl.Gage_EnergyCrash.sliderValue = CloudCrash / 100f;

		// Labels show one decimal, so an EnergyAdd of 20 prints "20.0%".
		shopUICtrl.Label_EnergyAdd.text = string.Format("{0:0.0}%", EnergyAdd);
		shopUICtrl.Label_EnergyDec.text = string.Format("{0:0.0}%", EnergyDesc);
		shopUICtrl.Label_EnergyCrash.text = string.Format("{0:0.0}%", CloudCrash);

		// 에너지 최대값
		ShopBuyItemData itemData = DataCtrl.GetInstance().ShopDataList.GetItemData(2); // 에너지 최대치
		// Shop item 2's current upgrade value is added to the base maximum. Base 100 plus value 20
		// gives 120, replacing the sum made by SetCharacterData.
		DataCtrl.GetInstance().SelectPlayInfo.EnergyMaxValue = sData.EnergyMax + itemData.Value;

		// 캬락터 가진화 효과
		ShopBuyItemData itemData2 = DataCtrl.GetInstance().ShopDataList.GetItemData(1); // 자석 유지 시간
		// Shop item 1's value extends both timers by the same amount. With base magnet 5, base
		// double coin 4 and value 2, they become 7 and 6.
		DataCtrl.GetInstance().SelectPlayInfo.AddMagnetTime = sData.AddMagnetTime + itemData2.Value;
		DataCtrl.GetInstance().SelectPlayInfo.AddDoubleCoinTime = sData.AddDoubleCoinTime + itemData2.Value;

		// ACCValue is the number put into the localized character description at the end.
		float ACCValue = 0f;
		// Each character applies its accessory sum AccOpt[sData.SN - 1] to a different stat. Ids
		// outside 1 to 5 leave ACCValue at 0.
		switch(DataCtrl.GetInstance().SelectPlayInfo.CharacterID)
		{
		// The accessory sum is added as is to AddExp but shown multiplied by 100. An option value
		// of 10 with a sum of 0.05 displays 15.
		case 1:
			DataCtrl.GetInstance().SelectPlayInfo.AddExp += AccOpt[sData.SN - 1];
			ACCValue = sData.CharOptionValue + (AccOpt[sData.SN - 1] * 100);
			break;
		case 2:
			// Raises the maximum by a percentage of the base: base 100 with an accessory sum of 10
			// adds 10, on top of the item-2 bonus already in the value.
			DataCtrl.GetInstance().SelectPlayInfo.EnergyMaxValue += (sData.EnergyMax * ((AccOpt[sData.SN - 1]) / 100f));
			ACCValue = sData.CharOptionValue + (AccOpt[sData.SN - 1]);
			break;
		case 3:
			// Body and accessory percentages combine to reduce each crash value. A base of 20 with
			// body total 10 and accessory 5 gives 20 − 20 × 0.15 = 17.
			DataCtrl.GetInstance().SelectPlayInfo.CloudCrash = sData.CloudCrash - (sData.CloudCrash * ((CloudCrash + AccOpt[sData.SN - 1]) / 100f));
			DataCtrl.GetInstance().SelectPlayInfo.BlockCrash = sData.BlockCrash - (sData.BlockCrash * ((CloudCrash + AccOpt[sData.SN - 1]) / 100f));
			DataCtrl.GetInstance().SelectPlayInfo.MissileCrash = sData.MissileCrash - (sData.MissileCrash * ((CloudCrash + AccOpt[sData.SN - 1]) / 100f));
			// Replaces the crash gauge and label set earlier so that they also include the
			// character's own option value.
			shopUICtrl.Gage_EnergyCrash.sliderValue = (sData.CharOptionValue + CloudCrash + AccOpt[sData.SN - 1]) / 100f;
			shopUICtrl.Label_EnergyCrash.text = string.Format("{0:0.0}%", (sData.CharOptionValue + CloudCrash + AccOpt[sData.SN - 1]));
			ACCValue = sData.CharOptionValue + AccOpt[sData.SN - 1];
			break;
		case 4:
			// Energy decrease is reduced by the head and accessory percentages in the same way. A
			// base of 2 with 30 percent gives 1.4; the gauge and label are then redone to include
			// the character option.
			DataCtrl.GetInstance().SelectPlayInfo.Gage_EnergyDec = sData.EnergyDec - (sData.EnergyDec * ((EnergyDesc + AccOpt[sData.SN - 1]) / 100f));
			shopUICtrl.Gage_EnergyDec.sliderValue = (sData.CharOptionValue + EnergyDesc + AccOpt[sData.SN - 1]) / 100f;
			shopUICtrl.Label_EnergyDec.text = string.Format("{0:0.0}%", (sData.CharOptionValue + EnergyDesc + AccOpt[sData.SN - 1]));
			ACCValue = sData.CharOptionValue + AccOpt[sData.SN - 1];
			break;
		case 5:
			// Both timers grow by a percentage of their base: a magnet base of 5 with a sum of 20
			// adds 1. Here ACCValue starts from the base magnet time rather than from the option
			// value.
			DataCtrl.GetInstance().SelectPlayInfo.AddMagnetTime += sData.AddMagnetTime * (AccOpt[sData.SN - 1] / 100f);
			DataCtrl.GetInstance().SelectPlayInfo.AddDoubleCoinTime += sData.AddDoubleCoinTime * (AccOpt[sData.SN - 1] / 100f);
			ACCValue = sData.AddMagnetTime + AccOpt[sData.SN - 1];
			break;
		}

		// The key is built with two digits: character 4 reads "CHARACTER_OPTION_04", whose text
		// receives ACCValue as argument {0}.
		shopUICtrl.Label_CharDesc.text = string.Format(LocalizeCtrl.GetInstance().GetText(string.Format("CHARACTER_OPTION_{0:00}", DataCtrl.GetInstance().SelectPlayInfo.CharacterID)), ACCValue);
	}

	/// <summary>
	/// Adds a character's base shop stats to SelectPlayInfo. A null entry changes nothing.
	/// </summary>
	void SetCharacterData(Shop_SkinData data)
	{
		if(data == null) return;

		DataCtrl.GetInstance().SelectPlayInfo.Gage_EnergyAdd += data.EnergyAdd;
		DataCtrl.GetInstance().SelectPlayInfo.Gage_EnergyDec += data.EnergyDec;
		DataCtrl.GetInstance().SelectPlayInfo.AddMagnetTime += data.AddMagnetTime;
		DataCtrl.GetInstance().SelectPlayInfo.AddDoubleCoinTime += data.AddDoubleCoinTime;
		DataCtrl.GetInstance().SelectPlayInfo.AddShieldCnt += data.AddShieldCnt;
		DataCtrl.GetInstance().SelectPlayInfo.AddExp += data.AddExp;
		DataCtrl.GetInstance().SelectPlayInfo.CloudCrash += data.CloudCrash;
		DataCtrl.GetInstance().SelectPlayInfo.BlockCrash += data.BlockCrash;
		DataCtrl.GetInstance().SelectPlayInfo.MissileCrash += data.MissileCrash;
		
		DataCtrl.GetInstance().SelectPlayInfo.EnergyMaxValue += data.EnergyMax;
	}

	/// <summary>
	/// Fades the music out and hands off to the SceneLoad coroutine.
	/// </summary>
	public void LoadStage()
	{
		SoundCtrl.PlayBGFadeSound(false, 2f);

		StartCoroutine(SceneLoad());
	}

	/// <summary>
	/// Starts a fade to black and, one second later, a second fade call. It then swaps the cut
	/// scene for the loading panel and releases the cut-scene assets of the characters that were
	/// not picked.
	/// </summary>
	IEnumerator SceneLoad()
	{
		CameraFade.StartAlphaFade(Color.black, false, 2f);
		yield return new WaitForSeconds(1f);
		CameraFade.StartAlphaFade(Color.black, true, 1f, 1.5f);

		CutSceneRoot.SetActive(false);
		GetLodingUI().SetActive(true);

		// Keeps only the selected character's cut-scene material and bundle.
		UnloadCutSceneTexture(DataCtrl.GetInstance().SelectPlayInfo.CharacterID);
		System.GC.Collect();
	}

	/// <summary>
	/// Index 2 returns UIAtlasList[3]; an index of −1 or 6 falls through to UIAtlasList[0].
	/// </summary>
	public UIAtlas GetAtlas(int index)
	{
		switch(index)
		{
		case 0:
			return UIAtlasList[1];
		case 1:
			return UIAtlasList[2];
		case 2:
			return UIAtlasList[3];
		case 3:
			return UIAtlasList[4];
		case 4:
			return UIAtlasList[5];
		case 5:
			return UIAtlasList[6];
		default:
			return UIAtlasList[0];
		}
	}

	/// <summary>
	/// Only UIList panels are hidden; the popups in UIPopupList are left as they are.
	/// </summary>
	public void AllHide()
	{
		foreach(GameObject item in UIList)
		{
			item.SetActive(false);
		}
	}

	/// <summary>
	/// The accessors below return fixed UIList positions, from 0 for the main rank panel to 14 for
	/// the user state panel. Reordering UIList in the inspector changes which panel each one
	/// returns.
	/// </summary>
	public GameObject GetMainRankUI()
	{
		return UIList[0];
	}

	public GameObject GetLodingUI()
	{
		return UIList[1];
	}

	public GameObject GetOptionUI()
	{
		return UIList[2];
	}

	public GameObject GetShopUI()
	{
		return UIList[3];
	}

	public GameObject GetLoginUI()
	{
		return UIList[4];
	}

	public GameObject GetItemBuyUI()
	{
		return UIList[5];
	}

	public GameObject GetRequestUI()
	{
		return UIList[6];
	}

	public GameObject GetGiftUI()
	{
		return UIList[7];
	}

	public GameObject GetInviteUI()
	{
		return UIList[8];
	}

	public GameObject GetBuyGoldUI()
	{
		return UIList[9];
	}

	public GameObject GetBuyCashUI()
	{
		return UIList[10];
	}

	public GameObject GetBuyTokenUI()
	{
		return UIList[11];
	}

	public GameObject GetMyStateUI()
	{
		return UIList[12];
	}

	public GameObject GetAchievementsUI()
	{
		return UIList[13];
	}

	public GameObject GetUserStateUI()
	{
		return UIList[14];
	}

	/// <summary>
	/// The country popup comes from UIPopupList, not UIList, so AllHide does not affect it.
	/// </summary>
	public GameObject GetPopupSelectContryUI()
	{
		return UIPopupList[0];
	}
	
	/// <summary>
	/// Turns off mouse and touch input on the UI camera so no other button reacts while the token
	/// effect plays. LoadCutScene is then called by name after 1.5 seconds, so renaming that method
	/// breaks the Invoke.
	/// </summary>
	public void StartTokenAnimation()
	{
		CameraUI.useMouse = false;
		CameraUI.useTouch = false;
		CommonUI.TokenEffect.gameObject.SetActive(true);
		Invoke("LoadCutScene", 1.5f);
	}
	
	/// <summary>
	/// Replaces the title view with the cut scene. The prefab path is built from the selected
	/// character: CharacterID 3 loads "CutScene/P3" from Resources and adds it under CutSceneRoot.
	/// </summary>
	public void LoadCutScene()
	{
		StartCoroutine(CutSceneBGChange());
		BG.SetActive(false);
		AllHide();
		CommonUI.gameObject.SetActive(false);
		CutSceneRoot.SetActive(true);
		NGUITools.AddChild(CutSceneRoot, Resources.Load("CutScene/P" + DataCtrl.GetInstance().SelectPlayInfo.CharacterID) as GameObject);
	}

	/// <summary>
	/// Buttons are told apart by GameObject name, so the login buttons must be named exactly
	/// "BT_FaceBook" and "BT_Guest"; other names do nothing.
	/// </summary>
	void BT_Event(GameObject o)
	{
		switch(o.name)
		{
		case "BT_FaceBook":
			Login_FaceBook();
			break;
		case "BT_Guest":
			CAllLogin_Guest();
			break;
		}
	}

	/// <summary>
	/// Plays sound 0 and advances the tutorial popup by one step.
	/// </summary>
	void BT_TutoPopup(GameObject o)
	{
		SoundCtrl.PlaySound(0);
		TutoUICtrl.NextStep();
	}

	/// <summary>
	/// Closes an info popup by deactivating the clicked button's parent object.
	/// </summary>
	void BT_InfoPopUp(GameObject o)
	{
		o.transform.parent.gameObject.SetActive(false);
	}

	/// <summary>
	/// Reads the info index from the third underscore-separated part of the button name:
	/// "BT_Info_3" shows info 3. Names with fewer than three parts are ignored, and a non-numeric
	/// third part makes int.Parse throw.
	/// </summary>
	void BT_Info(GameObject o)
	{
		string[] str = o.name.Split(new char[]{'_'});
		if(str.Length < 3) return;

		int index = int.Parse(str[2]);
		TutoUICtrl.ShowInfo(index);
	}

	/// <summary>
	/// Hides both login buttons while the check runs. In this class they come back only on the
	/// logout path at the end of LoadPathFile.
	/// </summary>
	public void StartLogin()
	{
		Label_LodingMsg.text = "Server Check...";
		Label_LodingMsg.gameObject.SetActive(true);
		BT_FaceBookLogin.SetActive(false);
		BT_GuestLogin.SetActive(false);
		CallServerCheck();
	}

	// Wait for the GCM id
	IEnumerator InitWait()
	{
		// Polls every 0.1 s, asking GameCtrl for the GCM id each time, and starts the server check
		// once IsGetGCM turns true.
		while(!GameCtrl.GetInstance().IsGetGCM)
		{
			yield return new WaitForSeconds(0.1f);
			GameCtrl.GetInstance().GetGCMId();
		}
		CallServerCheck();
	}

	/// <summary>
	/// Sends only the build version. NetCtrl later calls CallBackServerCheck by name on this
	/// GameObject with the response text.
	/// </summary>
	void CallServerCheck()
	{
		WWWForm form = new WWWForm();
		form.AddField("szAppVersion", GameCtrl.GetInstance().BuildVersion);
		NetCtrl.Instance.SendServerMessage("getServerStatus", form, "CallBackServerCheck", gameObject);
	}

	/// <summary>
	/// A "message" field means an error. Otherwise status 1 starts the patch download, while 2 and
	/// 3 show the server message and stop the flow there. Any other status does nothing.
	/// </summary>
	void CallBackServerCheck(string data)
	{
		JSONObject workObj = new JSONObject(data);
		if(workObj.HasField("message"))
		{
			GameCtrl.ShowMessageBox("ErrorCode : " + workObj.GetField("result").ToString(), workObj.GetField("message").ToString());
		}
		else
		{
			int nStatus = int.Parse(workObj.GetField("ServerStatus").ToString());
			string msg = workObj.GetField("ServerMessage").ToString();
			switch(nStatus)
			{
			case 1:
				StartCoroutine(LoadPathFile());
				break;
			case 2:
				GameCtrl.ShowMessageBox("Server checks", msg);
				break;
			case 3:
				GameCtrl.ShowMessageBox("Emergency checks", msg);
				break;
			}
		}
	}
	
	/// <summary>
	/// Downloads the patch list, then processes it line by line, waiting until each item finishes
	/// before reading the next. After that it binds textures and starts login.
	/// </summary>
	IEnumerator LoadPathFile() {
		// The download is polled every 0.01 s until WWW reports done; the text is read only after
		// that.
		WWW fileWWW = new WWW(PatchURLList[0]);
		TitleUICtrl.GetInstance().Label_LodingMsg.text = "DownLoad..";
		while(!fileWWW.isDone) {
			yield return new WaitForSeconds(0.01f);
		}
		
		StringReader sr = new StringReader(fileWWW.text);
		
		string PatchData = null;
		string[] PatchArray = null;
		while((PatchData = sr.ReadLine()) != null) {
			// Each line needs at least three tab-separated columns. The line "a\t5\tb" calls
			// DownLoadData("b", "a", 5), and column 0 is also shown in the progress text.
			PatchArray = PatchData.Split(new char[]{'\t'});
			
			PatchManager.GetInstance().DownLoadData(PatchArray[2], PatchArray[0], int.Parse(PatchArray[1]));
			
			// The label mode is fixed once per line from Prograss right after the call: at 100 it
			// shows "Loading...", otherwise the item name with its percentage.
			bool isDownLoad = PatchManager.GetInstance().Prograss == 100 ? false : true;
			// Yields one frame per check, so the next line is read only after PatchManager reports
			// this download finished.
			while(PatchManager.GetInstance().IsDownLoad)
			{
				if(isDownLoad)
				{
					TitleUICtrl.GetInstance().Label_LodingMsg.text = "DownLoad..[ " + PatchArray[0] + " ] (" + PatchManager.GetInstance().Prograss + "%/100%)";
				}
				else
				{
					TitleUICtrl.GetInstance().Label_LodingMsg.text = "Loading...";
				}
				yield return null;
			}
		}	
		
		yield return new WaitForSeconds(0.1f);
		
		// The BG and GameUI bundles are unloaded once patching is done, before the UI textures are
		// bound.
		PatchManager.GetInstance().UnloadAsset("BG");
		PatchManager.GetInstance().UnloadAsset("GameUI");
		
		LoadUITexture(false);
		
		TitleUICtrl.GetInstance().Label_LodingMsg.text = "Login....";
		
		// A stored "IsGuest" of 1 logs in as a guest again without asking, unless the scene was
		// reached through LogOut. Otherwise the Facebook service is initialised and login
		// continues from there.
		if(!GameCtrl.IsLogOut && PlayerPrefs.GetInt("IsGuest",0) == 1)
		{
			CAllLogin_Guest();
		}
		else
		{
			FaceBookServiceCtrl.GetInstance().Init();
		}
		
		// After a logout the user must choose: both buttons reappear and the status text is
		// hidden.
		if(GameCtrl.IsLogOut)
		{
			TitleUICtrl.GetInstance().BT_FaceBookLogin.SetActive(true);
			TitleUICtrl.GetInstance().BT_GuestLogin.SetActive(true);
			TitleUICtrl.GetInstance().Label_LodingMsg.gameObject.SetActive(false);
		}
		
		LoadUITexture(false);
	}

	/// <summary>
	/// CharID is 1-based. For CharID 2, array entries 0, 2, 3 and 4 are set to null and bundles
	/// Char_1, Char_3, Char_4 and Char_5 are unloaded, so only character 2's cut scene stays
	/// loaded.
	/// </summary>
	void UnloadCutSceneTexture(int CharID)
	{
		for(int i = 0 ; i < CutSceneMtList.Length ; i++)
		{
			if(i != CharID - 1)
			{
				// Sets the array entry itself to null; the material asset and its texture are not
				// touched here.
				CutSceneMtList[i] = null;
			}
		}

		for(int i = 0 ; i < CutSceneMtList.Length ; i++)
		{
			if(i != CharID - 1)
			{
				PatchManager.GetInstance().UnloadAsset("Char_" + (i + 1));
			}
		}

		System.GC.Collect();
	}

	/// <summary>
	/// Binds bundle textures to the fixed MatUIList and CutSceneMtList slots. The reload path
	/// checks each bundle for null and rebinds the character, rider and country bundles in
	/// ReloadAsset callbacks once each reload completes. The non-reload path reads every bundle
	/// directly, so all of them must already be loaded.
	/// </summary>
	void LoadUITexture(bool IsReload)
	{
		if(IsReload)
		{
			PatchManager.GetInstance().UnloadAsset("BG");
			PatchManager.GetInstance().UnloadAsset("GameUI");
			PatchManager.GetInstance().UnloadAsset("Object");
			
			// MainUI and ArchieveUI are rebound at once when present; they are not reloaded.
			if(PatchManager.GetInstance().GetAssetData("MainUI") != null)
			{
				MatUIList[0].mainTexture = PatchManager.GetInstance().GetAssetData("MainUI").Load("UI_Main") as Texture2D; // UI_Main
				MatUIList[1].mainTexture = PatchManager.GetInstance().GetAssetData("MainUI").Load("UI_Loading") as Texture2D; // UI_Loading
			}
			
			if(PatchManager.GetInstance().GetAssetData("ArchieveUI") != null)
			{
				MatUIList[9].mainTexture = PatchManager.GetInstance().GetAssetData("ArchieveUI").Load("UI_Achievement") as Texture2D; // UI_Achievement
			}
			
			
			// Reload AssetBundle
			PatchManager.GetInstance().ReloadAsset("Dandelion", (string data) => 
			                                       {
				// Runs when the rider bundle reload completes. Offset data 0 is loaded even when
				// the bundle is missing, unlike the character callbacks below, which load their
				// offset data only inside the null check.
				if(PatchManager.GetInstance().GetAssetData("Dandelion") != null)
				{
					MatUIList[3].mainTexture = PatchManager.GetInstance().GetAssetData("Dandelion").Load("Rider") as Texture2D; // Rider
				}
				ActorOffsetCtrl.GetInstance().LoadTextureData(0);
			});
			
			// Character N binds MatUIList[N + 3], CutSceneMtList[N − 1] and offset data N. Char_2,
			// for example, fills MatUIList[5] and CutSceneMtList[1].
			PatchManager.GetInstance().ReloadAsset("Char_1", (string data) => 
			                                       {
				if(PatchManager.GetInstance().GetAssetData("Char_1") != null)
				{
					MatUIList[4].mainTexture = PatchManager.GetInstance().GetAssetData("Char_1").Load("UI_Char_1") as Texture2D; // UI_Char_1
					CutSceneMtList[0].mainTexture = PatchManager.GetInstance().GetAssetData("Char_1").Load("UI_CutScene_Cat") as Texture2D; // UI_CutScene_Cat
					ActorOffsetCtrl.GetInstance().LoadTextureData(1);
				}
			});
			
			PatchManager.GetInstance().ReloadAsset("Char_2", (string data) => 
			                                       {
				if(PatchManager.GetInstance().GetAssetData("Char_2") != null)
				{
					MatUIList[5].mainTexture = PatchManager.GetInstance().GetAssetData("Char_2").Load("UI_Char_2") as Texture2D; // UI_Char_2
					CutSceneMtList[1].mainTexture = PatchManager.GetInstance().GetAssetData("Char_2").Load("UI_CutScene_Ele") as Texture2D; // UI_CutScene_Ele
					ActorOffsetCtrl.GetInstance().LoadTextureData(2);
				}
			});
			
			PatchManager.GetInstance().ReloadAsset("Char_3", (string data) => 
			                                       {
				if(PatchManager.GetInstance().GetAssetData("Char_3") != null)
				{
					MatUIList[6].mainTexture = PatchManager.GetInstance().GetAssetData("Char_3").Load("UI_Char_3") as Texture2D; // UI_Char_3
					CutSceneMtList[2].mainTexture = PatchManager.GetInstance().GetAssetData("Char_3").Load("UI_CutScene_Bear") as Texture2D; // UI_CutScene_Bear
					ActorOffsetCtrl.GetInstance().LoadTextureData(3);
				}
			});
			
			PatchManager.GetInstance().ReloadAsset("Char_4", (string data) => 
			                                       {
				if(PatchManager.GetInstance().GetAssetData("Char_4") != null)
				{
					MatUIList[7].mainTexture = PatchManager.GetInstance().GetAssetData("Char_4").Load("UI_Char_4") as Texture2D; // UI_Char_4
					CutSceneMtList[3].mainTexture = PatchManager.GetInstance().GetAssetData("Char_4").Load("UI_CutScene_Rud") as Texture2D; // UI_CutScene_Rud
					ActorOffsetCtrl.GetInstance().LoadTextureData(4);
				}
			});
			
			PatchManager.GetInstance().ReloadAsset("Char_5", (string data) => 
			                                       {
				if(PatchManager.GetInstance().GetAssetData("Char_5") != null)
				{
					MatUIList[8].mainTexture = PatchManager.GetInstance().GetAssetData("Char_5").Load("UI_Char_5") as Texture2D;  // UI_Char_5
					CutSceneMtList[4].mainTexture = PatchManager.GetInstance().GetAssetData("Char_5").Load("UI_CutScene_Rab") as Texture2D; // UI_CutScene_Rab
					ActorOffsetCtrl.GetInstance().LoadTextureData(5);
				}
			});
			
			// The country bundle fills MatUIList[2] and loads no offset data.
			PatchManager.GetInstance().ReloadAsset("ContryUI", (string data) => 
			                                       {
				if(PatchManager.GetInstance().GetAssetData("ContryUI") != null)
				{
					MatUIList[2].mainTexture = PatchManager.GetInstance().GetAssetData("ContryUI").Load("UI_Contry") as Texture2D; // UI_Contry
				}
			});
		}
		else
		{
			// First-launch path after patching: all ten UI slots and five cut-scene slots are
			// filled at once, then offset data 0 for the rider and 1 to 5 for the characters.
			MatUIList[0].mainTexture = PatchManager.GetInstance().GetAssetData("MainUI").Load("UI_Main") as Texture2D; // UI_Main
			MatUIList[1].mainTexture = PatchManager.GetInstance().GetAssetData("MainUI").Load("UI_Loading") as Texture2D; // UI_Loading
			MatUIList[2].mainTexture = PatchManager.GetInstance().GetAssetData("ContryUI").Load("UI_Contry") as Texture2D; // UI_Contry
			MatUIList[3].mainTexture = PatchManager.GetInstance().GetAssetData("Dandelion").Load("Rider") as Texture2D; // Rider
			MatUIList[4].mainTexture = PatchManager.GetInstance().GetAssetData("Char_1").Load("UI_Char_1") as Texture2D; // UI_Char_1
			MatUIList[5].mainTexture = PatchManager.GetInstance().GetAssetData("Char_2").Load("UI_Char_2") as Texture2D; // UI_Char_2
			MatUIList[6].mainTexture = PatchManager.GetInstance().GetAssetData("Char_3").Load("UI_Char_3") as Texture2D; // UI_Char_3
			MatUIList[7].mainTexture = PatchManager.GetInstance().GetAssetData("Char_4").Load("UI_Char_4") as Texture2D; // UI_Char_4
			MatUIList[8].mainTexture = PatchManager.GetInstance().GetAssetData("Char_5").Load("UI_Char_5") as Texture2D;  // UI_Char_5
			MatUIList[9].mainTexture = PatchManager.GetInstance().GetAssetData("ArchieveUI").Load("UI_Achievement") as Texture2D; // UI_Achievement
			CutSceneMtList[0].mainTexture = PatchManager.GetInstance().GetAssetData("Char_1").Load("UI_CutScene_Cat") as Texture2D; // UI_CutScene_Cat
			CutSceneMtList[1].mainTexture = PatchManager.GetInstance().GetAssetData("Char_2").Load("UI_CutScene_Ele") as Texture2D; // UI_CutScene_Ele
			CutSceneMtList[2].mainTexture = PatchManager.GetInstance().GetAssetData("Char_3").Load("UI_CutScene_Bear") as Texture2D; // UI_CutScene_Bear
			CutSceneMtList[3].mainTexture = PatchManager.GetInstance().GetAssetData("Char_4").Load("UI_CutScene_Rud") as Texture2D; // UI_CutScene_Rud
			CutSceneMtList[4].mainTexture = PatchManager.GetInstance().GetAssetData("Char_5").Load("UI_CutScene_Rab") as Texture2D; // UI_CutScene_Rab
			
			// offset data
			ActorOffsetCtrl.GetInstance().LoadTextureData(0);
			ActorOffsetCtrl.GetInstance().LoadTextureData(1);
			ActorOffsetCtrl.GetInstance().LoadTextureData(2);
			ActorOffsetCtrl.GetInstance().LoadTextureData(3);
			ActorOffsetCtrl.GetInstance().LoadTextureData(4);
			ActorOffsetCtrl.GetInstance().LoadTextureData(5);
		}
	}

	/// <summary>
	/// Starts the Facebook login only. The server login request is sent separately by
	/// CallLogin_FaceBook.
	/// </summary>
	void Login_FaceBook()
	{
		FaceBookServiceCtrl.GetInstance().Login();
	}

	/// <summary>
	/// Sends the server login for a Facebook user: the Facebook user id and name, byUserType 1, the
	/// push token, and the system language for both nation and language.
	/// </summary>
	public void CallLogin_FaceBook()
	{
		BT_FaceBookLogin.SetActive(false);
		BT_GuestLogin.SetActive(false);
		Label_LodingMsg.gameObject.SetActive(true);
		GameCtrl.IsGuest = false;

		WWWForm form = new WWWForm();
		form.AddField("szUserID", GameCtrl.UserID);
		form.AddField("szNickName", FaceBookServiceCtrl.GetInstance().UserName);
		
		// The OS field is 2 on Android, 1 on iPhone and 3 on any other platform.
		if(Application.platform == RuntimePlatform.Android)
			form.AddField("byOsType", 2);
		else if(Application.platform == RuntimePlatform.IPhonePlayer)
			form.AddField("byOsType", 1);
		else
			form.AddField("byOsType", 3);
		
		form.AddField("szTokenValue", GameCtrl.GCMID);
		form.AddField("byUserType", 1);
		form.AddField("szNationType", Application.systemLanguage.ToString());
		form.AddField("szLanguageType", Application.systemLanguage.ToString());
		form.AddField("szAppVersion", GameCtrl.GetInstance().BuildVersion);
		
		NetCtrl.Instance.SendServerMessage("Login", form, "CallBackLogin", gameObject);
	}

	/// <summary>
	/// Guest login uses the device id as the user id, "none" as the nickname and byUserType 0. It
	/// is also called automatically from LoadPathFile.
	/// </summary>
	public void CAllLogin_Guest()
	{
		GameCtrl.IsGuest = true;
		BT_FaceBookLogin.SetActive(false);
		BT_GuestLogin.SetActive(false);
		Label_LodingMsg.gameObject.SetActive(true);
		
		WWWForm form = new WWWForm();
		form.AddField("szUserID", GameCtrl.DeviceID);
		form.AddField("szNickName", "none");
		
		if(Application.platform == RuntimePlatform.Android)
			form.AddField("byOsType", 2);
		else if(Application.platform == RuntimePlatform.IPhonePlayer)
			form.AddField("byOsType", 1);
		else
			form.AddField("byOsType", 3);
		form.AddField("szTokenValue", GameCtrl.GCMID);
		form.AddField("byUserType", 0);
		form.AddField("szNationType", Application.systemLanguage.ToString());
		form.AddField("szLanguageType", Application.systemLanguage.ToString());
		form.AddField("szAppVersion", GameCtrl.GetInstance().BuildVersion);
		
		NetCtrl.Instance.SendServerMessage("Login", form, "CallBackLogin", gameObject);
	}

	/// <summary>
	/// Stores the session values; UserSN and UserAuthCode go into each later request. It then
	/// starts the data chain: characters, heads, bodies, accessories, riders, items, upgrades,
	/// owned items and game info. The order matters because later callbacks look up entries loaded
	/// by earlier ones.
	/// </summary>
	void CallBackLogin(string data)
	{
		JSONObject workObj = new JSONObject(data);
		if(workObj.HasField("message"))
		{
			GameCtrl.ShowMessageBox("ErrorCode : " + workObj.GetField("result").ToString(), workObj.GetField("message").ToString());
		}
		else
		{
			GameCtrl.UserSN = System.Convert.ToInt32(workObj.GetField("UserSN").ToString());
			GameCtrl.UserAuthCode = workObj.GetField("UserAuthCode").ToString();
			GameCtrl.NickName = workObj.GetField("NickName").ToString();
			GameCtrl.NationType = workObj.GetField("NationType").ToString();
			GameCtrl.MyComment = workObj.GetField("Comment").ToString();

			// 캐릭터 데이터를 가져온다.
			Label_LodingMsg.text = "Load..GameData...";
			CallCharactetData();
		}
	}

	/// <summary>
	/// Same request pattern as the others: the user SN and auth code, with the reply going to the
	/// named callback.
	/// </summary>
	void CallCharactetData()
	{
		WWWForm form = new WWWForm();
		form.AddField("nUserSN", GameCtrl.UserSN);
		form.AddField("szUserAuthCode", GameCtrl.UserAuthCode);
		NetCtrl.Instance.SendServerMessage("getCharacterInfo", form, "CallBackCharacterData", gameObject);
	}

	/// <summary>
	/// Rebuilds the shop's character catalog. For characters SkinSN equals SN. BuyType above 0 sets
	/// IsBuy; BuyType 1 marks a coin price, and any other value, 0 included, marks a cash price.
	/// The JSON key "EnergyDesc" fills EnergyDec.
	/// </summary>
	void CallBackCharacterData(string data)
	{
		JSONObject workObj = new JSONObject(data);
		if(workObj.HasField("message"))
		{
			GameCtrl.ShowMessageBox("ErrorCode : " + workObj.GetField("result").ToString(), workObj.GetField("message").ToString());
		}
		else
		{
			// Clear
			DataCtrl.GetInstance().ShopDataList.CharacterList.Clear();

			// Add
			JSONObject jsonData = workObj.GetField("list");
			for(int i = 0 ; i < jsonData.list.Count ; i++)
			{
				JSONObject jsonItem = jsonData[i];
				Shop_SkinData data_ = new Shop_SkinData();
				data_.SN = int.Parse(jsonItem.GetField("CharacterSN").ToString());
				data_.SkinSN = data_.SN;
				int BuyType = int.Parse(jsonItem.GetField("BuyType").ToString());
				data_.IsBuy = BuyType > 0 ? true : false;
				if(BuyType == 1)
				{
					data_.IsCash = false;
				}
				else
				{
					data_.IsCash = true;
				}
				data_.Cost = int.Parse(jsonItem.GetField("Cost").ToString());
				data_.TextID = jsonItem.GetField("TextID").ToString();
				data_.EnergyAdd = float.Parse(jsonItem.GetField("EnergyAdd").ToString());
				data_.EnergyDec = float.Parse(jsonItem.GetField("EnergyDesc").ToString());
				data_.CloudCrash = float.Parse(jsonItem.GetField("CloudCrash").ToString());
				data_.BlockCrash = float.Parse(jsonItem.GetField("BlockCrash").ToString());
				data_.MissileCrash = float.Parse(jsonItem.GetField("MissileCrash").ToString());
				data_.AddMagnetTime = float.Parse(jsonItem.GetField("AddMagnetTime").ToString());
				data_.AddDoubleCoinTime = float.Parse(jsonItem.GetField("AddDoubleCoinTime").ToString());
				data_.AddShieldCnt= int.Parse(jsonItem.GetField("AddShieldCnt").ToString());
				data_.AddExp = float.Parse(jsonItem.GetField("AddExp").ToString());
				
				data_.EnergyMax = float.Parse(jsonItem.GetField("EnergyMax").ToString());
				
				data_.CharOptionValue = float.Parse(jsonItem.GetField("CharOption").ToString());
				
				DataCtrl.GetInstance().ShopDataList.CharacterList.Add(data_);
			}
			
			// Heads are requested only after the character list is rebuilt.
			CallHeadData();
		}
	}
	
	void CallHeadData()
	{
		WWWForm form = new WWWForm();
		form.AddField("nUserSN", GameCtrl.UserSN);
		form.AddField("szUserAuthCode", GameCtrl.UserAuthCode);
		NetCtrl.Instance.SendServerMessage("getHeadInfo", form, "CallBackHeadData", gameObject);
	}

	/// <summary>
	/// The JSON nests character, then grade, then heads. Each head keeps its character SN and
	/// grade, and gets a SubSN counted within its grade entry. Fields are parsed the same way as
	/// for characters.
	/// </summary>
	void CallBackHeadData(string data)
	{
		JSONObject workObj = new JSONObject(data);
		if(workObj.HasField("message"))
		{
			GameCtrl.ShowMessageBox("ErrorCode : " + workObj.GetField("result").ToString(), workObj.GetField("message").ToString());
		}
		else
		{
			// Clear
			DataCtrl.GetInstance().ShopDataList.HeadList.Clear();
			
			// Add
			JSONObject jsonData = workObj.GetField("list");
			for(int i = 0 ; i < jsonData.list.Count ; i++)
			{
				JSONObject jsonItem = jsonData[i];
			
				JSONObject jsonGrade = jsonItem.GetField("grade");
				// One counter per grade entry, each starting at 1 and rebuilt for each character.
				List<int>	Cnt = new List<int>();
				for(int g = 0 ; g < jsonGrade.list.Count ; g++)
				{
					Cnt.Add(1);
				}
				for(int g = 0 ; g < jsonGrade.list.Count ; g++)
				{
					JSONObject jsonGradeData = jsonGrade[g];
					JSONObject jsonHeadList = jsonGradeData.GetField("head_list");
					for(int h = 0 ; h < jsonHeadList.list.Count ; h++)
					{
						JSONObject jsonHeadItem = jsonHeadList[h];
						Shop_SkinData data_ = new Shop_SkinData();
						data_.SN = int.Parse(jsonItem.GetField("CharacterSN").ToString());
						data_.Grade = int.Parse(jsonGradeData.GetField("Grade").ToString());
						data_.SkinSN = int.Parse(jsonHeadItem.GetField("HeadSN").ToString());

						// Grade 4 items always get SubSN 6 and do not advance the counter. A grade
						// entry with three heads gives 1, 2, 3; a Grade 4 entry gives 6 to each of
						// its heads.
						if(data_.Grade == 4)
						{
							data_.SubSN = 6;
						}
						else
						{
							data_.SubSN = Cnt[g]++;
						}
						int BuyType = int.Parse(jsonHeadItem.GetField("BuyType").ToString());
						data_.IsBuy = BuyType > 0 ? true : false;
						if(BuyType == 1)
						{
							data_.IsCash = false;
						}
						else
						{
							data_.IsCash = true;
						}
						data_.Cost = int.Parse(jsonHeadItem.GetField("Cost").ToString());
						data_.TextID = jsonHeadItem.GetField("TextID").ToString();
						data_.EnergyAdd = float.Parse(jsonHeadItem.GetField("EnergyAdd").ToString());
						data_.EnergyDec = float.Parse(jsonHeadItem.GetField("EnergyDesc").ToString());
						data_.CloudCrash = float.Parse(jsonHeadItem.GetField("CloudCrash").ToString());
						data_.BlockCrash = float.Parse(jsonHeadItem.GetField("BlockCrash").ToString());
						data_.MissileCrash = float.Parse(jsonHeadItem.GetField("MissileCrash").ToString());
						data_.AddMagnetTime = float.Parse(jsonHeadItem.GetField("AddMagnetTime").ToString());
						data_.AddDoubleCoinTime = float.Parse(jsonHeadItem.GetField("AddDoubleCoinTime").ToString());
						data_.AddShieldCnt= int.Parse(jsonHeadItem.GetField("AddShieldCnt").ToString());
						data_.AddExp = float.Parse(jsonHeadItem.GetField("AddExp").ToString());
						
						data_.EnergyMax = float.Parse(jsonHeadItem.GetField("EnergyMax").ToString());
						
						data_.CharOptionValue = float.Parse(jsonHeadItem.GetField("CharOption").ToString());
						
						DataCtrl.GetInstance().ShopDataList.HeadList.Add(data_);
					}
				}
			}
			
			// Bodies are requested only after the head catalog is built.
			CallBodyData();
		}
	}
	
	void CallBodyData()
	{
		WWWForm form = new WWWForm();
		form.AddField("nUserSN", GameCtrl.UserSN);
		form.AddField("szUserAuthCode", GameCtrl.UserAuthCode);
		NetCtrl.Instance.SendServerMessage("getBodyInfo", form, "CallBackBodyData", gameObject);
	}
	
	/// <summary>
	/// Same nesting and SubSN numbering as the head catalog, reading "body_list" and "BodySN".
	/// Bodies also store CrashAll, which ChangeCharacter sums into the crash reduction.
	/// </summary>
	void CallBackBodyData(string data)
	{
		JSONObject workObj = new JSONObject(data);
		if(workObj.HasField("message"))
		{
			GameCtrl.ShowMessageBox("ErrorCode : " + workObj.GetField("result").ToString(), workObj.GetField("message").ToString());
		}
		else
		{
			// Clear
			DataCtrl.GetInstance().ShopDataList.BodyList.Clear();
			
			// Add
			JSONObject jsonData = workObj.GetField("list");
			for(int i = 0 ; i < jsonData.list.Count ; i++)
			{
				JSONObject jsonItem = jsonData[i];
				
				JSONObject jsonGrade = jsonItem.GetField("grade");
				List<int>	Cnt = new List<int>();
				for(int g = 0 ; g < jsonGrade.list.Count ; g++)
				{
					Cnt.Add(1);
				}
				for(int g = 0 ; g < jsonGrade.list.Count ; g++)
				{
					JSONObject jsonGradeData = jsonGrade[g];
					JSONObject jsonBodyList = jsonGradeData.GetField("body_list");
					for(int h = 0 ; h < jsonBodyList.list.Count ; h++)
					{
						JSONObject jsonBodyItem = jsonBodyList[h];
						Shop_SkinData data_ = new Shop_SkinData();
						data_.SN = int.Parse(jsonItem.GetField("CharacterSN").ToString());
						data_.Grade = int.Parse(jsonGradeData.GetField("Grade").ToString());
						data_.SkinSN = int.Parse(jsonBodyItem.GetField("BodySN").ToString());

						if(data_.Grade == 4)
						{
							data_.SubSN = 6;
						}
						else
						{
							data_.SubSN = Cnt[g]++;
						}
						int BuyType = int.Parse(jsonBodyItem.GetField("BuyType").ToString());
						data_.IsBuy = BuyType > 0 ? true : false;
						if(BuyType == 1)
						{
							data_.IsCash = false;
						}
						else
						{
							data_.IsCash = true;
						}
						data_.Cost = int.Parse(jsonBodyItem.GetField("Cost").ToString());
						data_.TextID = jsonBodyItem.GetField("TextID").ToString();
						data_.EnergyAdd = float.Parse(jsonBodyItem.GetField("EnergyAdd").ToString());
						data_.EnergyDec = float.Parse(jsonBodyItem.GetField("EnergyDesc").ToString());
						data_.CloudCrash = float.Parse(jsonBodyItem.GetField("CloudCrash").ToString());
						data_.BlockCrash = float.Parse(jsonBodyItem.GetField("BlockCrash").ToString());
						data_.MissileCrash = float.Parse(jsonBodyItem.GetField("MissileCrash").ToString());
						data_.AddMagnetTime = float.Parse(jsonBodyItem.GetField("AddMagnetTime").ToString());
						data_.AddDoubleCoinTime = float.Parse(jsonBodyItem.GetField("AddDoubleCoinTime").ToString());
						data_.AddShieldCnt= int.Parse(jsonBodyItem.GetField("AddShieldCnt").ToString());
						data_.AddExp = float.Parse(jsonBodyItem.GetField("AddExp").ToString());
						
						data_.EnergyMax = float.Parse(jsonBodyItem.GetField("EnergyMax").ToString());
						
						data_.CharOptionValue = float.Parse(jsonBodyItem.GetField("CharOption").ToString());
						data_.CrashAllValue = float.Parse(jsonBodyItem.GetField("CrashAll").ToString());
						
						DataCtrl.GetInstance().ShopDataList.BodyList.Add(data_);
					}
				}
			}
			
			// Accessories are requested only after the body catalog is built.
			CallAccData();
		}
	}
	
	void CallAccData()
	{
		WWWForm form = new WWWForm();
		form.AddField("nUserSN", GameCtrl.UserSN);
		form.AddField("szUserAuthCode", GameCtrl.UserAuthCode);
		NetCtrl.Instance.SendServerMessage("getAccessaryInfo", form, "CallBackAccData", gameObject);
	}
	
	/// <summary>
	/// Same nesting and SubSN numbering as heads, reading "accessary_list" and "AccessarySN". The
	/// CharOption value here feeds the AccOpt sums in ChangeCharacter.
	/// </summary>
	void CallBackAccData(string data)
	{
		JSONObject workObj = new JSONObject(data);
		if(workObj.HasField("message"))
		{
			GameCtrl.ShowMessageBox("ErrorCode : " + workObj.GetField("result").ToString(), workObj.GetField("message").ToString());
		}
		else
		{
			// Clear
			DataCtrl.GetInstance().ShopDataList.AccList.Clear();
			
			// Add
			JSONObject jsonData = workObj.GetField("list");
			for(int i = 0 ; i < jsonData.list.Count ; i++)
			{
				JSONObject jsonItem = jsonData[i];
				
				JSONObject jsonGrade = jsonItem.GetField("grade");
				List<int>	Cnt = new List<int>();
				for(int g = 0 ; g < jsonGrade.list.Count ; g++)
				{
					Cnt.Add(1);
				}
				for(int g = 0 ; g < jsonGrade.list.Count ; g++)
				{
					JSONObject jsonGradeData = jsonGrade[g];
					JSONObject jsonAccList = jsonGradeData.GetField("accessary_list");
					for(int h = 0 ; h < jsonAccList.list.Count ; h++)
					{
						JSONObject jsonAccItem = jsonAccList[h];
						Shop_SkinData data_ = new Shop_SkinData();
						data_.SN = int.Parse(jsonItem.GetField("CharacterSN").ToString());
						data_.Grade = int.Parse(jsonGradeData.GetField("Grade").ToString());
						data_.SkinSN = int.Parse(jsonAccItem.GetField("AccessarySN").ToString());

						if(data_.Grade == 4)
						{
							data_.SubSN = 6;
						}
						else
						{
							data_.SubSN = Cnt[g]++;
						}
						int BuyType = int.Parse(jsonAccItem.GetField("BuyType").ToString());
						data_.IsBuy = BuyType > 0 ? true : false;
						if(BuyType == 1)
						{
							data_.IsCash = false;
						}
						else
						{
							data_.IsCash = true;
						}
						data_.Cost = int.Parse(jsonAccItem.GetField("Cost").ToString());
						data_.TextID = jsonAccItem.GetField("TextID").ToString();
						data_.EnergyAdd = float.Parse(jsonAccItem.GetField("EnergyAdd").ToString());
						data_.EnergyDec = float.Parse(jsonAccItem.GetField("EnergyDesc").ToString());
						data_.CloudCrash = float.Parse(jsonAccItem.GetField("CloudCrash").ToString());
						data_.BlockCrash = float.Parse(jsonAccItem.GetField("BlockCrash").ToString());
						data_.MissileCrash = float.Parse(jsonAccItem.GetField("MissileCrash").ToString());
						data_.AddMagnetTime = float.Parse(jsonAccItem.GetField("AddMagnetTime").ToString());
						data_.AddDoubleCoinTime = float.Parse(jsonAccItem.GetField("AddDoubleCoinTime").ToString());
						data_.AddShieldCnt= int.Parse(jsonAccItem.GetField("AddShieldCnt").ToString());
						data_.AddExp = float.Parse(jsonAccItem.GetField("AddExp").ToString());
						
						data_.EnergyMax = float.Parse(jsonAccItem.GetField("EnergyMax").ToString());
						
						data_.CharOptionValue = float.Parse(jsonAccItem.GetField("CharOption").ToString());
						
						DataCtrl.GetInstance().ShopDataList.AccList.Add(data_);
					}
				}
			}
			
			// Riders are requested only after the accessory catalog is built.
			CallDanData();
		}
	}
	
	void CallDanData()
	{
		WWWForm form = new WWWForm();
		form.AddField("nUserSN", GameCtrl.UserSN);
		form.AddField("szUserAuthCode", GameCtrl.UserAuthCode);
		NetCtrl.Instance.SendServerMessage("getRiderInfo", form, "CallBackDanData", gameObject);
	}
	
	/// <summary>
	/// Riders come as a flat list without a character. SN and SubSN are a running counter that
	/// restarts at 1 when the grade changes, so grades 1, 1, 2, 2, 2 get 1, 2, 1, 2, 3.
	/// </summary>
	void CallBackDanData(string data)
	{
		JSONObject workObj = new JSONObject(data);
		if(workObj.HasField("message"))
		{
			GameCtrl.ShowMessageBox("ErrorCode : " + workObj.GetField("result").ToString(), workObj.GetField("message").ToString());
		}
		else
		{
			// Clear
			DataCtrl.GetInstance().ShopDataList.ManList.Clear();
			
			// Add
			int subSN = 1;
			int grade = 0;
			int lastSN = 0;
			
			JSONObject jsonData = workObj.GetField("list");
			for(int i = 0 ; i < jsonData.list.Count ; i++)
			{
				JSONObject jsonItem = jsonData[i];
				Shop_SkinData data_ = new Shop_SkinData();
				data_.SkinSN = int.Parse(jsonItem.GetField("RiderSN").ToString());
				data_.Grade = int.Parse(jsonItem.GetField("Grade").ToString());
				if(grade != data_.Grade || lastSN != data_.SN)
				{
					grade = data_.Grade;
					lastSN = data_.SN;
					subSN = 1;
				}
				data_.SN = subSN++;
				data_.SubSN = data_.SN;
				int BuyType = int.Parse(jsonItem.GetField("BuyType").ToString());
				data_.IsBuy = BuyType > 0 ? true : false;
				if(BuyType == 1)
				{
					data_.IsCash = false;
				}
				else
				{
					data_.IsCash = true;
				}
				data_.Cost = int.Parse(jsonItem.GetField("Cost").ToString());
				data_.TextID = jsonItem.GetField("TextID").ToString();
				data_.EnergyAdd = float.Parse(jsonItem.GetField("EnergyAdd").ToString());
				data_.EnergyDec = float.Parse(jsonItem.GetField("EnergyDesc").ToString());
				data_.CloudCrash = float.Parse(jsonItem.GetField("CloudCrash").ToString());
				data_.BlockCrash = float.Parse(jsonItem.GetField("BlockCrash").ToString());
				data_.MissileCrash = float.Parse(jsonItem.GetField("MissileCrash").ToString());
				data_.AddMagnetTime = float.Parse(jsonItem.GetField("AddMagnetTime").ToString());
				data_.AddDoubleCoinTime = float.Parse(jsonItem.GetField("AddDoubleCoinTime").ToString());
				data_.AddShieldCnt= int.Parse(jsonItem.GetField("AddShieldCnt").ToString());
				data_.AddExp = float.Parse(jsonItem.GetField("AddExp").ToString());
				
				data_.EnergyMax = float.Parse(jsonItem.GetField("EnergyMax").ToString());
				
				data_.CharOptionValue = float.Parse(jsonItem.GetField("CharOption").ToString());
				data_.CrashAllValue = float.Parse(jsonItem.GetField("CrashAll").ToString());
				
				DataCtrl.GetInstance().ShopDataList.ManList.Add(data_);
			}
			
			// Shop items are requested only after the rider catalog is built.
			CallItemData();
		}
	}

	void CallItemData()
	{
		WWWForm form = new WWWForm();
		form.AddField("nUserSN", GameCtrl.UserSN);
		form.AddField("szUserAuthCode", GameCtrl.UserAuthCode);
		NetCtrl.Instance.SendServerMessage("getItemInfo", form, "CallBackItemData", gameObject);
	}

	/// <summary>
	/// Rebuilds the shop's upgradable items, reads the two roulette prices from the first
	/// "roulette_info" entry, and sorts in-app products by ItemType: 1 gold, 2 token, 3 cash. Other
	/// types are dropped.
	/// </summary>
	void CallBackItemData(string strData)
	{
		JSONObject workObj = new JSONObject(strData);
		if(workObj.HasField("message"))
		{
			GameCtrl.ShowMessageBox("ErrorCode : " + workObj.GetField("result").ToString(), workObj.GetField("message").ToString());
		}
		else
		{
			// Clear
			DataCtrl.GetInstance().ShopDataList.ItemList.Clear();

			// Add
			JSONObject jsonData = workObj.GetField("list");
			for(int i = 0 ; i < jsonData.list.Count ; i++)
			{
				JSONObject jsonItem = jsonData[i];
				ShopBuyItemData data = new ShopBuyItemData();
				data.SN = int.Parse(jsonItem.GetField("ItemSN").ToString());
				data.Cost = int.Parse(jsonItem.GetField("Cost").ToString());
				data.Type = (ShopBuyItemData.TYPE)(int.Parse(jsonItem.GetField("ItemAttributeType").ToString()));
				data.Value = float.Parse(jsonItem.GetField("ItemAttributeValue").ToString());
				// NextValue starts equal to Value; CallBackItemUpgrade replaces both for items the
				// user has upgraded.
				data.NextValue = float.Parse(jsonItem.GetField("ItemAttributeValue").ToString());
				DataCtrl.GetInstance().ShopDataList.ItemList.Add(data);
			}

			// Roulette
			JSONObject jsonRoulette = workObj.GetField("roulette_info").list[0] as JSONObject;
			DataCtrl.GetInstance().ShopDataList.GoldRouletteCost = int.Parse(jsonRoulette.GetField("RouletteByGameMoney").ToString());
			DataCtrl.GetInstance().ShopDataList.CashRouletteCost = int.Parse(jsonRoulette.GetField("RouletteByCashMoney").ToString());

			// Inapp
			JSONObject jsonInApp = workObj.GetField("inapp_list");
			DataCtrl.GetInstance().ShopDataList.CashDataList.Clear();
			DataCtrl.GetInstance().ShopDataList.GoldDataList.Clear();
			DataCtrl.GetInstance().ShopDataList.TokenDataList.Clear();
			
			for(int i = 0 ; i < jsonInApp.list.Count ; i++)
			{
				JSONObject jsonItem = jsonInApp[i];
				STCoustData data = new STCoustData();
				data.SN = int.Parse(jsonItem.GetField("ItemSN").ToString());
				data.nType = int.Parse(jsonItem.GetField("ItemType").ToString());
				data.nBuyType = int.Parse(jsonItem.GetField("ItemBuyType").ToString());
				data.PriceKR = int.Parse(jsonItem.GetField("ItemPrice_KR").ToString());
				data.PriceUS = float.Parse(jsonItem.GetField("ItemPrice_US").ToString());
				data.BuyCount = int.Parse(jsonItem.GetField("ItemBuyCount").ToString());
				
				switch(data.nType)
				{
				case 1:
					DataCtrl.GetInstance().ShopDataList.GoldDataList.Add(data);
					break;
				case 2:
					DataCtrl.GetInstance().ShopDataList.TokenDataList.Add(data);
					break;
				case 3:
					DataCtrl.GetInstance().ShopDataList.CashDataList.Add(data);
					break;
				}
			}
			
			CallItemUpgrade();
		}
	}

	void CallItemUpgrade()
	{
		WWWForm form = new WWWForm();
		form.AddField("nUserSN", GameCtrl.UserSN);
		form.AddField("szUserAuthCode", GameCtrl.UserAuthCode);
		NetCtrl.Instance.SendServerMessage("getItemUpgradeInfo", form, "CallBackItemUpgrade", gameObject);
	}

	/// <summary>
	/// Applies the user's upgrade state to the items created in CallBackItemData. Each SN updates
	/// the first matching item, and SNs with no match are ignored. Cost becomes the next upgrade's
	/// cost.
	/// </summary>
	void CallBackItemUpgrade(string strData)
	{
		JSONObject workObj = new JSONObject(strData);
		if(workObj.HasField("message"))
		{
			GameCtrl.ShowMessageBox("ErrorCode : " + workObj.GetField("result").ToString(), workObj.GetField("message").ToString());
		}
		else
		{
			// Add
			JSONObject jsonData = workObj.GetField("list");
			for(int i = 0 ; i < jsonData.list.Count ; i++)
			{
				JSONObject jsonItem = jsonData[i];
				int sn = int.Parse(jsonItem.GetField("ItemSN").ToString());

				foreach(ShopBuyItemData data in DataCtrl.GetInstance().ShopDataList.ItemList)
				{
					if(data.SN == sn)
					{
						data.Level = int.Parse(jsonItem.GetField("CurrentUpgradeItemLevel").ToString());
						data.Cost = int.Parse(jsonItem.GetField("NextUpgradeCost").ToString());
						data.Value = float.Parse(jsonItem.GetField("CurrentItemAttributeValue").ToString());
						data.NextValue = float.Parse(jsonItem.GetField("NextItemAttributeValue").ToString());
						break;
					}
				}
			}

			CallUserItemList();
		}
	}

	void CallUserItemList()
	{
		WWWForm form = new WWWForm();
		form.AddField("nUserSN", GameCtrl.UserSN);
		form.AddField("szUserAuthCode", GameCtrl.UserAuthCode);
		NetCtrl.Instance.SendServerMessage("getUserItemList", form, "CallBackUserItemList", gameObject);
	}

	/// <summary>
	/// Rebuilds the owned-item lists by resolving each owned SN against the shop catalogs, so those
	/// catalogs must already be loaded. Owned items store SN = SkinSN, ID = character SN, plus
	/// SubID and Grade.
	/// </summary>
	void CallBackUserItemList(string strData)
	{
		JSONObject workObj = new JSONObject(strData);
		if(workObj.HasField("message"))
		{
			GameCtrl.ShowMessageBox("ErrorCode : " + workObj.GetField("result").ToString(), workObj.GetField("message").ToString());
		}
		else
		{
			// Clear
			DataCtrl.GetInstance().CharacterList.Clear();
			DataCtrl.GetInstance().HeadItemList.Clear();
			DataCtrl.GetInstance().BodyItemList.Clear();
			DataCtrl.GetInstance().AccItemList.Clear();
			DataCtrl.GetInstance().DanItemList.Clear();
			DataCtrl.GetInstance().ItemList.Clear();

			// character_list
			JSONObject jsonData = workObj.GetField("character_list");
			for(int i = 0 ; i < jsonData.list.Count ; i++)
			{
				JSONObject jsonItem = jsonData.list[i] as JSONObject;
				// A null entry ends the loop rather than skipping it, and the inner part loops
				// below work the same way.
				if(jsonItem == null || jsonItem.type == JSONObject.Type.NULL) break;

				int sn = int.Parse(jsonItem.GetField("CharacterSN").ToString());
				ItemData data = new ItemData();
				data.SN = sn;
				// The shop catalog must contain the owned character's SN, since its entry is read
				// directly.
				data.ID = DataCtrl.GetInstance().ShopDataList.GetCharacterData(sn).SN;
				data.Value = 1;
				DataCtrl.GetInstance().CharacterList.Add(data);

				// head
				JSONObject jsonHead = jsonItem.GetField("head_list");
				foreach(JSONObject headData in jsonHead.list)
				{
					if(headData == null || headData.type == JSONObject.Type.NULL) break;
					Shop_SkinData shopData = DataCtrl.GetInstance().ShopDataList.GetHeadData(int.Parse(headData.ToString()));
					ItemData itemData = new ItemData();
					itemData.SN = shopData.SkinSN;
					itemData.ID = shopData.SN;
					itemData.SubID = shopData.SubSN;
					itemData.Grade = shopData.Grade;
					itemData.Value = 1;
					DataCtrl.GetInstance().HeadItemList.Add(itemData);
				}

				// body
				JSONObject jsonBody = jsonItem.GetField("body_list");
				foreach(JSONObject bodyData in jsonBody.list)
				{
					if(bodyData == null || bodyData.type == JSONObject.Type.NULL) break;
					Shop_SkinData shopData = DataCtrl.GetInstance().ShopDataList.GetBodyData(int.Parse(bodyData.ToString()));
					ItemData itemData = new ItemData();
					itemData.SN = shopData.SkinSN;
					itemData.ID = shopData.SN;
					itemData.SubID = shopData.SubSN;
					itemData.Grade = shopData.Grade;
					itemData.Value = 1;
					DataCtrl.GetInstance().BodyItemList.Add(itemData);
				}

				// acc
				JSONObject jsonAcc = jsonItem.GetField("accessary_list");
				foreach(JSONObject accData in jsonAcc.list)
				{
					if(accData == null || accData.type == JSONObject.Type.NULL) break;
				    Shop_SkinData shopData = DataCtrl.GetInstance().ShopDataList.GetAccData(int.Parse(accData.ToString()));
					ItemData itemData = new ItemData();
					itemData.SN = shopData.SkinSN;
					itemData.ID = shopData.SN;
					itemData.SubID = shopData.SubSN;
					itemData.Grade = shopData.Grade;
					itemData.Value = 1;
					DataCtrl.GetInstance().AccItemList.Add(itemData);
				}
			}
			
			// rider_list
			JSONObject jsonRider = workObj.GetField("rider_list");
			// Riders are owned independently of characters, so their list sits at the top level of
			// the response.
			foreach(JSONObject danData in jsonRider.list)
			{
				if(danData == null || danData.type == JSONObject.Type.NULL) break;
				Shop_SkinData shopData = DataCtrl.GetInstance().ShopDataList.GetManData(int.Parse(danData.ToString()));
				ItemData itemData = new ItemData();
				itemData.SN = shopData.SkinSN;
				itemData.ID = shopData.SN;
				itemData.SubID = shopData.SubSN;
				itemData.Grade = shopData.Grade;
				itemData.Value = 1;
				DataCtrl.GetInstance().DanItemList.Add(itemData);
			}

			// default_item_list
			JSONObject jsonDIList = workObj.GetField("default_item_list");
			// Each default item keeps its SN as ID along with its count and upgrade level.
			foreach(JSONObject item in jsonDIList.list)
			{
				if(item == null || item.type == JSONObject.Type.NULL) break;
				
				int sn = int.Parse(item.GetField("ItemSN").ToString());
				int value = int.Parse(item.GetField("ItemCount").ToString());
				int level = int.Parse(item.GetField("ItemLevel").ToString());
				
				BuyItemData data = new BuyItemData();
				data.ID = sn;
				data.Value = value;
				data.Level = level;
				
				DataCtrl.GetInstance().ItemList.Add(data);
			}

			JSONObject jsonSelect = workObj.GetField("character_set_list");
			// Entry i fills SelectCharacterDataList[i], so the position in the list, not
			// CharacterSN, decides which slot is written.
			for(int i = 0 ; i < jsonSelect.list.Count ; i++)
			{
				JSONObject jsonItem = jsonSelect.list[i] as JSONObject;
				if(jsonItem == null || jsonItem.type == JSONObject.Type.NULL) break;
				
				DataCtrl.GetInstance().SelectCharacterDataList[i].CharacterID = int.Parse(jsonItem.GetField("CharacterSN").ToString());
				
				int HeadSN = int.Parse(jsonItem.GetField("HeadSN").ToString());
				ItemData HeadItem = DataCtrl.GetInstance().GetHeadData(HeadSN);
				// A head SN that isn't owned falls back to id 1 and grade 1. Body and rider fall
				// back the same way; accessory falls back to id 0, meaning none.
				DataCtrl.GetInstance().SelectCharacterDataList[i].HeadID = HeadItem != null ? HeadItem.SubID : 1;
				DataCtrl.GetInstance().SelectCharacterDataList[i].HeadGrade = HeadItem != null ? HeadItem.Grade : 1;
				
				int BodySN = int.Parse(jsonItem.GetField("BodySN").ToString());
				ItemData BodyItem = DataCtrl.GetInstance().GetBodyData(BodySN);
				DataCtrl.GetInstance().SelectCharacterDataList[i].BodyID = BodyItem != null ? BodyItem.SubID : 1;
				DataCtrl.GetInstance().SelectCharacterDataList[i].BodyGrade = BodyItem != null ? BodyItem.Grade : 1;
				
				int AccSN = int.Parse(jsonItem.GetField("AccessarySN").ToString());
				ItemData AccItem = DataCtrl.GetInstance().GetAccData(AccSN);
				DataCtrl.GetInstance().SelectCharacterDataList[i].ACCID = AccItem != null ? AccItem.SubID : 0;
				DataCtrl.GetInstance().SelectCharacterDataList[i].ACCGrade = AccItem != null ? AccItem.Grade : 1;
				
				int ManSN = int.Parse(jsonItem.GetField("RiderSN").ToString());
				ItemData ManItem = DataCtrl.GetInstance().GetDanData(ManSN);
				// Riders are stored by ID, the per-grade counter, which CallBackDanData also
				// copied into SubSN.
				DataCtrl.GetInstance().SelectCharacterDataList[i].ManDelionID = ManItem != null ? ManItem.ID : 1;
				DataCtrl.GetInstance().SelectCharacterDataList[i].ManDelionGrade = ManItem != null ? ManItem.Grade : 1;
			}
			
			CallUserGameInfo();
		}
	}

	void CallUserGameInfo()
	{
		WWWForm form = new WWWForm();
		form.AddField("nUserSN", GameCtrl.UserSN);
		form.AddField("szUserAuthCode", GameCtrl.UserAuthCode);
		NetCtrl.Instance.SendServerMessage("getUserGameInfo", form, "CallBackUserGameInfo", gameObject);
	}
	
	/// <summary>
	/// Loads the current selection, currencies, tokens, scores, level and pending rewards. A parse
	/// failure shows "Error UserGameInfo", but the flow below still runs. Returning visits stop
	/// after restarting the token timer; first launches continue to friend sync, or go straight to
	/// CallBackFriendAdd for guests.
	/// </summary>
	void CallBackUserGameInfo(string data)
	{
		JSONObject workObj = new JSONObject(data);
		if(workObj.HasField("message"))
		{
			GameCtrl.ShowMessageBox("ErrorCode : " + workObj.GetField("result").ToString(), workObj.GetField("message").ToString());
		}
		else
		{
			try
			{
				int characterNumber = int.Parse(workObj.GetField("CharacterSN").ToString());
				DataCtrl.GetInstance().SelectPlayInfo.CharacterID = characterNumber;
				
				int HeadSN = int.Parse(workObj.GetField("HeadSN").ToString());
				ItemData HeadItem = DataCtrl.GetInstance().GetHeadData(HeadSN);
				// Same fallbacks as for the saved sets: 1 for head, body and rider, 0 for the
				// accessory.
				DataCtrl.GetInstance().SelectPlayInfo.HeadID = HeadItem != null ? HeadItem.SubID : 1;
				DataCtrl.GetInstance().SelectPlayInfo.HeadGrade = HeadItem != null ? HeadItem.Grade : 1;
				
				int BodySN = int.Parse(workObj.GetField("BodySN").ToString());
				ItemData BodyItem = DataCtrl.GetInstance().GetBodyData(BodySN);
				DataCtrl.GetInstance().SelectPlayInfo.BodyID = BodyItem != null ? BodyItem.SubID : 1;
				DataCtrl.GetInstance().SelectPlayInfo.BodyGrade = BodyItem != null ? BodyItem.Grade : 1;
				
				int AccSN = int.Parse(workObj.GetField("AccessarySN").ToString());
				ItemData AccItem = DataCtrl.GetInstance().GetAccData(AccSN);
				DataCtrl.GetInstance().SelectPlayInfo.ACCID = AccItem != null ? AccItem.SubID : 0;
				DataCtrl.GetInstance().SelectPlayInfo.ACCGrade = AccItem != null ? AccItem.Grade : 1;

				int ManSN = int.Parse(workObj.GetField("RiderSN").ToString());
				ItemData ManItem = DataCtrl.GetInstance().GetDanData(ManSN);
				DataCtrl.GetInstance().SelectPlayInfo.ManDelionID = ManItem != null ? ManItem.ID : 1;
				DataCtrl.GetInstance().SelectPlayInfo.ManDelionGrade = ManItem != null ? ManItem.Grade : 1;
				
				DataCtrl.GetInstance().Coin = int.Parse(workObj.GetField("GameMoney").ToString());
				CommonUI.UpdateCoin();
				
				DataCtrl.GetInstance().Jewel = int.Parse(workObj.GetField("CashMoney").ToString());
				CommonUI.UpdateCash();
				
				int token = int.Parse(workObj.GetField("Stamina").ToString());
				CommonUI.SetTokenCnt(token);
				
				int PostListCount = int.Parse(workObj.GetField("PostListCount").ToString());
				
				GetMainRankUI().GetComponent<MainRankUICtrl>().SetPostCount(PostListCount);
				
				DataCtrl.GetInstance().SelectPlayInfo.WeekScore = int.Parse(workObj.GetField("WeekScore").ToString());
				DataCtrl.GetInstance().SelectPlayInfo.WeekDistance = int.Parse(workObj.GetField("WeekDistance").ToString());
				
				DataCtrl.GetInstance().SelectPlayInfo.BestScore = int.Parse(workObj.GetField("MaxScore").ToString());
				DataCtrl.GetInstance().SelectPlayInfo.BestDistance = int.Parse(workObj.GetField("MaxDistance").ToString());
				
				DataCtrl.GetInstance().SelectPlayInfo.LevelValue = int.Parse(workObj.GetField("Level").ToString());
				DataCtrl.GetInstance().SelectPlayInfo.CurrExp = float.Parse(workObj.GetField("LevelPerCurExp").ToString());
				DataCtrl.GetInstance().SelectPlayInfo.TotalExp = float.Parse(workObj.GetField("LevelPerTotalExp").ToString());
				
				// Level progress as a fraction: 30 of 120 gives 0.25, shown as "25%". This is
				// float division, so a TotalExp of 0 gives Infinity or NaN, not an exception.
				DataCtrl.GetInstance().SelectPlayInfo.ExpValue = DataCtrl.GetInstance().SelectPlayInfo.CurrExp / DataCtrl.GetInstance().SelectPlayInfo.TotalExp;
				
				CommonUI.LevelValue.text = DataCtrl.GetInstance().SelectPlayInfo.LevelValue.ToString();
				CommonUI.ExpValue.text = Mathf.Floor(DataCtrl.GetInstance().SelectPlayInfo.ExpValue * 100f) + "%";
				CommonUI.ExpGage.sliderValue = DataCtrl.GetInstance().SelectPlayInfo.ExpValue;

				int RouletteGameMoneyTicket =int.Parse(workObj.GetField("RouletteGameMoneyTicket").ToString());
				int RouletteCashMoneyTicket = int.Parse(workObj.GetField("RouletteCashMoneyTicket").ToString());
				
				DataCtrl.GetInstance().GoldTicket = RouletteGameMoneyTicket;
				DataCtrl.GetInstance().CashTicket = RouletteCashMoneyTicket;

				JSONObject rankReward = workObj.GetField("RankRewardInfo").GetField("WorldRank");
				JSONObject friendRankReward = workObj.GetField("RankRewardInfo").GetField("FriendRank");

				stWorldRankData = new STWeekRankData();
				stWorldRankData.nRank = int.Parse(rankReward.GetField("Rank").ToString());
				stWorldRankData.nItemType = int.Parse(rankReward.GetField("RewardItemType").ToString());
				stWorldRankData.nItemValue = int.Parse(rankReward.GetField("RewardItemValue").ToString());
				// A reward is pending only when the rank is above zero; GetLastWeekReward reads
				// this flag.
				stWorldRankData.bAction = (stWorldRankData.nRank > 0 ? true : false);

				stFriendRankData = new STWeekRankData();
				stFriendRankData.nRank = int.Parse(friendRankReward.GetField("Rank").ToString());
				stFriendRankData.nItemType = int.Parse(friendRankReward.GetField("RewardItemType").ToString());
				stFriendRankData.nItemValue = int.Parse(friendRankReward.GetField("RewardItemValue").ToString());
				stFriendRankData.bAction = (stFriendRankData.nRank > 0 ? true : false);

				JSONObject dayReward = workObj.GetField("DayRewardInfo");
				
				stDayRewardData = new STDayRewardData();
				stDayRewardData.nItemType = int.Parse(dayReward.GetField("RewardItemType").ToString());
				stDayRewardData.nItemValue = int.Parse(dayReward.GetField("RewardItemValue").ToString());
				stDayRewardData.bAction = (stDayRewardData.nItemValue > 0 ? true : false);
			}
			catch(Exception e)
			{
				GameCtrl.ShowMessageBox("Error UserGameInfo", e.Message);
			}

			// On returning visits the friend steps and ChangeCharacter are skipped; only the token
			// timer restarts.
			if(!GameCtrl.IsFirstGame)
			{
				CommonUI.CallTokenTime();
				return;
			}

			if(GameCtrl.IsGuest)
			{
				// Guests have no Facebook friends, so they go straight to the final step with null
				// data.
				CallBackFriendAdd(null);
			}
			else
			{
				CallFaceBookFriendData();
			}
		}
	}

	/// <summary>
	/// Asks Facebook for the friend list and rebuilds FBUserAppFriendList keyed by user id. Any
	/// exception, including a duplicate id in Dictionary.Add, is swallowed and leaves the list
	/// partly filled. CallFriendList runs in either case.
	/// </summary>
	void CallFaceBookFriendData()
	{
		Label_LodingMsg.text = "Loading FriendList";
		FaceBookServiceCtrl.GetInstance().CallGraphAPI(FaceBookServiceCtrl.GetInstance().QueryFriendList, (string data) => 
		{
			try
			{
				JSONObject friendData = new JSONObject(data);
				DataCtrl.GetInstance().FBUserAppFriendList.Clear();
				for(int i = 0 ; i < friendData.list.Count ; i++)
				{
					JSONObject itemData = friendData.list[i] as JSONObject;
					FBUserData data_ = new FBUserData();
					data_.UserID = itemData.GetField("id").ToString();
					data_.UserName = itemData.GetField("name").ToString();
					data_.PictureURL = FaceBookServiceCtrl.GetInstance().GetUserPictureURL(data_.UserID);
					
					DataCtrl.GetInstance().FBUserAppFriendList.Add(data_.UserID, data_);
				}
			}
			catch(Exception)
			{
			}
			
			CallFriendList();
		});
	}
	
	void CallFriendList() {
		WWWForm form = new WWWForm();
		form.AddField("nUserSN", GameCtrl.UserSN);
		form.AddField("szUserAuthCode", GameCtrl.UserAuthCode);
		NetCtrl.Instance.SendServerMessage("getFriendList", form, "CallBackFriendList", gameObject);
	}
	
	/// <summary>
	/// Sends the Facebook friends the server does not yet list. App friends A, B and C with server
	/// list B give "A|C|". When none remain, a single "|" is sent.
	/// </summary>
	void CallBackFriendList(string data)
	{
		JSONObject workObj = new JSONObject(data);
		if(workObj.HasField("message"))
		{
			GameCtrl.ShowMessageBox("ErrorCode : " + workObj.GetField("result").ToString(), workObj.GetField("message").ToString());
		}
		else
		{
			// Works on a copy so that removing known ids leaves FBUserAppFriendList untouched.
			Dictionary<string, FBUserData> dic = new Dictionary<string, FBUserData>(DataCtrl.GetInstance().FBUserAppFriendList);
			
			JSONObject friendData = workObj.GetField("list");
			for(int i = 0 ; i < friendData.list.Count ; i++)
			{
				string sn = friendData.list[i].ToString();
				
				dic.Remove(sn);
			}
			
			string friendStr = string.Empty;
			foreach(KeyValuePair<string, FBUserData> item in dic)
			{
				friendStr += item.Value.UserID + "|";
			}
			
			if(friendStr.Length == 0)
			{
				friendStr += "|";
			}
			
			CallFriendAdd(friendStr);
		}
	}
	
	void CallFriendAdd(string friendData)
	{
		WWWForm form = new WWWForm();
		form.AddField("nUserSN", GameCtrl.UserSN);
		form.AddField("szUserAuthCode", GameCtrl.UserAuthCode);
		form.AddField("szFriendUserID", friendData);
		NetCtrl.Instance.SendServerMessage("setFriendAdd", form, "CallBackFriendAdd", gameObject);
	}
	
	/// <summary>
	/// A "message" of "success" counts as OK. On success the stored selection is applied through
	/// ChangeCharacter, the main panels are shown, "IsGuest" is saved for the next start, and
	/// IsFirstGame is cleared so a later Start takes the returning path.
	/// </summary>
	void CallBackFriendAdd(string data)
	{
		JSONObject workObj = new JSONObject(data);
		if(workObj.HasField("message") && workObj.GetField("message").ToString() != "success")
		{
			GameCtrl.ShowMessageBox("ErrorCode : " + workObj.GetField("result").ToString(), workObj.GetField("message").ToString());
		}
		else
		{
			GetInstance().ChangeCharacter(
				DataCtrl.GetInstance().SelectPlayInfo.CharacterID, 
				DataCtrl.GetInstance().SelectPlayInfo.HeadGrade, 
				DataCtrl.GetInstance().SelectPlayInfo.HeadID, 
				DataCtrl.GetInstance().SelectPlayInfo.BodyGrade, 
				DataCtrl.GetInstance().SelectPlayInfo.BodyID, 
				DataCtrl.GetInstance().SelectPlayInfo.ACCGrade, 
				DataCtrl.GetInstance().SelectPlayInfo.ACCID,
				DataCtrl.GetInstance().SelectPlayInfo.ManDelionGrade, 
				DataCtrl.GetInstance().SelectPlayInfo.ManDelionID);
			
			BG.SetActive(true);

			GetLoginUI().SetActive(false);
			CommonUI.gameObject.SetActive(true);
			GetMainRankUI().SetActive(true);
			
			// LoadPathFile reads this flag on the next launch to decide on automatic guest login.
			PlayerPrefs.SetInt("IsGuest", GameCtrl.IsGuest ? 1 : 0);
			
			CommonUI.CallTokenTime();

			if(GameCtrl.IsFirstGame)
			{
				// The in-app inventory is fetched only on the login that completes the first
				// launch.
				InappBillingCtrl.GetInventoryData();
			}

			GameCtrl.IsFirstGame = false;
		}
	}

	/// <summary>
	/// Sends the withdrawal request with the user's login id in addition to the session values.
	/// </summary>
	public void CallUserWithDrawal()
	{
		WWWForm form = new WWWForm();
		form.AddField("nUserSN", GameCtrl.UserSN);
		form.AddField("szUserAuthCode", GameCtrl.UserAuthCode);
		form.AddField("szUserID", GameCtrl.UserID);
		NetCtrl.Instance.SendServerMessage("setUserWithDrawal", form, "CallBackUserWithDrawal", gameObject);
	}
	
	/// <summary>
	/// Accepts "success" or no message, then runs the full LogOut so local data is cleared and the
	/// title scene restarts.
	/// </summary>
	void CallBackUserWithDrawal(string data)
	{
		JSONObject workObj = new JSONObject(data);
		if(workObj.HasField("message") && workObj.GetField("message").ToString() != "success")
		{
			GameCtrl.ShowMessageBox("ErrorCode : " + workObj.GetField("result").ToString(), workObj.GetField("message").ToString());
		}
		else
		{
			LogOut();
		}
	}

	/// <summary>
	/// Message-box results arrive as "&lt;Key&gt;_&lt;Answer&gt;": "GotoBuyGold_Yes" hides all
	/// panels and opens the gold shop. Any answer other than "Yes" does nothing, and data without
	/// an underscore makes result[1] throw for a matching key.
	/// </summary>
	void OnCallBackMessageBox(string data)
	{
		string[] result = data.Split(new char[]{'_'});

		switch(result[0])
		{
		case "GoldRouletteMsg":
			if(result[1] == "Yes")
			{
				GetShopUI().GetComponent<ShopUICtrl>().CallRouletteByGameMoney();
			}
			break;
		case "CashRouletteMsg":
			if(result[1] == "Yes")
			{
				GetShopUI().GetComponent<ShopUICtrl>().RouletteUI.ShowSelectSkinUI();
			}
			break;
		case "GotoBuyGold":
			if(result[1] == "Yes")
			{
				GetInstance().AllHide();
				GetInstance().GetBuyGoldUI().SetActive(true);
			}
			break;
		case "GotoBuyCash":
			if(result[1] == "Yes")
			{
				GetInstance().AllHide();
				GetInstance().GetBuyCashUI().SetActive(true);
			}
			break;
		case "GotoBuyToken":
			if(result[1] == "Yes")
			{
				GetInstance().AllHide();
				GetInstance().GetBuyTokenUI().SetActive(true);
			}
			break;
		}
	}

	/// <summary>
	/// Shows the loading message; CallBackBuyItem hides it again before anything else.
	/// </summary>
	public void CallBuyItem(int ItemSN, int ItemType)
	{
		GameCtrl.LodingMessage(true, "Loding...");

		WWWForm form = new WWWForm();
		
		form.AddField("nUserSN", GameCtrl.UserSN);
		form.AddField("szUserAuthCode", GameCtrl.UserAuthCode);
		
		form.AddField("nItemSN", ItemSN);
		form.AddField("byItemType", ItemType);
		
		NetCtrl.Instance.SendServerMessage("setBuyItem", form, "CallBackBuyItem", gameObject);
	}

	/// <summary>
	/// Result "202" shows the localized CASH_MESSAGE_01 instead of the raw error. On success the
	/// purchase is applied by item type, then its price is deducted in the currency given by
	/// ItemBuyType.
	/// </summary>
	void CallBackBuyItem(string data)
	{
		GameCtrl.LodingMessage(false);

		JSONObject workObj = new JSONObject(data);
		if(workObj.HasField("message"))
		{
			if(workObj.GetField("result").ToString() == "202")
			{
				GameCtrl.ShowMessageBox(string.Empty, LocalizeCtrl.GetInstance().GetText("CASH_MESSAGE_01"));
			}
			else
			{
				GameCtrl.ShowMessageBox("ErrorCode : " + workObj.GetField("result").ToString(), workObj.GetField("message").ToString());
			}
		}
		else
		{
			int itemSN = int.Parse(workObj.GetField("ItemSN").ToString());
			int itemType = int.Parse(workObj.GetField("ItemType").ToString());
			int itemBuyType = int.Parse(workObj.GetField("ItemBuyType").ToString());
			int itemBuyPrice = int.Parse(workObj.GetField("ItemBuyPrice").ToString());
			int itemBuyCount = int.Parse(workObj.GetField("ItemBuyCount").ToString());
			
			switch(itemType)
			{
			// Buying coins spends cash and adds the bought count, then returns, so the shared
			// price deduction below is not applied a second time.
			case 1: // Coin
				DataCtrl.GetInstance().UseCash(itemBuyPrice);
				DataCtrl.GetInstance().GainCoin(itemBuyCount);
				
				CommonUI.UpdateCoin();
				CommonUI.UpdateCash();

				return;
			case 2: // Token
				CommonUI.SetTokenCnt(CommonUI.GetTokenCnt() + itemBuyCount);
				break;
			case 3:
				// An item already held grows by the bought count. A new item is recorded through
				// SetItemData with 1, and either way the buy panel is refreshed by re-sending
				// OnEnable.
				if(DataCtrl.GetInstance().GetItemData(itemSN) != null)
				{
					DataCtrl.GetInstance().GetItemData(itemSN).Value += itemBuyCount;

					GetItemBuyUI().GetComponent<ItemBuyUICtrl>().ShowBuyEffect();
					GetItemBuyUI().SendMessage("OnEnable", SendMessageOptions.DontRequireReceiver);
				}
				else
				{
					DataCtrl.GetInstance().SetItemData(itemSN, 1);

					GetItemBuyUI().GetComponent<ItemBuyUICtrl>().ShowBuyEffect();
					GetItemBuyUI().SendMessage("OnEnable", SendMessageOptions.DontRequireReceiver);
				}
				break;
			}
			
			// ItemBuyType 1 charges coins; any other value charges cash.
			if(itemBuyType == 1) // Gold
			{
				DataCtrl.GetInstance().UseCoin(itemBuyPrice);
				CommonUI.UpdateCoin();
			}
			else // Cash
			{
				DataCtrl.GetInstance().UseCash(itemBuyPrice);
				CommonUI.UpdateCash();
			}
		}
	}

	/// <summary>
	/// ItemList[i] is paired with CoustDataList[i], so the cost array must be at least as long.
	/// Child labels are matched by name, and "Label_bonus" is left unchanged.
	/// </summary>
	public void SetBuyItemData(GameObject[] ItemList, STCoustData[] CoustDataList)
	{
		for(int i = 0 ; i < ItemList.Length ; i++)
		{
			UILabel[] labels = ItemList[i].GetComponentsInChildren<UILabel>();
			foreach(UILabel label in labels)
			{
				switch(label.name)
				{
				case "Label_bonus":
					
					break;
				case "Label_Cost":
					switch(CoustDataList[i].nType)
					{
					case 1:
					case 2:
						label.text = CoustDataList[i].PriceKR.ToString();
						break;
					case 3:
						// Cash products prefer the preformatted strPrice and otherwise fall back
						// to the US price, for example "$0.99".
						if(CoustDataList[i].strPrice != null && CoustDataList[i].strPrice.Length > 0)
						{
							label.text = CoustDataList[i].strPrice;
						}
						else
						{
							label.text = string.Format("${0}", CoustDataList[i].PriceUS);
						}
						break;
					}
					break;
				case "Label_Value":
					label.text = CoustDataList[i].BuyCount.ToString();
					break;
				}
			}
		}
	}

	public void CallBuySkinItem(int ItemSN, int ItemType)
	{
		GameCtrl.LodingMessage(true, "Loding...");

		WWWForm form= new  WWWForm();
		
		form.AddField("nUserSN", GameCtrl.UserSN);
		form.AddField("szUserAuthCode", GameCtrl.UserAuthCode);
		form.AddField("nItemSN", ItemSN);
		form.AddField("byItemType", ItemType);
		
		NetCtrl.Instance.SendServerMessage("setBuySkinItem", form, "CallBackBuySkinItem", gameObject);
	}
	
	/// <summary>
	/// Applies a bought skin by type: character, head, body, accessory or rider. It then deducts
	/// the price, hides the buy panel and broadcasts OnEnable so shop children refresh.
	/// </summary>
	void CallBackBuySkinItem(string strData)
	{
		GameCtrl.LodingMessage(false);

		JSONObject workObj = new JSONObject(strData);
		if(workObj.HasField("message"))
		{
			if(workObj.GetField("result").ToString() == "202")
			{
				GameCtrl.ShowMessageBox(string.Empty, LocalizeCtrl.GetInstance().GetText("CASH_MESSAGE_01"));
			}
			else
			{
				GameCtrl.ShowMessageBox("ErrorCode : " + workObj.GetField("result").ToString(), workObj.GetField("message").ToString());
			}
		}
		else
		{
			int itemSN = int.Parse(workObj.GetField("ItemSN").ToString());
			int itemType = int.Parse(workObj.GetField("ItemType").ToString());
			int itemBuyType = int.Parse(workObj.GetField("ItemBuyType").ToString());
			int itemBuyPrice = int.Parse(workObj.GetField("ItemBuyPrice").ToString());
			int itemBuyCount = int.Parse(workObj.GetField("ItemBuyCount").ToString());

			switch(itemType)
			{
			case 1: // Character
				if(workObj.HasField("CharacterInfo"))
				{
					JSONObject chatData = workObj.GetField("CharacterInfo");
					
					int charSN = int.Parse(chatData.GetField("CharacterSN").ToString());
					int headSN = int.Parse(chatData.GetField("HeadSN").ToString());
					int bodySN = int.Parse(chatData.GetField("BodySN").ToString());
					
					Shop_SkinData		data = DataCtrl.GetInstance().ShopDataList.GetCharacterData(charSN);
					if(data != null)
					{
						// The character is registered as owned before SetCharacter switches to it,
						// so the following SetHead and SetBody write into the new character's
						// saved slot.
						DataCtrl.GetInstance().SetCharacterData(data.SkinSN, data.SN);
					}
					GetInstance().SetCharacter(charSN);
					
					data = DataCtrl.GetInstance().ShopDataList.GetHeadData(headSN);
					if(data != null)
					{
						DataCtrl.GetInstance().SetHeadData(data.SkinSN, data.Grade, data.SN, data.SubSN);
						GetInstance().SetHead(data.Grade, data.SubSN);
					}
					
					data = DataCtrl.GetInstance().ShopDataList.GetBodyData(bodySN);
					if(data != null)
					{
						DataCtrl.GetInstance().SetBodyData(data.SkinSN, data.Grade, data.SN, data.SubSN);
						GetInstance().SetBody(data.Grade, data.SubSN);
					}
				}
				break;
			case 2: // Head
				Shop_SkinData headData = DataCtrl.GetInstance().ShopDataList.GetHeadData(itemSN);
				if(headData != null)
				{
					DataCtrl.GetInstance().SetHeadData(headData.SkinSN, headData.Grade, headData.SN, headData.SubSN);
					GetInstance().SetHead(headData.Grade, headData.SubSN);
				}
				break;
			case 3: // Body
				Shop_SkinData bodyData = DataCtrl.GetInstance().ShopDataList.GetBodyData(itemSN);
				if(bodyData != null)
				{
					DataCtrl.GetInstance().SetBodyData(bodyData.SkinSN, bodyData.Grade, bodyData.SN, bodyData.SubSN);
					GetInstance().SetBody(bodyData.Grade, bodyData.SubSN);
				}
				break;
			case 4: // Acc
				Shop_SkinData accData = DataCtrl.GetInstance().ShopDataList.GetAccData(itemSN);
				if(accData != null)
				{
					DataCtrl.GetInstance().SetAccData(accData.SkinSN, accData.Grade, accData.SN, accData.SubSN);
					GetInstance().SetAcc(accData.Grade, accData.SubSN);
				}
				break;
			case 5: // Dan
				Shop_SkinData danData = DataCtrl.GetInstance().ShopDataList.GetManData(itemSN);
				if(danData != null)
				{
					// Riders pass their SN as the id, matching the value stored by
					// CallBackDanData.
					DataCtrl.GetInstance().SetDanData(danData.SkinSN, danData.Grade, danData.SN);
					GetInstance().SetDan(danData.Grade, danData.SN);
				}
				break;
			}

			if(itemBuyType == 1) // Gold
			{
				DataCtrl.GetInstance().UseCoin(itemBuyPrice);
				CommonUI.UpdateCoin();
			}
			else // Cash
			{
				DataCtrl.GetInstance().UseCash(itemBuyPrice);
				CommonUI.UpdateCash();
			}

			ShopUICtrl shopUICtrl = GetInstance().GetShopUI().GetComponent<ShopUICtrl>();
			shopUICtrl.ShopBuyUI.gameObject.SetActive(false);
			shopUICtrl.gameObject.BroadcastMessage("OnEnable", SendMessageOptions.DontRequireReceiver);

		}
	}

	/// <summary>
	/// Turns the current selection (grade, character, sub id) back into owned item SNs. Unowned
	/// parts fall back to 1, or 0 for the accessory. The user's own rank row is updated locally
	/// before the selection is sent to the server.
	/// </summary>
	public void CallSetSelectCharacter()
	{
		SelectPlayerInfoData playInfo = DataCtrl.GetInstance().SelectPlayInfo;
		
		ItemData tempHead = DataCtrl.GetInstance().GetHeadData(playInfo.HeadGrade, playInfo.CharacterID, playInfo.HeadID);
		ItemData tempBody = DataCtrl.GetInstance().GetBodyData(playInfo.BodyGrade, playInfo.CharacterID, playInfo.BodyID);
		ItemData tempAcc = DataCtrl.GetInstance().GetAccData(playInfo.ACCGrade, playInfo.CharacterID, playInfo.ACCID);
		ItemData tempMan = DataCtrl.GetInstance().GetDanData(playInfo.ManDelionGrade, playInfo.ManDelionID);

		int HeadSN = tempHead != null ? tempHead.SN : 1;
		int BodySN = tempBody != null ? tempBody.SN : 1;
		int AccSN = tempAcc != null ? tempAcc.SN : 0;
		int ManSN = tempMan != null ? tempMan.SN : 1;
		
		RankIteminfo MyRankInfo = GetMainRankUI().GetComponent<MainRankUICtrl>().MyRankInfo;
		if(MyRankInfo != null)
		{
			MyRankInfo.CharacterID = playInfo.CharacterID;
			MyRankInfo.HeadID = HeadSN;
			MyRankInfo.BodyID = BodySN;
			MyRankInfo.AccID = AccSN;
			MyRankInfo.DanID = ManSN;
		}
		
		WWWForm form = new WWWForm();
		form.AddField("nUserSN", GameCtrl.UserSN);
		form.AddField("szUserAuthCode", GameCtrl.UserAuthCode);
		form.AddField("nCharacterSN", playInfo.CharacterID);
		form.AddField("nHeadSN", HeadSN);
		form.AddField("nBodySN", BodySN);
		form.AddField("nAccessarySN", AccSN);
		form.AddField("nRiderSN", ManSN);
		
		NetCtrl.Instance.SendServerMessage("setSelectCharacter", form, "CallBackSetSelectCharacter", gameObject);
	}

	/// <summary>
	/// Only errors are handled; a successful save needs no further action.
	/// </summary>
	void CallBackSetSelectCharacter(string data)
	{
		JSONObject workObj = new JSONObject(data);
		if(workObj.HasField("message"))
		{
			GameCtrl.ShowMessageBox("ErrorCode : " + workObj.GetField("result").ToString(), workObj.GetField("message").ToString());
		}
	}

	/// <summary>
	/// Shows the world-rank reward first. Closing that box clears its flag and calls this method
	/// again, which then shows the friend-rank reward if one is pending. Closing the friend box
	/// only clears its flag.
	/// </summary>
	public void GetLastWeekReward()
	{
		if(stWorldRankData.bAction)
		{
			string msg = string.Format("{0}\n Rank : {1}\n {2} x {3}",
				LocalizeCtrl.GetInstance().GetText("RANKING_01"),
				GetInstance().stWorldRankData.nRank,
				LocalizeCtrl.GetInstance().GetText("RANKING_REWARD_02"),
				GetInstance().stWorldRankData.nItemValue);

			GameCtrl.ShowMessageBox(string.Empty, msg, string.Empty, (string data) => {
				GetInstance().stWorldRankData.bAction = false;
				GetInstance().GetLastWeekReward();
			});
		}
		else if(stFriendRankData.bAction)
		{
			string msg = string.Format("{0}\n Rank : {1}\n {2} x {3}",
				LocalizeCtrl.GetInstance().GetText("RANKING_02"),
				GetInstance().stFriendRankData.nRank,
				LocalizeCtrl.GetInstance().GetText("RANKING_REWARD_01"),
				GetInstance().stFriendRankData.nItemValue);
			
			GameCtrl.ShowMessageBox(string.Empty, msg, string.Empty, (string data) => { 
				GetInstance().stFriendRankData.bAction = false;
			});
		}
	}
	
	/// <summary>
	/// Shows the day reward, then continues with the weekly rewards from the box's close callback.
	/// Item type 1 uses the coin label; every other type uses DAY_REWARD_02.
	/// </summary>
	public void GetDayReward()
	{
		if(stDayRewardData.bAction)
		{
			string awardType = string.Empty;
			switch(stDayRewardData.nItemType)
			{
			case 1:
				awardType = LocalizeCtrl.GetInstance().GetText("INGAME_GAMEOVER_COIN");
				break;
			case 2:
				awardType = LocalizeCtrl.GetInstance().GetText("DAY_REWARD_02");
				break;
			default:
				awardType = LocalizeCtrl.GetInstance().GetText("DAY_REWARD_02");
				break;
			}

			string msg = string.Format("{0}\n {1} x {2}",
			                           LocalizeCtrl.GetInstance().GetText("DAY_REWARD_01"),
			                           awardType,
			                           GetInstance().stDayRewardData.nItemValue);
			
			GameCtrl.ShowMessageBox(string.Empty, msg, string.Empty, (string data) => { 
				GetInstance().stDayRewardData.bAction = false;
				GetInstance().GetLastWeekReward();
			});
		}
		else
		{
			GetLastWeekReward();
		}
	}

	/// <summary>
	/// Checks once per second for as long as the coroutine runs. Ads are skipped during the first
	/// tutorial, before the first login completes, and while bIsShowAd is false. When IsAdTime
	/// reports true, the ad is shown, or a plain message box when IsAdmob is false.
	/// </summary>
	IEnumerator CoAdTime()
	{
		while(true)
		{
			yield return new WaitForSeconds(1f);

			if(GameCtrl.IsFirstTutorial) continue;
			if(GameCtrl.IsFirstGame) continue;
			if(!bIsShowAd) continue;
			
			if(DataCtrl.GetInstance().IsAdTime())
			{
				if(GameCtrl.GetInstance().IsAdmob)
				{
					GameCtrl.GetInstance().ShowPopAd();
				}
				else
				{
					GameCtrl.ShowMessageBox("AdMob", "ShowAdMob");
				}
			}
		}
	}
}
