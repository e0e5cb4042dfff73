using UnityEngine;
using System.Collections.Generic;

// 캐릭터별 이동 속도, 상점 게이지
[System.Serializable]
public class PlayerData
{
	public float UpSpeed;
	public float DownSpeed;
	public float UpBreak;
	public float DownBreak;
	public float GageUpSpeed;
	public float GageDownSpeed;
}

// 캐릭터 스킨 번호별 애니메이션(얼굴, 몸)과 위치
[System.Serializable]
public class ActorData
{
	public tk2dSpriteAnimation SpriteAni;
	public Vector2 Head;
	public Vector2 Body;
	public Vector2 Item;		// 쉴드, 자석 등 아이템 위치
}

// 캐릭터별 장신구 애니메이션과 등급별 위치 (N, R, S)
[System.Serializable]
public class ACCData
{
	public tk2dSpriteAnimation SpriteAni;
	public Vector2[] Offset;
	public Vector2[] Offset_B;
	public Vector2[] Offset_A;
}

/// <summary>
/// Singleton that builds every character's speeds, skin animations and accessory offsets once, in
/// the constructor.
/// </summary>
public class ActorOffsetCtrl
{
	const int MAX_CHAR = 5;
	const int MAX_INDEX = 6;		// 스킨 번호 1~5, U 등급 6
	const int MAX_GRADE = 4;
	/// <summary>
	/// Gauge speed is movement speed divided by this value, so a speed of 0.6 fills the gauge at
	/// rate 1.0.
	/// </summary>
	const float MAX_SPEED = 0.6f;	// 게이지 100%

	static readonly string[] CharName = { "Cat", "Ele", "Bear", "Rud", "Rab" };

	// 상승 속도, 하강 속도, 상승 감속, 하강 감속
	static readonly float[,] SpeedTable = {
		{ 0.50f, 0.45f, 1.5f, 1.5f },
		{ 0.40f, 0.55f, 1.2f, 1.2f },
		{ 0.45f, 0.50f, 1.3f, 1.3f },
		{ 0.55f, 0.45f, 1.6f, 1.6f },
		{ 0.60f, 0.40f, 1.8f, 1.8f },
	};

	private static ActorOffsetCtrl m_Instance = null;

	/// <summary>
	/// Indexed by character number minus one, matching the rows of SpeedTable and CharName.
	/// </summary>
	PlayerData[] m_PlayerList = new PlayerData[MAX_CHAR];
	Dictionary<string, ActorData> m_ActorList = new Dictionary<string, ActorData>();
	Dictionary<string, ACCData> m_AccList = new Dictionary<string, ACCData>();
	/// <summary>
	/// Six slots: index 0 plus characters 1 to 5, so LoadTextureData accepts only 0 to 5.
	/// </summary>
	Material[] m_MatList = new Material[MAX_CHAR + 1];		// 0 : 민들레, 1~5 : 캐릭터

	public static ActorOffsetCtrl GetInstance()
	{
		if(m_Instance == null)
		{
			m_Instance = new ActorOffsetCtrl();
		}
		return m_Instance;
	}

	ActorOffsetCtrl()
	{
		// All animation components are added to this one object. It survives scene loads because
		// this instance is never recreated.
		GameObject root = new GameObject("ActorOffsetCtrl");
		GameObject.DontDestroyOnLoad(root);

		for(int i = 0 ; i < m_MatList.Length ; i++)
		{
			m_MatList[i] = new Material(Shader.Find("Unlit/Transparent"));
		}

		for(int c = 0 ; c < MAX_CHAR ; c++)
		{
			PlayerData pd = new PlayerData();
			pd.UpSpeed = SpeedTable[c, 0];
			pd.DownSpeed = SpeedTable[c, 1];
			pd.UpBreak = SpeedTable[c, 2];
			pd.DownBreak = SpeedTable[c, 3];
			// For example, 0.45 / 0.6 = 0.75 and 0.50 / 0.6 ≈ 0.833.
			pd.GageUpSpeed = pd.UpSpeed / MAX_SPEED;
			pd.GageDownSpeed = pd.DownSpeed / MAX_SPEED;
			m_PlayerList[c] = pd;

			string name = CharName[c];
			List<tk2dSpriteAnimationClip> accClips = new List<tk2dSpriteAnimationClip>();
			ACCData acc = new ACCData();
			acc.Offset = new Vector2[MAX_INDEX];
			acc.Offset_B = new Vector2[MAX_INDEX];
			acc.Offset_A = new Vector2[MAX_INDEX];

			// Skin numbers run from 1 to MAX_INDEX inclusive, so the offset arrays are written at
			// i - 1.
			for(int i = 1 ; i <= MAX_INDEX ; i++)
			{
				List<tk2dSpriteAnimationClip> clips = new List<tk2dSpriteAnimationClip>();
				clips.Add(NewClip(name + "_Idle_" + i, 4));
				clips.Add(NewClip(name + "_Up_" + i, 4));
				for(int g = 1 ; g <= MAX_GRADE ; g++)
				{
					// Face clip names put the skin before the grade, while accessory names put the
					// grade first.
					clips.Add(NewClip(name + "_Face_" + i + "_" + g, 2));
					// One list for all skins: 6 skins × 4 grades = 24 clips per character, with
					// skin in the outer loop.
					accClips.Add(NewClip(name + "_Acc_" + g + "_" + i, 2));
				}

				ActorData data = new ActorData();
				data.SpriteAni = root.AddComponent<tk2dSpriteAnimation>();
				data.SpriteAni.clips = clips.ToArray();
				data.Head = new Vector2(0f, 0.45f);
				data.Body = new Vector2(0f, 0f);
				data.Item = new Vector2(0f, 0.2f);
				// Keys run from "P1_1" to "P5_6". Dictionary.Add throws on a duplicate key.
				m_ActorList.Add("P" + (c + 1) + "_" + i, data);

				acc.Offset[i - 1] = new Vector2(0.1f, 0.6f);
				acc.Offset_B[i - 1] = new Vector2(0.1f, 0.65f);
				acc.Offset_A[i - 1] = new Vector2(0.1f, 0.7f);
			}

			acc.SpriteAni = root.AddComponent<tk2dSpriteAnimation>();
			acc.SpriteAni.clips = accClips.ToArray();
			m_AccList.Add("P" + (c + 1), acc);
		}
	}

	tk2dSpriteAnimationClip NewClip(string name, int frameCount)
	{
		// Every clip loops at 8 fps. Its frames array is allocated but its entries are left null.
		return new tk2dSpriteAnimationClip { name = name, fps = 8, frames = new tk2dSpriteAnimationFrame[frameCount], wrapMode = tk2dSpriteAnimationClip.WrapMode.Loop };
	}

	/// <summary>
	/// id is 1-based. 0, or anything above 5, throws IndexOutOfRangeException.
	/// </summary>
	public PlayerData GetPlayerData(int id)
	{
		return m_PlayerList[id - 1];
	}

	// id : "P" + 캐릭터 번호, index : "_" + 스킨 번호
	public ActorData GetActorData(string id, string index)
	{
		ActorData data = null;
		// The key is the plain concatenation, e.g. "P2" + "_3". The method returns null when the
		// key is not found.
		m_ActorList.TryGetValue(id + index, out data);
		return data;
	}

	public ACCData GetAccData(string id)
	{
		ACCData data = null;
		m_AccList.TryGetValue(id, out data);
		return data;
	}

	// 패치 번들의 텍스쳐를 재질에 넣는다 (0 : 민들레, 1~5 : 캐릭터)
	public void LoadTextureData(int index)
	{
		// Index 0 loads a different bundle and asset name from 1 to 5. When the bundle is null the
		// material keeps its previous texture.
		AssetBundle bundle = PatchManager.GetInstance().GetAssetData(index == 0 ? "Dandelion" : "Char_" + index);
		if(bundle != null)
		{
			m_MatList[index].mainTexture = bundle.Load(index == 0 ? "Rider" : "UI_Char_" + index) as Texture2D;
		}
	}
}
