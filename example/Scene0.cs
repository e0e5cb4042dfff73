// The start: scene 0, the title and lobby: GameCtrl on "GameManager", NetCtrl, SoundCtrl, TitleUICtrl on "UIManager" with its screens, and their prefabs.
using System;
using UnityEngine;

/// <summary>
/// Builds the title scene and the prefabs it loads. Screens, Ctrls and Buttons are parallel arrays:
/// entry i names, equips and fills the screen stored at TitleUICtrl.UIList[i], and Build later
/// reaches screens by those fixed indices.
/// </summary>
static class Scene0
{
	/// <summary>
	/// The order is load-bearing. Build fetches screens by position: 0 rank, 2 option, 3 shop, 4
	/// login, 5 item buy, 6 request, 7 gift, 9 to 11 the three buy screens, 12 my state and 13
	/// achievements. Reordering this list silently rewires the wrong objects.
	/// </summary>
	static readonly string[] Screens = { "MainRankUI", "LoadingUI", "OptionUI", "ShopUI", "LoginUI", "ItemBuyUI", "RequestUI", "GiftUI", "InviteUI", "BuyGoldUI", "BuyCashUI", "BuyTokenUI", "MyStateUI", "AchievementsUI", "UserStateUI" };
	/// <summary>
	/// Must have the same length as Screens (15). The null at index 4 leaves LoginUI without a
	/// controller; its buttons are wired into TitleUICtrl fields instead.
	/// </summary>
	static readonly Type[] Ctrls = { typeof(MainRankUICtrl), typeof(LoadingUICtrl), typeof(OptionUICtrl), typeof(ShopUICtrl), null, typeof(ItemBuyUICtrl), typeof(RequestUICtrl), typeof(GiftUICtrl), typeof(InviteUICtrl), typeof(BuyGoldUI), typeof(BuyCashUI), typeof(BuyTokenUI), typeof(MyStateUI), typeof(AchievementsUICtrl), typeof(UserStateUI) };
	/// <summary>
	/// The shared tab strip. The request, gift and invite screens each start with it and append
	/// their own buttons.
	/// </summary>
	const string Tabs = "BT_Back BT_Tap_GiftBox BT_Tap_Invite BT_Tap_Request";
	/// <summary>
	/// One space-separated name list per screen, in Screens order. Each name becomes a plain child
	/// that Session's tap command finds by name.
	/// </summary>
	static readonly string[] Buttons = { "BT_MyInfo BT_FaceBook BT_Option BT_Ready BT_Shop BT_Achievements BT_Info", "", "BT_Back BT_BGM BT_FX BT_Tutorial BT_GameOut", "BT_Back",
		"BT_FaceBook BT_Guest", "BT_Back BT_Buy BT_Start BT_Info BT_Upgrade_1 BT_Upgrade_2 BT_Upgrade_3 BT_Item_1 BT_Item_2 BT_Item_3 BT_Item_4 BT_Item_5 BT_Item_6", Tabs, Tabs + " BT_AllAccept",
		Tabs + " BT_Invite_Email BT_Invite_FaceBook BT_Invite_Kakao BT_Invite_SMS", "BT_Back", "BT_Back", "BT_Back", "BGBlockAlpha_Title BT_ChangeContry BT_ChangeMsg",
		"BT_Back BT_Menu_1 BT_Menu_2 BT_Menu_3 BT_Menu_4 BT_Menu_5 BT_Menu_6 BT_MyBage BT_Reward", "BGBlockAlpha_Title" };
	/// <summary>
	/// Each code becomes a ContryItemCtrl row in the country popup, placed 30 units below the
	/// previous one.
	/// </summary>
	static readonly string[] Countries = { "KR", "US", "JP", "CN", "GB", "DE", "FR", "BR" };
	/// <summary>
	/// Session overwrites this from --rank-count before Register and the first scene load, so the
	/// value is in place when MainRank copies it.
	/// </summary>
	public static int RankListCount = 100;	// MainRankUICtrl.RankListCount: rank rows a block (an inspector setting)

	/// <summary>
	/// Only registers builders with Host. Scene 0's objects are made when Host runs Build, and each
	/// resource's objects are made when its factory is called.
	/// </summary>
	public static void Register()
	{
		Host.RegisterScene(0, Build);
		for (int i = 1; i <= 5; i++)
		{
			// The copy is required. The for-loop variable is shared by every iteration, so lambdas
			// capturing i would all see 6 after the loop, not 1 to 5.
			int n = i;
			Host.RegisterResource("CutScene/P" + n, () => CutScene(n));
		}
		// The shop's "new" badge is a single-sprite prefab, made into an asset so it is not part
		// of any scene.
		Host.RegisterResource("Shop/NewIcon", () => B.Asset(B.Make<UISprite>("NewIcon").gameObject));
	}

	static void Build()
	{
		// Holding the game's GameCtrl, this object must exist in scene 0 before the UI below is
		// built.
		B.Make<GameCtrl>("GameManager").IsAdmob = true;
		B.Make<NetCtrl>("NetCtrl");
		Sounds(B.Make<SoundCtrl>("SoundCtrl"), "lobby", "run", "cutscene", "fever");
		TitleUICtrl t = B.Make<TitleUICtrl>("UIManager", tag: "UIManager");
		// Scales the UI root so widget positions are in screen pixels. 720 pixels times Px gives 2
		// world units.
		t.transform.localScale = Vector3.one * B.Px;
		t.CameraUI = B.Make<UICamera>("Camera", t);
		// The patch list lives on PatchServer's host. Session prints every reply from that host as
		// a [patch] line.
		t.PatchURLList = new[] { "http://" + PatchServer.HostName + "/FindingWind/patchlist.txt" };
		// These three arrays start as nulls. FillAll at the end of Build replaces each null
		// element with a new object named after the field, for example MatUIList_0.
		t.MatUIList = new Material[10];
		t.CutSceneMtList = new Material[5];
		t.UIAtlasList = new UIAtlas[7];
		// Both effects have remove set to true, so each instance deletes itself when its
		// half-second clip reaches its "Remove" event.
		t.ActorEffect = B.Effect("ActorEffect", true);
		t.DanEffect = B.Effect("DanEffect", true);
		t.BG = B.Go("BG", t, active: false);
		B.Make<UISprite>("BG_Img", t.BG);
		// Fills the null fields of the new PlayerInfo. Any component it needs is created under
		// "Playerinfo", which sits 100 units below the background's origin.
		B.Fill(t.Playerinfo = new PlayerInfo(), B.Go("Playerinfo", t.BG, 0, -100).transform);
		t.UIList = new GameObject[Screens.Length];
		for (int i = 0; i < Screens.Length; i++)
		{
			// Every screen starts inactive. Session's Find and Tap walk only active objects, so a
			// screen's buttons cannot be tapped until the game shows that screen.
			t.UIList[i] = B.Go(Screens[i], t, active: false);
			if (Ctrls[i] != null)
			{
				B.Add(t.UIList[i], Ctrls[i]);
			}
			B.Buttons(t.UIList[i].transform, Buttons[i]);
		}
		// Index 4 is LoginUI. The two Find calls depend on Buttons[4] naming BT_FaceBook and
		// BT_Guest; a missing name makes Find return null and the .gameObject access throw.
		Transform login = t.UIList[4].transform;
		t.BT_FaceBookLogin = login.Find("BT_FaceBook").gameObject;
		t.BT_GuestLogin = login.Find("BT_Guest").gameObject;
		t.Label_LodingMsg = B.Label("Label_LodingMsg", login);
		t.Label_Version = B.Label("Label_Version", login);

		// CommonUI starts hidden. It carries the rank toggles, the three currency buttons and the
		// token effect.
		CommonUICtrl c = t.CommonUI = B.Make<CommonUICtrl>("CommonUI", t, active: false);
		c.RankFriendImg = B.Make<UISprite>("BT_RankFriend", c);
		c.RankWorldImg = B.Make<UISprite>("BT_RankWorld", c);
		B.Buttons(c, "BT_BuyCash BT_BuyGold BT_BuyToken");
		// The token effect starts inactive. Because its only clip plays automatically, it runs
		// each time the game activates the effect; the clip has no events.
		c.TokenEffect = B.Make<UISprite>("TokenEffect", c, active: false).gameObject;
		c.TokenEffect.GetComponent<UISprite>().spriteName = "main_heart";
		B.Anim(c.TokenEffect, "TokenEffect", 1.5f, true);

		// The tutorial controller holds two popups, each with its own label and one close button.
		TutoPopupUICtrl tuto = t.TutoUICtrl = B.Make<TutoPopupUICtrl>("TutoUICtrl", t);
		tuto.TutoPopup = B.Go("TutoPopup", tuto);
		tuto.Label_Tuto = B.Label("Label_Tuto", tuto.TutoPopup.transform);
		B.Go("BT_TutoPopup", tuto.TutoPopup);
		tuto.InfoPopup = B.Go("InfoPopup", tuto);
		tuto.Label_Info = B.Label("Label_Info", tuto.InfoPopup.transform);
		B.Go("BT_InfoPopUp", tuto.InfoPopup);
		t.CutSceneRoot = B.Go("CutSceneRoot", t, active: false);

		// MainRank reads back the controller that the screen loop added to UIList[0].
		MainRank(t.UIList[0].GetComponent<MainRankUICtrl>());
		OptionUICtrl o = t.UIList[2].GetComponent<OptionUICtrl>();
		(o.BGM = B.Make<UISprite>("BGM_On", o.transform.Find("BT_BGM"))).spriteName = "option_check";
		(o.FX = B.Make<UISprite>("FX_On", o.transform.Find("BT_FX"))).spriteName = "option_check";
		Shop(t.UIList[3].GetComponent<ShopUICtrl>());
		// The nine item slots and nine labels stay null here. FillAll later creates them as
		// children named ItemList_0 to ItemList_8 and ItemLabelList_0 to ItemLabelList_8.
		ItemBuyUICtrl ib = t.UIList[5].GetComponent<ItemBuyUICtrl>();
		ib.ItemList = new GameObject[9];
		ib.ItemLabelList = new UILabel[9];
		ib.ItemEffect = B.Effect("ItemEffect", true);
		RequestUICtrl rq = t.UIList[6].GetComponent<RequestUICtrl>();
		// List creates the panel and its grid, returning the grid through the out field.
		rq.DraggablePanel = List(rq, out rq.Grid);
		rq.RequestItem = Row<RequestItemCtrl>("RequestItem", "BT_Send BT_Request");
		GiftUICtrl gf = t.UIList[7].GetComponent<GiftUICtrl>();
		gf.DraggablePanel = List(gf, out gf.Grid);
		gf.GiftItem = Row<GiftItemCtrl>("GiftItem", "BT_Accept BT_Remove");
		// Indices 9 to 11 are BuyGold, BuyCash and BuyToken. Each gets five items at y 80, 40, 0,
		// -40 and -80.
		for (int i = 9; i <= 11; i++)
		{
			GameObject[] items = new GameObject[5];
			for (int k = 0; k < 5; k++)
			{
				items[k] = B.Go("Item_" + (k + 1), t.UIList[i], 0, 80 - 40 * k);
				foreach (string l in new[] { "Label_Cost", "Label_Value", "Label_bonus" })
				{
					B.Label(l, items[k].transform);
				}
			}
			// Set is reflective because the three controllers are different types that each
			// declare a public ItemList. If the field were missing, GetField would give null and
			// SetValue would throw.
			B.Set(t.UIList[i].GetComponent(Ctrls[i]), "ItemList", items);
		}
		MyStateUI my = t.UIList[12].GetComponent<MyStateUI>();
		// The popup is placed under MyStateUI, so it is active in the hierarchy only while that
		// screen is shown.
		t.UIPopup = B.Go("UIPopup", my, active: false);
		t.UIPopupList = new[] { B.Go("SelectContryUI", t.UIPopup, active: false) };
		for (int i = 0; i < Countries.Length; i++)
		{
			// Rows stack from y 120 down to -90 (i = 7 for BR). Their ContryItem tag lets code
			// find every row by tag.
			ContryItemCtrl ci = B.Make<ContryItemCtrl>("Contry_" + Countries[i], t.UIPopupList[0], 0, 120 - 30 * i, "ContryItem");
			ci.CountyCode = Countries[i];
		}
		AchievementsUICtrl ac = t.UIList[13].GetComponent<AchievementsUICtrl>();
		ac.Panel = List(ac, out ac.Grid);
		ac.Item = Row<AchievementsItemCtrl>("AchievementItem", "BT_Get");
		// Row places the controller on the prefab's "Item" child, which is why the lookup goes
		// through Find("Item").
		AchievementsItemCtrl am = ac.Item.transform.Find("Item").GetComponent<AchievementsItemCtrl>();
		am.ButtonObj = am.transform.Find("BT_Get").gameObject;
		// Six empty slots each, filled by FillAll with new objects named listRewardGage_0 and so
		// on.
		ac.listRewardGage = new UISlider[6];
		ac.listSelectImg = new UISprite[6];
		// This call runs last so that Fill, which skips non-null fields, keeps every reference
		// wired above. It only creates placeholders for whatever is still null.
		B.FillAll(Host.Roots);
	}

	// MainRankUI: the weekly rank list (rows of RankItemCtrl laid out left to right in a draggable panel)
	static void MainRank(MainRankUICtrl m)
	{
		// Positioned so the clip window starts at the left of the 1100-wide area.
		m.RankPanel = B.Make<UIDraggablePanel>("RankPanel", m, -500, -120);
		// A zero y scale makes drags move the panel horizontally only.
		m.RankPanel.scale = new Vector3(1, 0, 0);
		m.RankPanel.clipSize = new Vector2(1100, 300);
		m.RankGrid = B.Make<UIGrid>("RankGrid", m.RankPanel);
		// With the default horizontal arrangement, row i sits at x = 250 * i.
		m.RankGrid.cellWidth = 250;
		m.RankListCount = RankListCount;
		// Passing no button names makes Row skip B.Buttons entirely.
		m.RankItem = Row<RankItemCtrl>("RankItem", "");
	}

	// a vertical list: a draggable panel holding a grid
	static UIDraggablePanel List(Component screen, out UIGrid grid)
	{
		UIDraggablePanel p = B.Make<UIDraggablePanel>("Panel", screen, 0, 100);
		// The opposite of MainRank: only vertical drags move this panel.
		p.scale = new Vector3(0, 1, 0);
		p.clipSize = new Vector2(900, 450);
		grid = B.Make<UIGrid>("Grid", p);
		// Vertical arrangement puts child i at y = -100 * i.
		grid.arrangement = UIGrid.Arrangement.Vertical;
		grid.cellHeight = 100;
		return p;
	}

	// a row prefab: a root holding (as child 0) the row's controller, its widgets and buttons
	static GameObject Row<T>(string name, string buttons) where T : Component
	{
		// The root is given no parent, so B.Asset turns the whole row into a prefab that is filled
		// but not live in the scene.
		GameObject root = B.Go(name);
		T c = B.Make<T>("Item", root);
		if (buttons.Length > 0)
		{
			B.Buttons(c, buttons);
		}
		return B.Asset(root);
	}

	// the shop: main panel with the equipped set, characters and roulettes; head/body/acc/dandelion panels of slots; buy popup; roulette
	static void Shop(ShopUICtrl s)
	{
		s.ShopBuyUI = B.Make<ShopBuyCtrl>("ShopBuyUI", s, active: false);
		B.Buttons(s.ShopBuyUI, "BT_OK BT_Cancel");
		GameObject main = B.Go("Shop_Main", s);
		B.Add<ShopMainCtrl>(main);
		// Shared by the main slots and the four panels, in the same order: Face, Body, Acc, Dan.
		string[] kinds = { "Face", "Body", "Acc", "Dan" };
		for (int i = 0; i < 4; i++)
		{
			// Slot i gets ShopMainSlot.TYPE value i + 1. The four slots sit at x -300, -150, 0 and
			// 150.
			B.Make<ShopMainSlot>("BT_Slot_" + kinds[i], main, -300 + 150 * i, 100).Type = (ShopMainSlot.TYPE)(i + 1);
		}
		for (int i = 1; i <= 5; i++)
		{
			// Characters 1 to 5 sit at x -300, -150, 0, 150 and 300.
			ShopCharCtrl ch = B.Make<ShopCharCtrl>("BT_P" + i, main, -300 + 150 * (i - 1), -50);
			ch.ID = i;
			ch.ShopType = ShopSlotCtrl.TYPE.CHARACTER;
		}
		B.Buttons(main.transform, "BT_GoldRoulette BT_CashRoulette");
		B.Go("BT_Info", s);
		s.UIList = new GameObject[7];
		Type[] panels = { typeof(ShopFaceCtrl), typeof(ShopBodyCtrl), typeof(ShopAccCtrl), typeof(ShopDanCtrl) };
		for (int i = 0; i < 4; i++)
		{
			GameObject p = s.UIList[i] = B.Go(kinds[i] + "UI", s, active: false);
			B.Add(p, panels[i]);
			// Only the Acc and Dan panels are paged, so only they get next and previous buttons.
			B.Buttons(p.transform, i < 2 ? "BT_Back" : "BT_Back BT_Next BT_Prev");
			// The four panels take ShopSlotCtrl.TYPE values 2 to 5, in kinds order.
			ShopSlotCtrl.TYPE type = (ShopSlotCtrl.TYPE)(i + 2);
			// Unpaged panels use the panel itself for both pages, so all four slots land directly
			// under it.
			GameObject[] pages = { p, p };
			if (i >= 2)
			{
				pages = new[] { B.Go("Page_1", p), B.Go("Page_2", p) };
				B.Set(p.GetComponent(panels[i]), "PageList", pages);
			}
			// n / 4 puts slots 1 to 3 on page 0 and slot 4 on page 1, at x -150, 0, 150 and 300.
			for (int n = 1; n <= 4; n++)
			{
				ShopSlotCtrl slot = B.Make<ShopSlotCtrl>("BT_ShopSlot_" + n, pages[n / 4], -300 + 150 * n, 0);
				slot.Type = type;
				slot.Grade = n < 4 ? 1 : 4;
				// Slots 1 to 3 use ID n at grade 1. Slot 4 is grade 4 with ID 1 in the Dan panel
				// and ID 6 elsewhere.
				slot.ID = slot.SubID = n < 4 ? n : type == ShopSlotCtrl.TYPE.DAN ? 1 : 6;
				B.Go("BT_Buy", slot);
			}
		}
		// UIList layout: 0 to 3 are the panels, 4 is the buy popup, 5 is an inactive filler, and 6
		// is the main page.
		s.UIList[4] = s.ShopBuyUI.gameObject;
		s.UIList[5] = B.Go("Unused", s, active: false);
		s.UIList[6] = main;

		RouletteUICtrl r = s.RouletteUI = B.Make<RouletteUICtrl>("RouletteUI", s, active: false);
		RouletteMenu menu = B.Make<RouletteMenu>("SelectSkin", r);
		menu.CharList = new UISprite[5];
		for (int i = 0; i < 5; i++)
		{
			menu.CharList[i] = B.Make<UISprite>("BT_Char_" + (i + 1), menu, -200 + 100 * i, 50);
		}
		menu.SkinTextList = new UISprite[3];
		menu.SkinBGList = new UISprite[3];
		for (int i = 0; i < 3; i++)
		{
			menu.SkinBGList[i] = B.Make<UISprite>(new[] { "BT_Face", "BT_Acc", "BT_Dan" }[i], menu, -100 + 100 * i, -50);
			menu.SkinTextList[i] = B.Make<UISprite>("Text", menu.SkinBGList[i]);
		}
		B.Buttons(menu, "BT_Back BT_Start");
		r.SelectSkin = menu.gameObject;
		r.Roulette = B.Go("Roulette", r, active: false);
		r.AniEvent = B.Add<RouletteAniEvent>(r.Roulette);
		B.Go("BT_Roulette", r.Roulette);
		// B.Anim sets the default clip only on the first call, so only Roulette_Start plays
		// automatically. At 1 second it fires OnChangeWaitAni on the Roulette object's scripts,
		// such as RouletteAniEvent.
		B.Anim(r.Roulette, "Roulette_Start", 1, true, 1f, "OnChangeWaitAni");
		B.Anim(r.Roulette, "Roulette_Wait", 1, false);
		// The spin lasts 3 seconds and fires OnRewardAni at its end.
		B.Anim(r.Roulette, "Roulette_RotBT", 3, false, 3f, "OnRewardAni");
		B.Anim(r.Roulette, "Roulette_OpenCage", 1, false);
		r.PopWindowUI = B.Make<RoulettePopWindow>("PopWindowUI", r, active: false);
		B.Go("BT_Close", r.PopWindowUI);
	}

	// Resources "CutScene/P<n>": the character's cut scene, its pictures shown one after another by the animation's events
	static GameObject CutScene(int n)
	{
		GameObject root = B.Go("P" + n);
		// The controller type is looked up by name, CutScene_1Ctrl to CutScene_5Ctrl, in the
		// game's assembly.
		MonoBehaviour ctrl = (MonoBehaviour)B.Add(root, typeof(GameCtrl).Assembly.GetType("CutScene_" + n + "Ctrl"));
		// Cut scenes 2 and 4 have four pictures; the other three have three.
		int count = n == 2 || n == 4 ? 4 : 3;
		GameObject[] scenes = new GameObject[count];
		object[] events = new object[2 * count];
		for (int i = 0; i < count; i++)
		{
			scenes[i] = B.Go("Scene_" + (i + 1), root, active: false);
			B.Make<UISprite>("Picture", scenes[i]).spriteName = "CutScene_P" + n + "_" + (i + 1);
			// Each picture gets 2 seconds. For n = 2, OnComplate_1 to OnComplate_4 fire at 2, 4, 6
			// and 8 seconds, and the clip is 8 seconds long, so the last event falls at its end.
			events[2 * i] = 2f * (i + 1);
			events[2 * i + 1] = "OnComplate_" + (i + 1);
		}
		// Reflective because each cut-scene controller is a different type with its own public
		// SceneList.
		B.Set(ctrl, "SceneList", scenes);
		B.Anim(root, "CutScene", 2f * count, true, events);
		return B.Asset(root);
	}

	// SoundCtrl: blank clips for the effects (index as the code plays them) and the four musics
	public static void Sounds(SoundCtrl s, params string[] music)
	{
		// Ninety blank effects, named fx_0 to fx_89 after their index so output shows which one
		// played.
		s.SoundFiles = new SoundData[90];
		for (int i = 0; i < s.SoundFiles.Length; i++)
		{
			s.SoundFiles[i] = new SoundData { Clip = new AudioClip { name = "fx_" + i }, Volume = 1, Pitch = 1 };
		}
		// One music entry per name, in argument order. Build passes lobby, run, cutscene and
		// fever.
		s.BGSoundFiles = Array.ConvertAll(music, m => new SoundData { Clip = new AudioClip { name = m }, Volume = 1, Pitch = 1 });
	}
}
