// The start: scenes 1 and 2, a run and the tutorial run: InGameUICtrl on "UIManager", PatternManager and a small level, EnegyManager, the player, and their prefabs.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds scenes 1 and 2 and registers the resources they load. Item relies on cam, which must
/// already exist before any pattern is made.
/// </summary>
static class Scene1
{
	/// <summary>
	/// Booster clip names come from this order: actor i (1-5) uses Chars[i - 1], so
	/// "BoosterActor_3" plays "Bear_Booster".
	/// </summary>
	static readonly string[] Chars = { "Cat", "Ele", "Bear", "Rud", "Rab" };
	static GameObject[] bonus;
	static Camera cam;

	// the level: per pattern, items "code x y" with codes c coin, e energy, k cloud, b block, nN note N, r random box, rX a box
	// of one bonus item X (m magnet, d double coin, h helmet, s small, b booster, t slow time, p shield), m missile (x = delay
	// after the count of patterns passed changes, i.e. after entering the pattern), g guided missile, t spawn trigger (three coins
	// in its lane 15-17 units past it appear 30 m, 12.5 units, after the player enters it; the pattern, coins included,
	// is released when the player is 24 units into it); y -3.3 is the bottom lane (no touch), 3.3 the top lane (touch held)
	const string StartPattern = "c 1 -3.3, c 2 -3.3, k 4 -3.3, e 6.5 -3.3, b 9 -3.3, rh 12 -3.3, k 14.5 -3.3, b 17 -3.3, c 20 -3.3, c 21 -3.3, c 22 -3.3, "
		+ "n1 2 3.3, n2 5 3.3, n3 8 3.3, n4 11 3.3, n5 14 3.3, n6 17 3.3, n7 20 3.3, n8 23 3.3";
	static readonly string[][] Groups =
	{
		new[] { "e 2 -3.3, c 5 -3.3, k 9 -3.3, e 13 -3.3, c 17 -3.3, e 21 -3.3, m 1 -3.3, rd 2 3.3, c 4 3.3, c 5 3.3, c 6 3.3, rd 7 3.3, rm 10 3.3, c 12 1.5, c 13 1.5, c 14 1.5, rh 19 3.3, rh 23 3.3",
			"e 2 -3.3, b 6 -3.3, e 10 -3.3, t 4 -3.3, e 18 -3.3, k 22 -3.3, m 1 -3.3, rp 2 3.3, rs 7 3.3, c 12 3.3, rs 15 3.3, c 17 3.3, c 21 3.3" },
		new[] { "g 1 -3.3, k 3 -3.3, b 7 -3.3, k 11 -3.3, b 15 -3.3, r 19 -3.3, b 23 -3.3, rt 2 3.3, k 12 3.3, rb 23 3.3",
			"m 0 -3.3, b 4 -3.3, k 8 -3.3, b 12 -3.3, k 16 -3.3, r 20 -3.3, rt 2 3.3, k 14 3.3, rb 23 3.3" },
	};
	const string FeverPattern = "c 4 0, c 6 0, c 8 0, c 10 0, c 12 0, c 14 0, c 16 0, c 18 0";

	public static void Register()
	{
		// the same build serves both scenes; only scene 2 gets tutorial steps
		Host.RegisterScene(1, () => Build(false));
		Host.RegisterScene(2, () => Build(true));
		for (int i = 1; i <= 5; i++)
		{
			// name and clip are declared inside the loop so each lambda captures its own copy; a
			// C# for loop shares one i across all iterations
			string name = "BoosterActor_" + i, clip = Chars[i - 1] + "_Booster";
			Host.RegisterResource("Booster/" + name, () =>
			{
				GameObject g = Sprite(name, null, clip).gameObject;
				g.SetActive(false);
				return B.Asset(g);
			});
		}
		// odd numbers only: registers Dn_1, Dn_3, Dn_5, Dn_7 and Dn_9
		for (int i = 1; i <= 9; i += 2)
		{
			string name = "Dn_" + i + "_particle";
			Host.RegisterResource("Effect/" + name, () => B.Asset(B.Make<ParticleSystem>(name).gameObject));
		}
		foreach (string layer in new[] { "BackBG_", "CloudBG_", "FrontBG_" })
		{
			for (int i = 1; i <= 4; i++)
			{
				string name = layer + i;
				Host.RegisterResource("BG/" + name, () =>
				{
					GameObject g = B.Go(name, tag: "BG");
					B.Add<tk2dSprite>(g);
					B.Add<MeshRenderer>(g);
					// 3 layers x 4 gives 12 BG resources; back scrolls at 0.5, cloud at 1, front
					// at 2
					B.Add<BGAnimationCtrl>(g).Speed = layer == "BackBG_" ? 0.5f : layer == "CloudBG_" ? 1 : 2;
					return B.Asset(g);
				});
			}
		}
	}

	static void Build(bool tutorial)
	{
		// cleared so that the first random box of this build makes a fresh bonus set instead of
		// reusing one from an earlier build
		bonus = null;
		// created before PatternManager, because missile items are parented to cam
		cam = B.Make<Camera>("Main Camera", tag: "MainCamera");
		cam.transform.localPosition = new Vector3(1.1f, 0, -10);
		// child of the camera, 6.4 units to its right
		B.Go("SpawnPosition", cam, 6.4f, 0, "SpawnPosition");
		Scene0.Sounds(B.Make<SoundCtrl>("SoundCtrl"), "lobby", "run", "cutscene", "fever");
		EffectCtrl fx = B.Make<EffectCtrl>("EffectCtrl");
		fx.EffectList = new GameObject[4];
		for (int i = 0; i < fx.EffectList.Length; i++)
		{
			fx.EffectList[i] = B.Effect("Effect_" + i, false);
		}

		InGameUICtrl ui = B.Make<InGameUICtrl>("UIManager", tag: "UIManager");
		ui.transform.localScale = Vector3.one * B.Px;
		ui.IsPlay = true;
		ui.MainCamera = cam;
		ui.GameUI = B.Go("GameUI", ui);
		ui.m_DistanceLabel = B.Label("m_DistanceLabel", ui.GameUI.transform, "0");
		UILabel coins = B.Label("m_CoinLabel", ui.GameUI.transform, "0");
		coins.font = B.Make<UIFont>("Font", coins);
		ui.m_CoinLabel = B.Add<LabelWithSprite>(coins.gameObject);
		ui.m_CoinLabel.Label = coins;
		B.Go("BT_Pause", ui.GameUI);
		ui.BombBT = B.Go("BT_Bomp", ui.GameUI);
		ui.ReviveIcon = Icon("ReviveIcon", ui.GameUI, "ingame_revive");
		ui.ItemIconList = new GameObject[4];
		ui.FeverList = new UISprite[8];
		// one loop fills both arrays: FeverList gets all 8 notes (n1-n8 in the patterns),
		// ItemIconList only indices 0-3
		for (int i = 0; i < 8; i++)
		{
			if (i < 4)
			{
				// ItemIconList order: 0 helmet, 1 magnet, 2 double coin, 3 shield, with sprites
				// ingame_item_0 to _3
				ui.ItemIconList[i] = Icon(new[] { "Icon_Helmet", "Icon_Magnet", "Icon_CoinDouble", "Icon_Shield" }[i], ui.GameUI, "ingame_item_" + i);
			}
			ui.FeverList[i] = Icon("Note_" + (i + 1), ui.GameUI, "ingame_note_" + (i + 1)).GetComponent<UISprite>();
		}
		ui.PauseUI = B.Go("PauseUI", ui, active: false);
		B.Buttons(ui.PauseUI.transform, "BT_Resume BT_Restart BT_MainMenu");
		ui.GameOverUI = B.Go("GameOverUI", ui, active: false);
		GameOverUICtrl over = B.Add<GameOverUICtrl>(ui.GameOverUI);
		over.particleList = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			over.particleList[i] = B.Make<ParticleSystem>("Particle_" + i, over).gameObject;
		}
		NewRecordEffect best = B.Make<NewRecordEffect>("BestRecord", over);
		over.BestRecord = best.gameObject;
		best.Effect = B.Make<ParticleSystem>("Effect", best, active: false);
		B.Add<UISprite>(best.gameObject).spriteName = "gameover_newrecord";
		B.Anim(best.gameObject, "NewRecord", 1, true, 0.5f, "ShowEffect");
		B.Buttons(over, "BT_Restart BT_MainMenu");
		ui.LevelUpUI = B.Make<LevelUPUI>("LevelUpUI", ui, active: false).gameObject;
		ui.ComplateAchievementUI = B.Make<AchievementUI>("ComplateAchievementUI", ui, active: false).gameObject;
		ui.ChangeRankUI = B.Make<ChangeRankUI>("ChangeRankUI", ui, active: false).gameObject;
		B.Anim(ui.ChangeRankUI, "ChangeRank", 1, false);
		foreach (GameObject w in new[] { ui.LevelUpUI, ui.ComplateAchievementUI })
		{
			B.Buttons(w.transform, "BT_Back BT_Boast");
		}
		ui.CharacterBGUI = B.Go("CharacterBGUI", ui, active: false);
		ui.CharacterImgList = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			ui.CharacterImgList[i] = Icon("Character_" + (i + 1), ui.CharacterBGUI, "ingame_random_" + (i + 1));
		}
		FeverUICtrl fever = B.Make<FeverUICtrl>("FeverUI", ui, active: false);
		(fever.FeverImg = B.Make<UISprite>("FeverImg", fever)).spriteName = "ingame_fever";
		ui.FeverUI = fever.gameObject;
		ui.LoadingUI = B.Go("LoadingUI", ui, active: false);
		ui.LoadingBar = B.Make<UISlider>("LoadingBar", ui.LoadingUI);
		ui.ShockEffect = B.Effect("ShockEffect", true);
		ui.StartPlayerEffect = B.Effect("StartPlayerEffect", true);
		ui.RevivalEffect = B.Effect("RevivalEffect", true);
		ui.RandomPlayerList = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			ui.RandomPlayerList[i] = RandomCharacter(i);
		}
		ui.TutoUICtrl = B.Make<IngameTutoUICtrl>("TutoUICtrl", ui);
		// the steps as their texts group them: a step's text, then the captions of the pictures on it (05: items, 13: fever characters, 19: random box)
		int[] first = { 1, 2, 3, 4, 5, 13, 19, 26, 27 };
		// step i holds texts first[i] to first[i + 1] - 1, so 9 bounds make 8 steps; step 5 holds
		// texts 05-12. Scene 1 gets an empty list.
		ui.TutoUICtrl.TutorialList = new GameObject[tutorial ? first.Length - 1 : 0];
		for (int i = 0; i < ui.TutoUICtrl.TutorialList.Length; i++)
		{
			GameObject step = ui.TutoUICtrl.TutorialList[i] = B.Go("Tutorial_" + (i + 1), ui.TutoUICtrl, active: false);
			for (int n = first[i]; n < first[i + 1]; n++)
			{
				// {0:00} pads to two digits: 5 gives TUTORIAL_INGAME_05
				B.Add<LabelLocalizeText>(B.Label("Text_" + n, step.transform).gameObject).TextID = string.Format("TUTORIAL_INGAME_{0:00}", n);
			}
			B.Go("BT_Tutorial", step);
		}

		EnegyManager energy = B.Make<EnegyManager>("EnegyManager", tag: "EnegyManager");
		energy.EnegyBar = B.Make<UISlider>("EnegyBar", energy);
		energy.EnegySprite = B.Make<UISprite>("EnegySprite", energy);
		energy.EnegySprite.spriteName = "ingame_energy";

		PatternManager pm = B.Make<PatternManager>("PatternManager", tag: "PatternManager");
		pm.UICtrl = ui;
		pm.InitSpeed = 4;
		pm.DistanceOffset = 0.04f;
		pm.MaxSpeed = 8;
		pm.SpeedDataList = new[] { Speed(1, 1, 1), Speed(2, 2, 1), Speed(4, 3, 1) };
		pm.ColorList = new[] { Tint(1, Color.white), Tint(2, new Color(1, 0.9f, 0.8f)), Tint(4, new Color(0.8f, 0.8f, 1)) };
		pm.StartPatternList = new[] { Pattern("Start", null, StartPattern) };
		pm.PatternList = new PatternData[Groups.Length];
		for (int g = 0; g < Groups.Length; g++)
		{
			// group g becomes eligible at TargetCount 3 * g, so group 0 at 0 and group 1 at 3.
			// Names come from IndexOf, so two identical strings in one group would share a name.
			pm.PatternList[g] = new PatternData { TargetCount = 3 * g, PatternList = Array.ConvertAll(Groups[g], p => Pattern("Pattern_" + g + "_" + Array.IndexOf(Groups[g], p), null, p)) };
		}
		pm.FeverPatternList = new FeverPatternData[5];
		for (int i = 0; i < 5; i++)
		{
			// five separate objects built from the same item list; the FeverPattern tag puts
			// RightEnd at 20
			pm.FeverPatternList[i] = new FeverPatternData { PatternList = new[] { Pattern("Fever_" + (i + 1), "FeverPattern", FeverPattern) } };
		}
		pm.RndCharacterPatternList = new[] { new RandomPlayerPatternData { StartPatternList = new[] { Pattern("RndChar_Start", "RndCharPattern", FeverPattern) },
			EndPatternList = new[] { Pattern("RndChar_End", "RndCharPattern", FeverPattern) },
			PatternList = new[] { new PatternData { PatternList = new[] { Pattern("RndChar_1", "RndCharPattern", FeverPattern), Pattern("RndChar_2", "RndCharPattern", FeverPattern) } } } } };

		PlayerCtrl player = B.Make<PlayerCtrl>("Player", tag: "PlayerRoot");
		player.Height = 0.08f;
		// the shock wave of the bomb, the booster and the revive: a box over the screen that knocks out obstacles as a shield does
		player.BoosterEffect = B.Effect("BoosterEffect", true);
		player.BoosterEffect.tag = "Shield";
		// Box sets 26 x 26 first; the size here replaces it with a band 26 wide and 8 high
		Box(player.BoosterEffect, 26).size = new Vector3(26, 8, 1);
		player.Effect_Dead = B.Effect("Effect_Dead", true);
		player.Item_Shield = Shield();
		// the player's hit box sits on a child tagged "Player", not on the root
		Box(B.Go("Collider", player, tag: "Player"), 0.6f);
		PlayerInfo info = player.Playerinfo = new PlayerInfo();
		GameObject look = B.Go("Playerinfo", player);
		info.Dandelion = B.Make<tk2dAnimatedSprite>("Dandelion", look, 0, 0.3f);
		info.Body = B.Make<tk2dAnimatedSprite>("Body", look);
		info.Head = B.Make<tk2dAnimatedSprite>("Head", look);
		info.Acc = B.Make<tk2dAnimatedSprite>("Acc", look);
		info.EffectWalk = B.Go("EffectWalk", look, active: false);
		info.BoosterEffect = B.Go("BoosterEffect", look, active: false);
		B.Anim(player.gameObject, "Start", 1.5f, true, 0.5f, "ShowStartEffect", 1.5f, "RemoveStartAni");

		BGCtrl bg = B.Make<BGCtrl>("BG", cam, -4.4f);	// the background goes with the camera; its layers scroll and wrap
		bg.MaterialList = new Material[4];
		bg.BackPS = B.Make<ParticleSystem>("BackPS", bg);
		B.Add<MeshRenderer>(bg.BackPS.gameObject);
		B.FillAll(Host.Roots);
	}

	static GameObject Icon(string name, GameObject parent, string sprite)
	{
		UISprite s = B.Make<UISprite>(name, parent, active: false);
		s.spriteName = sprite;
		return s.gameObject;
	}

	static tk2dAnimatedSprite Sprite(string name, Component parent, params string[] clips)
	{
		tk2dAnimatedSprite s = B.Make<tk2dAnimatedSprite>(name, parent);
		B.Clips(s, clips);
		return s;
	}

	static BoxCollider Box(GameObject g, float size)
	{
		BoxCollider c = B.Add<BoxCollider>(g);
		c.size = new Vector3(size, size, 1);
		return c;
	}

	static SpeedData Speed(int count, float speed, float lerp)
	{
		return new SpeedData { TargetCount = count, SpeedValue = speed, LerpTime = lerp };
	}

	static ColorData Tint(int count, Color color)
	{
		return new ColorData { TargetCount = count, ColorValue = color };
	}

	// a pattern 25 units long (LeftEnd at 0, RightEnd at 25; a fever pattern ends at 20, before it is released 25 units
	// behind the camera), inactive until PatternManager places it
	static GameObject Pattern(string name, string tag, string items)
	{
		GameObject p = B.Go(name, tag: tag, active: false);
		B.Add<PatternCtrl>(p);
		B.Go("LeftEnd", p);
		B.Go("RightEnd", p, tag == "FeverPattern" ? 20 : 25);
		// items are separated by ',' and fields by exactly one space, so "c  1 0" would break the
		// parse. Invariant culture reads "-3.3" with a dot whatever the device locale.
		foreach (string item in items.Split(','))
		{
			string[] w = item.Trim().Split(' ');
			Item(p, w[0], float.Parse(w[1], System.Globalization.CultureInfo.InvariantCulture), float.Parse(w[2], System.Globalization.CultureInfo.InvariantCulture));
		}
		return p;
	}

	static GameObject Item(GameObject p, string code, float x, float y)
	{
		GameObject g = B.Go(code, p, x, y);
		// only the first letter picks the kind; for 'r' the second letter picks the bonus item
		switch (code[0])
		{
		case 'c':
		case 'e':
			g.name = code == "c" ? "Coin" : "Energy";
			g.tag = "Item";
			Box(g, 0.5f);
			B.Add<IteamMove>(g);
			GetItemCtrl get = B.Add<GetItemCtrl>(g);
			// a coin gives 1 coin and no energy, an energy item the reverse
			get.CoinValue = code == "c" ? 1 : 0;
			get.EnergyValue = code == "c" ? 0 : 1;
			break;
		case 'k':
		case 'b':
			g.name = code == "k" ? "Cloud" : "Block";
			g.tag = "StaticObject";
			Box(g, code == "k" ? 1.2f : 0.8f);
			BlockCtrl block = B.Add<BlockCtrl>(g);
			block.DecType = code == "k" ? 1 : 2;
			block.IsEffect = true;
			block.EffectIndex = 0;
			block.SoundIndex = code == "k" ? 40 : 41;
			break;
		case 'n':
			g.name = "Note_" + code.Substring(1);
			Box(g, 0.5f);
			NoteCtrl note = B.Add<NoteCtrl>(g);
			note.SN = int.Parse(code.Substring(1));
			note.FeverSpeed = 2;
			note.EffectIndex = 1;
			note.ShockEffectIndex = 2;
			break;
		case 'r':
			g.name = code == "r" ? "RandomBox" : "ItemBox";
			Box(g, 0.6f);
			RandomBoxCtrl box = B.Add<RandomBoxCtrl>(g);
			box.EffectIndex = 3;
			box.SoundIndex = 55;
			// built once per build, on the first box, and shared by every box after it
			bonus = bonus ?? BonusItems();
			// the letter's position in "mdhsbtp" must match the order of BonusItems: "rh" gives 2,
			// Helmet. A letter not in the string gives -1 and the indexing throws.
			box.ItemList = code == "r" ? bonus : new[] { bonus["mdhsbtp".IndexOf(code[1])] };
			break;
		case 'm':
		case 'g':
			// the spawner at the pattern's start shows its missile, which flies with the camera, at the right edge of the screen
			g.name = "MissileSpawn";
			SpawnCtrl spawn = B.Add<SpawnCtrl>(g);
			// x becomes the delay and y the lane; the missile hangs under the camera, not under
			// the pattern
			spawn.SpawnList = new[] { new SpawnObject { Delaytime = x, Pos = y, TargetObject = Missile(cam.gameObject, code == "g") } };
			// placed at the pattern's origin whatever x was, since x is now a delay
			g.transform.localPosition = Vector3.zero;
			break;
		case 't':
			g.name = "SpawnTrigger";
			Box(g, 1);
			B.Add<MeshRenderer>(g);
			SpawnTriggerCtrl trigger = B.Add<SpawnTriggerCtrl>(g);
			trigger.SpawnList = new SpawnObject2[3];
			for (int i = 0; i < 3; i++)
			{
				// recursion builds a normal coin as a child of the trigger at 15, 16 and 17; it
				// stays inactive until the trigger spawns it
				GameObject coin = Item(g, "c", 15 + i, 0);
				coin.SetActive(false);
				trigger.SpawnList[i] = new SpawnObject2 { Distance = 30, Pos = 0, TargetObject = coin };
			}
			break;
		}
		return g;
	}

	static GameObject Missile(GameObject parent, bool guided)
	{
		MissileCtrl m = B.Make<MissileCtrl>(guided ? "GuidedMissile" : "Missile", parent, active: false);
		m.tag = "Enemy";
		Box(m.gameObject, 0.6f);
		B.Clips(B.Add<tk2dAnimatedSprite>(m.gameObject), "Lock", "LockOn", "Move1", "Death");
		m.Type = guided ? MissileCtrl.TYPE.GUIDE : MissileCtrl.TYPE.NONE;
		m.DecType = 3;
		m.LockSpeed = 2;
		m.Speed = 12;
		m.DelayTime = 1;
		m.ReadyTime = 1;
		m.SoundIndex = 67;
		m.IsEffect = true;
		m.Effect = B.Effect("MissileHit", true);
		m.MoveEffect = B.Asset(B.Go("MissileFire"));
		m.LineEffect = B.Make<tk2dSlicedSprite>("LineEffect", m);
		GameObject target = B.Go("MissileTarget");
		B.Add<MissileTarget>(target).Speed = 3;
		m.TargetEffect = B.Asset(target);
		return m.gameObject;
	}

	// what a random box may hold: magnet, double coin, helmet, small, booster, slow time, shield
	static GameObject[] BonusItems()
	{
		List<GameObject> list = new List<GameObject>();
		MagnetCtrl magnet = B.Make<MagnetCtrl>("Magnet");
		magnet.AccelSpeed = 0.2f;
		magnet.MaxSpeed = 8;
		Box(magnet.gameObject, 4);
		list.Add(magnet.gameObject);
		list.Add(B.Make<DoubleCoinCtrl>("DoubleCoin").gameObject);
		list.Add(B.Make<DFSkillCtrl>("Helmet").gameObject);
		SmallSkillCtrl small = B.Make<SmallSkillCtrl>("Small");
		small.ScaleValue = 0.6f;
		small.DelayTime = 5;
		list.Add(small.gameObject);
		BoosterAttributeCtrl booster = B.Make<BoosterAttributeCtrl>("Booster");
		booster.Speed = 10;
		booster.LifeTime = 3;
		booster.SoundIndex = 56;
		list.Add(booster.gameObject);
		TimeAttributeCtrl slow = B.Make<TimeAttributeCtrl>("SlowTime");
		slow.LifeTime = 3;
		slow.offset = 0.1f;
		list.Add(slow.gameObject);
		// the first six are wrapped here; Shield() already returns an asset, so it is added
		// afterwards and stays last, index 6 for 'p'
		list = list.ConvertAll(g => B.Asset(g));
		list.Add(Shield());
		return list.ToArray();
	}

	static GameObject Shield()
	{
		ShieldCtrl s = B.Make<ShieldCtrl>("Shield");
		s.tag = "Shield";
		Box(s.gameObject, 1);
		B.Clips(B.Add<tk2dAnimatedSprite>(s.gameObject), "Shield");
		s.Type = ShieldCtrl.TYPE.COUNT;
		s.SoundIndex = 57;
		return B.Asset(s.gameObject);
	}

	// RandomPlayerList[i]: the card that turns the player into random character i (snake, squid, chicken, seaplane, star)
	static GameObject RandomCharacter(int i)
	{
		RandomCharAttributeCtrl card = B.Make<RandomCharAttributeCtrl>("RandomChar_" + (i + 1));
		// i is cast straight to the enums, so both TYPE orders must follow RandomPlayerList
		card.Type = (RandomCharAttributeCtrl.TYPE)i;
		card.EffectIndex = 2;
		RandomPlayerCtrl rp = B.Make<RandomPlayerCtrl>("RandomPlayer_" + (i + 1));
		rp.Type = (RandomPlayerCtrl.TYPE)i;
		rp.Height = 0.08f;
		rp.UpSpeed = rp.DownSpeed = 0.5f;
		rp.UpBreak = rp.DownBreak = 1.5f;
		rp.JumpTime = 0.5f;
		rp.JumpCount = 2;
		rp.ActorSprite = Sprite("Actor", rp, "Idle", "Up");
		rp.ActorSprite.tag = "RandomPlayer";
		Box(rp.ActorSprite.gameObject, 0.6f);
		rp.EffectShock = B.Effect("EffectShock", true);
		rp.MoveEffect = B.Effect("MoveEffect", true);
		GameObject star = B.Go("AniEffect");
		B.Clips(B.Add<tk2dAnimatedSprite>(star), "R5_Effect");
		rp.AniEffect = B.Asset(star);
		rp.R5PosList = new[] { new Vector2(2, 1), new Vector2(4, -1), new Vector2(6, 2), new Vector2(8, -2) };
		card.RandomPlayer = B.Asset(rp.gameObject);
		return B.Asset(card.gameObject);
	}
}
