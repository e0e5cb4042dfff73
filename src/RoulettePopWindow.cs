/*
 * Fills the roulette prize window whenever it is enabled, so ItemType and ItemSN must be set
 * before activation. Skin prizes are looked up in the shop catalogue, and the others use fixed
 * sprites and text keys. The prize name goes into the SYSTEM_ROULETTE_03 text before the open
 * animation plays.
 */
using UnityEngine;

// 룰렛 당첨 아이템 창
public class RoulettePopWindow : UIAnimation
{
	public UISprite ItemImg;
	public UILabel Label_Text;

	public int ItemType;		// 1 머리, 2 몸, 3 장신구, 4 민들레, 5 아이템, 6 캐쉬, 7 골드
	public int ItemSN;

	static readonly string[] ItemSpriteList = { "Ready_Upgrade1", "Ready_Upgrade2", "Ready_Upgrade3", "shop_booster_01", "shop_shield", "shop_bomb", "shop_revive", "shop_booster_01", "shop_booster_01" };

	void OnEnable()
	{
		string name = string.Empty;
		Shop_SkinData data = null;

		switch(ItemType)
		{
		case 1: data = DataCtrl.GetInstance().ShopDataList.GetHeadData(ItemSN); break;
		case 2: data = DataCtrl.GetInstance().ShopDataList.GetBodyData(ItemSN); break;
		case 3: data = DataCtrl.GetInstance().ShopDataList.GetAccData(ItemSN); break;
		case 4: data = DataCtrl.GetInstance().ShopDataList.GetManData(ItemSN); break;
		case 5:
			ItemImg.atlas = TitleUICtrl.GetInstance().GetAtlas(-1);
			// SN is clamped to 1..9, so an out-of-range value shows the first or last sprite
			// instead of throwing; SN 4 picks shop_booster_01.
			ItemImg.spriteName = ItemSpriteList[Mathf.Clamp(ItemSN, 1, ItemSpriteList.Length) - 1];
			name = LocalizeCtrl.GetInstance().GetText(string.Format("ITEM_NAME_{0:D2}", ItemSN));
			break;
		case 6:
			ItemImg.atlas = TitleUICtrl.GetInstance().GetAtlas(-1);
			ItemImg.spriteName = "gem";
			name = LocalizeCtrl.GetInstance().GetText("DAY_REWARD_02") + " x " + ItemSN;
			break;
		case 7:
			ItemImg.atlas = TitleUICtrl.GetInstance().GetAtlas(-1);
			ItemImg.spriteName = "coin_01_size_small";
			name = LocalizeCtrl.GetInstance().GetText("INGAME_GAMEOVER_COIN") + " x " + ItemSN;
			break;
		}

		// A skin missing from the catalogue, or an unlisted ItemType, leaves data null: the sprite
		// stays as it was and the name is empty.
		if(data != null)
		{
			// Grades 1..4 map to N, R, S, U, e.g. grade 3 gives "S"; any other grade makes
			// Substring throw.
			string grade = "NRSU".Substring(data.Grade - 1, 1);
			if(ItemType == 4)
			{
				ItemImg.atlas = TitleUICtrl.GetInstance().GetAtlas(0);
				ItemImg.spriteName = "All_Dan_" + grade + "_" + data.SN;
			}
			else
			{
				ItemImg.atlas = TitleUICtrl.GetInstance().GetAtlas(data.SN);
				// For example, a grade-2 body with SubSN 3 gives the character name followed by
				// "_Body_R_3".
				ItemImg.spriteName = TitleUICtrl.GetInstance().Playerinfo.GetCharName(data.SN) + (ItemType == 1 ? "_Face_" : ItemType == 2 ? "_Body_" : "_Acc_") + grade + "_" + data.SubSN;
			}
			name = LocalizeCtrl.GetInstance().GetText(data.TextID);
		}

		ItemImg.MakePixelPerfect();
		Label_Text.text = string.Format(LocalizeCtrl.GetInstance().GetText("SYSTEM_ROULETTE_03"), name);

		OpenWindowAni();
	}
}
