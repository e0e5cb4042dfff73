/*
 * Holds the game's Korean interface text as a table keyed by string and returns entries by key
 * through the GetText override of LocalizeInterface. Awake fills m_LocalStringList with every
 * entry in one pass, and GetText only reads it, so Awake must have run before the first lookup.
 * Keys are grouped by a prefix per screen or feature. Some values are plain labels, and others are
 * composite-format templates with {0} or {1} slots for a caller to fill. A key that is not in the
 * table yields null rather than an exception.
 */
using UnityEngine;
using System.Collections.Generic;

public class LocalizeTextKR : LocalizeInterface
{
	/// <summary>
	/// Maps a key such as "SYSTEMBOX_ERROR" to its Korean text. It stays null until Awake assigns
	/// it. Because it is public, other code can read or change it directly, and indexing it with an
	/// absent key throws KeyNotFoundException instead of giving GetText's null.
	/// </summary>
	public Dictionary<string, string> m_LocalStringList;

	/// <summary>
	/// Does nothing. The table is built only in Awake, so an instance on which Awake has not run
	/// still has a null m_LocalStringList.
	/// </summary>
	public LocalizeTextKR()
	{

	}

	/// <summary>
	/// Builds the whole table. A fresh Dictionary is assigned first, so running Awake again
	/// discards the previous entries and rebuilds them instead of failing on keys that are already
	/// present.
	/// </summary>
	void Awake ()
	{
		m_LocalStringList = new Dictionary<string, string> ();

		#region SystemBox
		// Dictionary.Add throws ArgumentException when the key is already present, so every key in
		// this method must be unique. One repeated key would end Awake at that line and leave all
		// later entries out. Repeated values are allowed: NICKNAME_ERROR_3 and
		// MYINFO_MESSAGE_ERROR_1 carry the same text.
		m_LocalStringList.Add("SYSTEMBOX_NOTICE", "알림");
		m_LocalStringList.Add("SYSTEMBOX_ERROR", "오류");
		#endregion

		#region 닉네임 생성.
		// These nickname messages state length and character rules only as wording. Nothing in
		// this class checks a nickname against them.
		m_LocalStringList.Add ("NICKNAME_MAIN_TEXT_1", "자신의 닉네임과 국가를 생성해주세요.");
		m_LocalStringList.Add ("NICKNAME_MAIN_TEXT_2", "초기 생성된 닉네임과 국가는 변경 불가합니다.");
		m_LocalStringList.Add ("NICKNAME_TEXT_1", "자신의 닉네임을 만드세요.");
		m_LocalStringList.Add ("NICKNAME_TEXT_2", "특수문자 및 띄어쓰기를 사용할 수 없습니다.");
		m_LocalStringList.Add ("NICKNAME_ERROR_1", "2자이상으로 만들어 주세요.");
		m_LocalStringList.Add ("NICKNAME_ERROR_2", "이미 사용중인 이름입니다.");
		m_LocalStringList.Add ("NICKNAME_ERROR_3", "사용할 수 없는 형식입니다.");
		m_LocalStringList.Add ("NICKNAME_ERROR_4", "12자이상은 만들 수 없습니다.");
		#endregion
		#region INGAME
		// The #region blocks only group entries for reading and have no effect at run time. The
		// key prefix is the only grouping a lookup sees.
		m_LocalStringList.Add("INGAME_TUTORIAL_CONTROL_1", "터치를 하면 캐릭터가 하늘을 날아 올라요.");
		m_LocalStringList.Add("INGAME_TUTORIAL_CONTROL_2", "방해요소를 피하세요.");
		m_LocalStringList.Add("INGAME_TUTORIAL_CONTROL_3", "구름");
		m_LocalStringList.Add("INGAME_TUTORIAL_CONTROL_4", "새");
		m_LocalStringList.Add("INGAME_TUTORIAL_CONTROL_5", "선인장");
		m_LocalStringList.Add("INGAME_TUTORIAL_ITEM_1", "등장 아이템");
		m_LocalStringList.Add("INGAME_TUTORIAL_ITEM_2", "민들레의 에너지를 채워줍니다.");
		m_LocalStringList.Add("INGAME_TUTORIAL_ITEM_3", "주변의 코인을 끌어들입니다.");
		m_LocalStringList.Add("INGAME_TUTORIAL_ITEM_4", "획득한 코인이 두 배가 됩니다.");
		m_LocalStringList.Add("INGAME_TUTORIAL_RANDOMBOX_1", "랜덤박스");
		m_LocalStringList.Add("INGAME_TUTORIAL_RANDOMBOX_2", "부스터");
		m_LocalStringList.Add("INGAME_TUTORIAL_RANDOMBOX_3", "보호막");
		m_LocalStringList.Add("INGAME_TUTORIAL_RANDOMBOX_4", "터치. 터치. 터치");
		m_LocalStringList.Add("INGAME_TUTORIAL_RANDOMBOX_5", "가벼워서 날아가겠네.");
		m_LocalStringList.Add("INGAME_TUTORIAL_RANDOMBOX_6", "점프! 그리고 또 점프!!");
		m_LocalStringList.Add("INGAME_TUTORIAL_RANDOMBOX_7", "위. 아래로 드래그");
		m_LocalStringList.Add("INGAME_TUTORIAL_RANDOMBOX_8", "터치. 마법을 써서 순간이동");
		m_LocalStringList.Add("INGAME_TUTORIAL_FEVERTIME_1", "피버타임 아이템");
		m_LocalStringList.Add("INGAME_TUTORIAL_FEVERTIME_2", "음표를 모두 모으면 피버 모드가 발동!!");
		// Each \n escape becomes a real line break in the stored string, so this single entry
		// shows as four lines of text.
		m_LocalStringList.Add("INGAME_TUTORIAL_END1", "수고하셨습니다.\n튜토리얼을 완료하여 보상을 드립니다.\n상점에서 다양한 구성의 스킨과 아이템들을 확인해 보세요.\n튜토리얼은 옵션에서 다시 진행 할 수 있습니다.");
		m_LocalStringList.Add("INGAME_TUTORIAL_END2", "5개 보상");
		m_LocalStringList.Add("INGAME_BONUSSTAGE_TOUCH", "원하시는 상자를 터치하세요.");
		m_LocalStringList.Add("INGAME_GAMEOVER_DISTANCE", "당신의 기록");
		m_LocalStringList.Add("INGAME_GAMEOVER_COIN", "코인");
		m_LocalStringList.Add("INGAME_GAMEOVER_SCORE", "종합점수");
		#endregion
		#region ranking
		// The B and T in these keys are used as they stand. The lookup matches the whole key text
		// exactly, not its parts.
		m_LocalStringList.Add("RANK_B_RANKING", "지난주 당신의 최고 기록 등수");
		m_LocalStringList.Add("RANK_T_RANKING", "지난주 종합점수에서 당신의 등수");
		m_LocalStringList.Add("RANK_REWARD", "보상");
		// The crystal counts are written into the strings rather than formatted in. Showing a
		// different amount means editing these entries.
		m_LocalStringList.Add("RANK_REWARD_1", "30개의 수정을 얻었습니다.");
		m_LocalStringList.Add("RANK_REWARD_2", "20개의 수정을 얻었습니다.");
		m_LocalStringList.Add("RANK_REWARD_3", "10개의 수정을 얻었습니다.");
		m_LocalStringList.Add("RANK_REWARD_4", "3개의 수정을 얻었습니다.");
		#endregion
		#region MyInfo
		m_LocalStringList.Add("MYINFO_T_PLAYED", "전체 플레이 수");
		m_LocalStringList.Add("MYINFO_T_POINT", "전제 포인트");
		m_LocalStringList.Add("MYINFO_T_DISTANCE", "총 거리");
		// Lookups must match the key exactly as written here, including spellings such as
		// MYINFO_T_COIM and MYINFO_B_COIM. The dictionary uses the default ordinal, case-sensitive
		// string comparer, so "MYINFO_T_COIN" would return null.
		m_LocalStringList.Add("MYINFO_T_COIM", "전체 획득 코인");
		m_LocalStringList.Add("MYINFO_B_POINT", "베스트 포인트");
		m_LocalStringList.Add("MYINFO_B_DISTANCE", "베스트 거리");
		m_LocalStringList.Add("MYINFO_W_POINT", "이번주 포인트");
		m_LocalStringList.Add("MYINFO_W_DISTANCE", "이번주 거리");
		m_LocalStringList.Add("MYINFO_B_COIM", "베스트 코인");
		m_LocalStringList.Add("MYINFO_MESSAGE", "메시지");
		m_LocalStringList.Add("MYINFO_MESSAGE_1", "당신의 메시지");
		m_LocalStringList.Add("MYINFO_MESSAGE_2", "하고 싶은 말을 남겨주세요.\n(10자 이하이며 특수문자는 사용할 수 없습니다.)");
		m_LocalStringList.Add("MYINFO_MESSAGE_ERROR_1", "사용할 수 없는 형식입니다.");
		m_LocalStringList.Add("MYINFO_MESSAGE_ERROR_2", "10자 이상은 만들 수 없습니다.");
		#endregion

		#region Shop
		// A space that follows \n, as in "\n 다릅니다", stays at the start of the next displayed line.
		m_LocalStringList.Add("SHOP_TUTORIAL_1", "캐릭터 종족을 바꿀 수 있어요.\n캐릭터의 종족에 따라 움직임이\n 다릅니다.");
		m_LocalStringList.Add("SHOP_TUTORIAL_2", "캐릭터 얼굴 몸 액세서리 민들레를\n 바꿀 수 있어요.\n캐릭터의 능력치가 바뀝니다.");
		m_LocalStringList.Add("SHOP_TUTORIAL_3", "더 좋은 기록을 위해 아이템을 \n구매해 보세요.");
		m_LocalStringList.Add("SHOP_TUTORIAL_4", "골드와 보석이 필요하세요?\n이곳에서 구매가 가능합니다.");
		m_LocalStringList.Add("SHOP_ITEM_1", "부스터 1500M");
		m_LocalStringList.Add("SHOP_ITEM_2", "부스터 3000M");
		m_LocalStringList.Add("SHOP_ITEM_3", "다시 살아나기");
		m_LocalStringList.Add("SHOP_ITEM_4", "느려지는 시간");
		m_LocalStringList.Add("SHOP_ITEM_5", "보호막");
		m_LocalStringList.Add("SHOP_ITEM_1_INFO", "시작 시 선택에 의해\n1500M 를 날아갑니다.");
		m_LocalStringList.Add("SHOP_ITEM_2_INFO", "시작 시 선택에 의해\n3000M 를 날아갑니다.");
		m_LocalStringList.Add("SHOP_ITEM_3_INFO", "플레이어가 죽으면 선택에\n의해 다시 살아납니다.");
		m_LocalStringList.Add("SHOP_ITEM_4_INFO", "위기의 순간 플레이속도를\n 느리게 해줍니다.");
		m_LocalStringList.Add("SHOP_ITEM_5_INFO", "플레이어를 보호해주는\n 보호막이 생깁니다.");
		m_LocalStringList.Add("SHOP_ABILITY_1_SPEED","속도");
		m_LocalStringList.Add("SHOP_ABILITY_2_WEIGHT","무게");
		m_LocalStringList.Add("SHOP_ABILITY_3_ENERGY_DEC","에너지 효율");
		m_LocalStringList.Add("SHOP_ABILITY_4_ENERGY_ADD","에너지 충전");
		m_LocalStringList.Add("SHOP_ABILITY_5_ENERGY_CRASH","충돌 피해 감소");
		m_LocalStringList.Add("SHOP_ABILITY_6_ENERGY_MAX","최대 에너지 증가");
		m_LocalStringList.Add("SHOP_ABILITY_7_ENERGY_EXP","추가 경험치 증가");
		m_LocalStringList.Add("SHOP_BUY_P2", "가장 많은 에너지를 보유한 코끼리를 원하세요?");
		m_LocalStringList.Add("SHOP_BUY_P3", "충돌 피해를 덜 입는 곰을 원하세요?");
		m_LocalStringList.Add("SHOP_BUY_P4", "최소한의 에너지로 비행하는 사슴을 원하세요?");
		m_LocalStringList.Add("SHOP_BUY_P5", "끝까지 돈을 쫓는 토끼를 원하세요?");
		m_LocalStringList.Add("SHOP_BUY", "구매하시겠습니까?");
		m_LocalStringList.Add("SHOP_BUY_CHECK", "구매확인");
		// Case matters here: this key ends in "Error", so a lookup for "SHOP_BUY_ERROR" would not
		// find it.
		m_LocalStringList.Add("SHOP_BUY_Error", "순차적으로 구매하셔야 합니다.");
		// These entries start mid-phrase and have no placeholder. Any number of seconds shown with
		// them is not inserted by this table. The trailing space in SHOP_BUY_INFO_SHIELD is part
		// of the stored value.
		m_LocalStringList.Add("SHOP_BUY_INFO_MAGNET1", "초 동안 자석이 유지됨");
		m_LocalStringList.Add("SHOP_BUY_INFO_MAGNET2", "초 만큼 자석 유지시간 증가");
		m_LocalStringList.Add("SHOP_BUY_INFO_2COIN1", "초 동안 코인 X2이 유지됨");
		m_LocalStringList.Add("SHOP_BUY_INFO_2COIN2", "초만큼 코인X2 유지시간 증가");
		m_LocalStringList.Add("SHOP_BUY_INFO_SHIELD", "보호막 ");
		m_LocalStringList.Add("SHOP_BUY_INFO_ENERGY_DEC","5% 민들레 에너지 소비효율 증가");
		m_LocalStringList.Add("SHOP_BUY_INFO_ENERGY_ADD","5% 민들레 에너지 충전량 증가");
		m_LocalStringList.Add("SHOP_BUY_ERROR_COIN", "코인이 부족합니다.\n 코인을 구매하시겠습니까?");
		m_LocalStringList.Add("SHOP_BUY_ERROR_GEM1", "보석이 부족합니다.\n 보석을 구매하시겠습니까?");
		// Prices and crystal amounts are fixed text. Nothing here derives them, so they change
		// only when these strings are edited.
		m_LocalStringList.Add("SHOP_CASH_COIN_1", "수정 30개를 $0.99에 구매하시겠습니까?");
		m_LocalStringList.Add("SHOP_CASH_COIN_2", "수정 70개를 $1.99에 구매하시겠습니까?");
		m_LocalStringList.Add("SHOP_CASH_COIN_3", "수정 110개를 $2.99에 구매하시겠습니까?");
		m_LocalStringList.Add("SHOP_CASH_COIN_4", "수정 230개를 $5.99에 구매하시겠습니까?");
		m_LocalStringList.Add("SHOP_CASH_COIN_5", "수정 400개를 $9.99에 구매하시겠습니까?");
		m_LocalStringList.Add("SHOP_PROVIDE_GEM", "보석이 지급되었습니다.\n상점에서 확인하세요.");
		m_LocalStringList.Add("SHOP_PROVIDE_COIN", "코인이 지급되었습니다.\n상점에서 확인하세요.");
		#endregion
		#region Item
		m_LocalStringList.Add("ITEM_NAME_01","지속시간 업");
		m_LocalStringList.Add("ITEM_NAME_02","에너지 업");
		m_LocalStringList.Add("ITEM_NAME_03","점수 업");
		m_LocalStringList.Add("ITEM_NAME_04","부스터");
		m_LocalStringList.Add("ITEM_NAME_05","쉴드");
		m_LocalStringList.Add("ITEM_NAME_06","폭탄");
		m_LocalStringList.Add("ITEM_NAME_07","부활");

		// {0} is a composite-format slot that GetText leaves unfilled. For example, string.Format
		// applied to ITEM_DESC_01 with the argument 3 puts 3 where {0} stands.
		m_LocalStringList.Add("ITEM_DESC_01","아이템 습득 시 지속시간 {0}초 증가.");
		m_LocalStringList.Add("ITEM_DESC_02","캐릭터의 최대 에너지 {0} 증가.");
		m_LocalStringList.Add("ITEM_DESC_03","코인 습득 시 추가 점수 {0} 증가.");
		m_LocalStringList.Add("ITEM_DESC_04","게임 입장 시 자동 사용.\n1000M 까지 빠르게 이동.");
		m_LocalStringList.Add("ITEM_DESC_05","게임 입장 시 자동 사용.\n모든 공격을 2회 방어.");
		m_LocalStringList.Add("ITEM_DESC_06","게임 내에서 직접 사용.\n 사용 시 모든 장애물을 파괴.");
		m_LocalStringList.Add("ITEM_DESC_07","게임 내에서 자동 사용.\n 캐릭터의 에너지가 0이하일때, 캐릭터 부활");
		#endregion
		#region Character
		// {0:0.0} is a custom numeric format with exactly one decimal place when the value is
		// formatted. 12.345 becomes 12.3 and 5 becomes 5.0, and the decimal separator follows the
		// formatting culture.
		m_LocalStringList.Add("CHARACTER_OPTION_01","플레이어 경험치 {0:0.0}% 증가");
		m_LocalStringList.Add("CHARACTER_OPTION_02","최대 에너지  {0:0.0}% 증가");
		m_LocalStringList.Add("CHARACTER_OPTION_03","충돌 피해 감소 {0:0.0}% 증가");
		m_LocalStringList.Add("CHARACTER_OPTION_04","에너지 효율 {0:0.0}% 증가");
		m_LocalStringList.Add("CHARACTER_OPTION_05","아이템 지속시간 {0:0.0}% 증가");
		#endregion

		#region Roulette
		m_LocalStringList.Add("SYSTEM_ROULETTE_GOLD_01","골드 룰렛을 돌리시겠습니까?");
		m_LocalStringList.Add("SYSTEM_ROULETTE_CASH_01","캐릭터와 스킨 선택");
		m_LocalStringList.Add("SYSTEM_ROULETTE_CASH_02","뽑기");
		m_LocalStringList.Add("SYSTEM_ROULETTE_CASH_03","수정 룰렛을 돌리시겠습니까?");
		m_LocalStringList.Add("SYSTEM_ROULETTE_01","정말로 룰렛을 돌리시겠습니까?");
		m_LocalStringList.Add("SYSTEM_ROULETTE_02","아이템을 획득하였습니다.");
		// The single slot here receives whatever text the caller formats in, such as a prize name.
		// Passing no argument to string.Format makes it throw FormatException.
		m_LocalStringList.Add("SYSTEM_ROULETTE_03","{0} 을(를) 획득하였습니다.");
		m_LocalStringList.Add("SYSTEM_ROULETTE_04","획득한 상품은 상점에서 확인하세요.");
		// This notice is one value with blank lines made by consecutive \n escapes. It is returned
		// whole, not split into parts.
		m_LocalStringList.Add("SYSTEM_ROULETTE_NOTICE","골드 룰렛\n아이템, B,C스킨,수정을 얻을 수 있어요.\n\n수정 룰렛\nA,B 스킨, 수정을 얻을 수 있어요. 소지한 스킨을 다시 얻는다면 일정 골드로 돌려드려요.");
		#endregion
		#region Tutorial
		// The tutorial, in-game tutorial and info groups each use their own prefix, so similar
		// wording can exist under several keys without clashing.
		m_LocalStringList.Add("TUTORIAL_TITLE_01", "FIND WINDING 에 처음 오셧군요?\n게임을 간단히 설명해 드릴께요.\n아래정보 버튼을 눌러보세요.");
		m_LocalStringList.Add("TUTORIAL_TITLE_02", "월드 랭킹 : 전세계 사람들의 기록을 볼 수 있어요.\n친구 랭킹 : 페이스북 친구들의 기록을 볼 수 있어요.\n순위권에 들면 보상도 있으니 도전해보세요!\n랭킹은 매주 초기화 되니 꾸준히 도전하세요.");
		m_LocalStringList.Add("TUTORIAL_TITLE_03", "나의 게임 플레이 기록을 확인할 수 있고 말풍선에 하고 싶은 말을 남기세요.");
		m_LocalStringList.Add("TUTORIAL_TITLE_04", "캐릭터가 착용할 수 있는 스킨 아이템을 구매하고\n자신만의 캐릭터를 꾸밀 수 있어요.");
		m_LocalStringList.Add("TUTORIAL_TITLE_05", "페이스북 친구에게 하트를 보내고 하트를 요청할 수도 있어요.");
		m_LocalStringList.Add("TUTORIAL_TITLE_06", "게임을 시작하기 전 아이템을 구매하는 곳이에요.");
		m_LocalStringList.Add("TUTORIAL_TITLE_07", "정보 버튼은 화면마다 준비되어 있어요.\n클릭하면 해당 화면의 정보를 볼 수 있어요.\n눌러 볼까요?");
		m_LocalStringList.Add("TUTORIAL_TITLE_08", "업그레이드는 영구적으로 능력치가 적용돼요.\n높은 점수를 위해서는 꾸준히 업!");
		m_LocalStringList.Add("TUTORIAL_TITLE_09", "사용 아이템은 구매 시 자동으로 사용돼요!\n더 높은 기록을 원한다면 구매하세요!");
		m_LocalStringList.Add("TUTORIAL_TITLE_10", "게임을 진행하기 위한 기본 튜토리얼을 완료했어요.\n이제 게임 플레이 대해 알아볼까요~?");
		#endregion
		#region Tutotrial_Ingame
		m_LocalStringList.Add("TUTORIAL_INGAME_01", "터치를 하면 캐릭터가 위로 날아올라요.");
		m_LocalStringList.Add("TUTORIAL_INGAME_02", "아래 보이는 장애물을 피하세요.");
		m_LocalStringList.Add("TUTORIAL_INGAME_03", "위험한 순간에 폭탄을 사용해서 장애물을 없앨 수 있어요!\n폭탄 버튼을 터치하거나 아무 곳에서 화면을 드래그하면 사용돼요!\n한 게임에 하나만 사용 가능하니 신중하게 사용해야 해요.");
		m_LocalStringList.Add("TUTORIAL_INGAME_04", "생명은 게임이 진행되면 서서히 감소돼요.\n장애물에 부딪히면 더 많이 감소되니 조심해야 해요.");
		m_LocalStringList.Add("TUTORIAL_INGAME_05", "게임에서 등장하는 아이템은 다음과 같아요.");
		m_LocalStringList.Add("TUTORIAL_INGAME_06", "동전x2");
		m_LocalStringList.Add("TUTORIAL_INGAME_07", "동전x3");
		m_LocalStringList.Add("TUTORIAL_INGAME_08", "생명을 많이 회복시켜줘요.");
		m_LocalStringList.Add("TUTORIAL_INGAME_09", "생명을 회복시켜줘요.");
		m_LocalStringList.Add("TUTORIAL_INGAME_10", "동전과 아이템을 끌어드려요.");
		m_LocalStringList.Add("TUTORIAL_INGAME_11", "받는 충격을 반으로 줄여줘요.");
		m_LocalStringList.Add("TUTORIAL_INGAME_12", "동전 획득 량이 2배.");
		m_LocalStringList.Add("TUTORIAL_INGAME_13", "음표를 모두 획득하면 피버모드!\n피버모드가 발동되면 5가지 캐릭터 중\n하나로 바뀌고 조작방법도 변해요.");
		m_LocalStringList.Add("TUTORIAL_INGAME_14", "무거워서 자주 터치 해줘야 해요.");
		m_LocalStringList.Add("TUTORIAL_INGAME_15", "터치 시 아래로 이동하게 되요.");
		m_LocalStringList.Add("TUTORIAL_INGAME_16", "터치 시 점프, 2단점프도 가능해요.");
		m_LocalStringList.Add("TUTORIAL_INGAME_17", "누른 상태로 드래그.");
		m_LocalStringList.Add("TUTORIAL_INGAME_18", "터치 시 지정된 위치로 순간이동.");
		m_LocalStringList.Add("TUTORIAL_INGAME_19", "Random Box 는 아래 아이템 중에 하나가 랜덤 발동되요.");
		m_LocalStringList.Add("TUTORIAL_INGAME_20", "미니 부스터");
		m_LocalStringList.Add("TUTORIAL_INGAME_21", "생명업(대)");
		m_LocalStringList.Add("TUTORIAL_INGAME_22", "생명업(소)");
		m_LocalStringList.Add("TUTORIAL_INGAME_23", "자석");
		m_LocalStringList.Add("TUTORIAL_INGAME_24", "헬멧");
		m_LocalStringList.Add("TUTORIAL_INGAME_25", "코인 두 배");
		m_LocalStringList.Add("TUTORIAL_INGAME_26", "수고하셨어요!\n모든 튜토리얼을 완료 하셨습니다.\n튜토리얼은 옵션 창에서 언제나 다시 볼 수 있어요.\n이제 본 게임으로 가볼까요?");
		#endregion
		#region Info
		// This value repeats TUTORIAL_TITLE_02 word for word. Editing one entry leaves the other
		// unchanged.
		m_LocalStringList.Add("INFO_TITLE_01", "월드 랭킹 : 전세계 사람들의 기록을 볼 수 있어요.\n친구 랭킹 : 페이스북 친구들의 기록을 볼 수 있어요.\n순위권에 들면 보상도 있으니 도전해보세요!\n랭킹은 매주 초기화 되니 꾸준히 도전하세요.");
		m_LocalStringList.Add("INFO_TITLE_02", "게임 시작은 여기서!");
		m_LocalStringList.Add("INFO_TITLE_03", "스킨 아이템 구매와 캐릭터를 선택할 수 있어요.");
		m_LocalStringList.Add("INFO_TITLE_04", "친구에게 하트를 보내고 요청하세요!");
		m_LocalStringList.Add("INFO_TITLE_05", "캐릭터들은 각각 특징들을 가지고 있어요.\n자신에게 맞는 캐릭터를 언제나 선택할 수 있어요.");
		m_LocalStringList.Add("INFO_TITLE_06", "당신의 운을 시험해보고 싶어요?\n룰렛에서 다양한 아이템을 뽑아보세요!");
		m_LocalStringList.Add("INFO_TITLE_07", "업그레이드는 영구적으로 능력치가 적용돼요.\n꾸준히 올린다면 굿!");
		m_LocalStringList.Add("INFO_TITLE_08", "사용 아이템은 구매 시 자동으로 사용돼요!\n더 높은 기록을 원한다면 구매하세요!");
		m_LocalStringList.Add("INFO_TITLE_09", "스킨은 A,B,C 등급으로 나뉘어요.\n등급이 높으면 능력치가 더 많이 증가해요.\n개성 있는 캐릭터를 꾸밀 수 있는 것은 덤이에요!");
		m_LocalStringList.Add("INFO_TITLE_10", "최종 능력치는 스킨 수치의 총 합이에요.\n스킨을 많이 가지고 있을수록  높은 능력치를 가질 수 있어요!");
		#endregion
		#region Facebook
		// {0} takes the level value. Formatting it with 7 puts 7 into the message where the slot
		// stands.
		m_LocalStringList.Add("FACEBOOK_MESSAGE_01", "축하 드립니다~! 레벨 {0} 달성!!");
		m_LocalStringList.Add("FACEBOOK_MESSAGE_02", "친구가 당신에게 하트를 요청하고 있어요.");
		m_LocalStringList.Add("FACEBOOK_MESSAGE_03", "친구가 당신에게 하트를 보냈어요. 지금 바로 접속하여 확인하세요.");
		m_LocalStringList.Add("FACEBOOK_MESSAGE_04", "저와 함께 FindingWind의 세계로 여행을 떠나요.");
		m_LocalStringList.Add("FACEBOOK_MESSAGE_05", "페이스북 로그인을 하시겠습니까?");
		m_LocalStringList.Add("FACEBOOK_MESSAGE_06", "페이스북 로그아웃을 하시겠습니까?");
		m_LocalStringList.Add("FACEBOOK_MESSAGE_07", "게임을 탈퇴하시겠습니까? 탈퇴 시 기존 데이터를 모두 잃습니다.");
		m_LocalStringList.Add("FACEBOOK_MESSAGE_08", "하트는 페이스북 친구들에게 요청할 수 있습니다.");
		m_LocalStringList.Add("FACEBOOK_MESSAGE_09", "페이스북 로그인을 하세요.");
		m_LocalStringList.Add("FACEBOOK_MESSAGE_10", "친구가 당신에게 하트를 보냈어요.");
		#endregion
		#region Option
		// The option labels are short button texts, and each one is a separate key from the
		// confirmation questions in the FACEBOOK_MESSAGE_ group.
		m_LocalStringList.Add("OPTION_MESSAGE_01", "로그 아웃");
		m_LocalStringList.Add("OPTION_MESSAGE_02", "게임 탈퇴");
		#endregion
		#region Popup
		// The popup group mixes several prefixes (LEVELUP_, RANKING_, CASH_MESSAGE_,
		// TEXT_COPYRIGHT_, DAY_REWARD_). The region name is not part of any key.
		m_LocalStringList.Add("LEVELUP_01", "레벨업 보상을 받았습니다.");
		m_LocalStringList.Add("LEVELUP_02", "자랑하기");
		m_LocalStringList.Add("RANKING_01", "주간 월드 랭킹 보상");
		m_LocalStringList.Add("RANKING_02", "주간 친구 랭킹 보상");
		m_LocalStringList.Add("RANKING_REWARD_01", "골드 티켓");
		m_LocalStringList.Add("RANKING_REWARD_02", "수정 티켓");
		m_LocalStringList.Add("CASH_MESSAGE_01", "잔액이 부족해요.");
		m_LocalStringList.Add("CASH_MESSAGE_02", "하트가 부족해요.");
		m_LocalStringList.Add("TEXT_COPYRIGHT_01", "네이버에서 제공한 나눔글꼴이 적용되어 있습니다.");
		m_LocalStringList.Add("DAY_REWARD_01", "일일 보상");
		m_LocalStringList.Add("DAY_REWARD_02", "수정");
		#endregion
		#region Achievement
		// Holds only a number slot followed by the word for points. Formatting it with 20 gives
		// "20점".
		m_LocalStringList.Add("AM_COUNT_01", "{0}점");
		m_LocalStringList.Add("AM_NAME_01", "1000m 날기");
		// The goal templates take two arguments, progress then target. Formatting with 350 and
		// 1000 turns "({0}/{1})" into "(350/1000)", and supplying only one argument makes
		// string.Format throw FormatException.
		m_LocalStringList.Add("AM_GOAL_01", "한 판에 1000m 날기 ({0}/{1})");
		m_LocalStringList.Add("AM_DESC_01", "한 판에 1000m를 날았어요.");
		m_LocalStringList.Add("AM_NAME_02", "5000m 날기");
		m_LocalStringList.Add("AM_GOAL_02", "한 판에 5000m 날기 ({0}/{1})");
		m_LocalStringList.Add("AM_DESC_02", "한 판에 5000m를 날았어요.");
		m_LocalStringList.Add("AM_NAME_03", "첫 게임");
		m_LocalStringList.Add("AM_GOAL_03", "게임 1판 하기 ({0}/{1})");
		m_LocalStringList.Add("AM_DESC_03", "첫 게임을 했어요.");
		m_LocalStringList.Add("AM_NAME_04", "게임 10판");
		m_LocalStringList.Add("AM_GOAL_04", "게임 10판 하기 ({0}/{1})");
		m_LocalStringList.Add("AM_DESC_04", "게임을 10판 했어요.");
		m_LocalStringList.Add("AM_NAME_05", "10000점");
		m_LocalStringList.Add("AM_GOAL_05", "한 판에 10000점 얻기 ({0}/{1})");
		m_LocalStringList.Add("AM_DESC_05", "한 판에 10000점을 얻었어요.");
		m_LocalStringList.Add("AM_NAME_06", "50000점");
		m_LocalStringList.Add("AM_GOAL_06", "한 판에 50000점 얻기 ({0}/{1})");
		m_LocalStringList.Add("AM_DESC_06", "한 판에 50000점을 얻었어요.");
		m_LocalStringList.Add("AM_NAME_07", "장애물 10개");
		m_LocalStringList.Add("AM_GOAL_07", "장애물 10개 부수기 ({0}/{1})");
		m_LocalStringList.Add("AM_DESC_07", "장애물을 10개 부쉈어요.");
		m_LocalStringList.Add("AM_NAME_08", "장애물 100개");
		m_LocalStringList.Add("AM_GOAL_08", "장애물 100개 부수기 ({0}/{1})");
		m_LocalStringList.Add("AM_DESC_08", "장애물을 100개 부쉈어요.");
		m_LocalStringList.Add("AM_NAME_09", "아이템 10개");
		m_LocalStringList.Add("AM_GOAL_09", "아이템 10개 먹기 ({0}/{1})");
		m_LocalStringList.Add("AM_DESC_09", "아이템을 10개 먹었어요.");
		m_LocalStringList.Add("AM_NAME_10", "아이템 100개");
		m_LocalStringList.Add("AM_GOAL_10", "아이템 100개 먹기 ({0}/{1})");
		m_LocalStringList.Add("AM_DESC_10", "아이템을 100개 먹었어요.");
		m_LocalStringList.Add("AM_NAME_11", "친구에게 하트");
		m_LocalStringList.Add("AM_GOAL_11", "친구에게 하트 보내기 ({0}/{1})");
		m_LocalStringList.Add("AM_DESC_11", "친구에게 하트를 보냈어요.");
		m_LocalStringList.Add("AM_NAME_12", "친구 3명에게 하트");
		m_LocalStringList.Add("AM_GOAL_12", "친구 3명에게 하트 보내기 ({0}/{1})");
		m_LocalStringList.Add("AM_DESC_12", "친구 3명에게 하트를 보냈어요.");
		#endregion
	}

	/// <summary>
	/// Checks ContainsKey before indexing so an unknown key gives null instead of
	/// KeyNotFoundException, and callers must handle that null. A null key makes ContainsKey throw
	/// ArgumentNullException. A call before Awake throws NullReferenceException because the
	/// dictionary has not been assigned yet.
	/// </summary>
	public override string GetText (string key)
	{
		if (m_LocalStringList.ContainsKey (key)) {
			return m_LocalStringList[key];
		}
		// Reached for any key that Awake did not add, including keys that differ from a stored key
		// only in letter case or spelling.
		return null;
	}
}
