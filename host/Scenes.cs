using System;
using UnityEngine;
using In = Bt_Inplay.Function;
using Sel = Bt_Select.Function;

// Unity's part: the scenes and prefabs the scripts expect, built in code on the stand-ins.
public static class Scenes
{
	// Registers the four scenes and five prefabs with the engine (again after Engine.Reset).
	public static void Register()
	{
		Commands.Forget();
		Engine.RegisterScene("title", Title);
		Engine.RegisterScene("select", Select);
		Engine.RegisterScene("playcommon", () => Table<ManagerMain>(6));
		Engine.RegisterScene("playcombo", () => Table<ManagerPlayCombo>(2));
		Engine.RegisterPrefab("Prefabs/GameManager", () => N(null, "GameManager", typeof(GameManager)).gameObject);
		Engine.RegisterPrefab("Prefabs/Card", () => { Transform c = N(null, "Card", typeof(BCcard), typeof(UISprite)); S(c, "bg"); return c.gameObject; });
		Engine.RegisterPrefab("Prefabs/Item_Card", ItemCard);
		Engine.RegisterPrefab("Prefabs/Star", () => S(null, "Star").gameObject);
		Engine.RegisterPrefab("Prefabs/Wager", () => S(null, "Wager").gameObject);
	}

	// Registers everything and starts the game on its first scene, as Unity does.
	public static void Start()
	{
		Register();
		Engine.LoadScene("title");
		Engine.Frame();
	}

	static void Title()
	{
		Transform r = N(null, "Title");
		ManagerTitle m = r.gameObject.AddComponent<ManagerTitle>();
		m.m_label = N(r, "label", typeof(UITexture), typeof(EffectBling)).GetComponent<UITexture>();
		B(r, Bt_Title.Function.Start);
		m.m_bs = Fade(r);
	}

	static void Select()
	{
		Transform r = N(null, "Select");
		ManagerSelect m = r.gameObject.AddComponent<ManagerSelect>();
		Transform g = m.m_UIgame = N(r, "game");
		Bs(g, Sel.Game1, Sel.Game2, Sel.Game3, Sel.Game4, Sel.RandomGame);
		S(g.Find("Game2"), "Background");
		S(g.Find("Game3"), "Background");
		m.m_UIlevel = N(r, "level");
		for (int i = 0; i < 7; i++) S(m.m_UIlevel, "Star" + i);
		L(m.m_UIlevel, "lv");
		m.m_UImoney = N(r, "money");
		Ls(m.m_UImoney, "money", "yuanbao", "tip");
		N(m.m_UImoney, "m"); N(m.m_UImoney, "y"); N(m.m_UImoney, "t");
		m.m_UIbonus = B(r, Sel.Bonus, typeof(UISprite), typeof(EffectBling)).GetComponent<UISprite>();
		m.m_timeBonus = L(m.m_UIbonus.transform, "time");
		m.m_UItip = S(m.m_UIbonus.transform, "tip").transform;
		m.m_bonusM = Flight(r, "bonusM");
		m.m_bonusY = Flight(r, "bonusY");
		m.m_bonusT = Flight(r, "bonusT");
		m.m_bonusE = Flight(r, "bonusE");
		Bs(N(r, "menu"), Sel.Shop, Sel.Photo, Sel.Help, Sel.Setup);

		Transform c = m.m_UIComboGame = N(r, "combo");
		for (int i = 1; i <= 3; i++)
		{
			Transform b = B(c, Sel.CmoboGame1 + i - 1).As("btLv" + i);
			S(b, "Background");
			if (i > 1) S(b, "lock");
		}
		Ls(c, "bonus1", "bonus2", "bonus3", "money", "yuanbao", "tip");
		L(B(c, Sel.ComboStart).As("btStart"), "label");
		B(c, Sel.Back);

		m.m_UIShop = Shop(r);
		m.m_UIPhoto = N(r, "photo");
		N(N(N(m.m_UIPhoto, "List_Card"), "List"), "Grid", typeof(UIGrid)).GetComponent<UIGrid>().maxPerLine = 1;
		B(m.m_UIPhoto, Bt_Photo.Function.Quit);
		m.m_UIBeauty = N(r, "beauty");
		N(m.m_UIBeauty, "img", typeof(UITexture));
		Ls(m.m_UIBeauty, "name", "des", "other");
		B(m.m_UIBeauty, Sel.Back);
		m.m_UIHelp = N(r, "help");
		L(m.m_UIHelp, "Label").text = GameManager.GetIns().GetTextData((int)TextType.help0 + UserData.CurHelpPageIndex);
		Bs(m.m_UIHelp, Bt_Help.Function.Pre, Bt_Help.Function.Next, Bt_Help.Function.Back, Bt_Help.Function.DorvaRix, Bt_Help.Function.Forum);
		m.m_UISetup = Sliders(N(r, "setup"), r.gameObject);
		B(m.m_UISetup, Sel.Back);
		m.m_UIWaiting = N(r, "waiting");
		m.m_UIFrameSelect = Frame(r);
		m.m_bs = Fade(r);
	}

	// playcommon (ManagerMain, six seats) and playcombo (ManagerPlayCombo, two seats).
	static void Table<M>(int seats) where M : ManagerBase
	{
		Transform r = N(null, "Table");
		M m = r.gameObject.AddComponent<M>();
		m.m_UIDesktop = N(r, "desktop", typeof(UITexture)).GetComponent<UITexture>();
		m.m_UIpokerParent = N(r, "poker");
		m.m_UIcalculator = N(r, "calculator");
		Ls(m.m_UIcalculator, "c0", "c1", "c2", "amount");
		m.m_UIbanker = Off(Bs(N(r, "banker"), In.BankerYes, In.BankerNo));
		m.m_UIwager = Off(Bs(N(r, "wager"), In.Wager10, In.Wager20, In.Wager50));
		m.m_UIbull = N(r, "bull");
		S(B(m.m_UIbull, In.BullShow, typeof(EffectBling)).As("Show"), "Background");
		Bs(m.m_UIbull, In.BullNull, In.BullHint);
		m.m_UIready = Off(Bs(N(r, "ready"), In.Ready));
		m.m_UIstartup = Off(N(r, "startup"));
		B(m.m_UIstartup, In.Ready).As("start");
		m.m_UIchangeCard = N(r, "changeCard");
		Transform tip = N(m.m_UIchangeCard, "tip");
		S(tip, "bg");
		Ls(tip, "need", "owned");
		Bs(m.m_UIchangeCard, In.ChangeCardYes, In.ChangeCardNo);
		m.m_UItimer = N(r, "timer");
		L(m.m_UItimer, "Label");
		m.m_UIshowSubTitle = Off(N(r, "subtitle"));
		L(m.m_UIshowSubTitle, "Label");

		Transform res = m.m_UIresult = N(r, "result");
		S(res, "ctitle"); S(res, "cbg");
		Ls(N(res, "normal"), "lmoney", "lyuanbao", "ltip", "lexp", "llv", "limoney", "liyuanbao", "litip");
		N(res, "final");
		m.m_UIcombo = N(r, "combo");
		for (int i = 1; i <= 8; i++) S(m.m_UIcombo, "c" + i);
		S(m.m_UIcombo, "b3", typeof(EffectBS)); S(m.m_UIcombo, "b6", typeof(EffectBS));
		Transform tr = N(r, "treasure");
		m.m_treasure = B(tr, In.TreasureBox, typeof(UISprite)).GetComponent<UISprite>();
		m.m_treasure.fillAmount = 0;
		S(tr, "win", typeof(EffectBS)); L(tr, "m"); S(tr, "bg");
		m.m_UISpResult = N(r, "spResult");
		S(m.m_UISpResult, "Label");

		B(r, In.Setup);
		m.m_UIsetup = Bs(N(r, "menu"), Bt_Setup.Function.Quit, Bt_Setup.Function.Setup, Bt_Setup.Function.HelpCard, Bt_Setup.Function.HelpGame, Bt_Setup.Function.Back);
		m.m_UIFrameSetup = Bs(Sliders(N(r, "frameSetup"), r.gameObject), Bt_Setup.Function.Back);
		m.m_UIHelp = Bs(N(r, "help"), Bt_Setup.Function.Back);
		m.m_UIHelpPai = Bs(N(r, "helpCard"), Bt_Setup.Function.Back);
		m.m_UIFrameSelect = Frame(r);
		Transform ct = m.m_UIContinue = Off(N(r, "continue"));
		Ls(ct, "Label_consume", "Label_total");
		B(ct, Bt_FrameSelect.Function.YES).As("BT_YES");
		B(ct, Bt_FrameSelect.Function.NO).As("BT_NO");
		m.m_UIShop = Shop(r);
		m.m_Tips = S(r, "tips");
		m.m_playerTip = L(r, "playerTip");
		m.m_playerMoney = L(r, "playerMoney");
		m.m_round = L(r, "round");
		m.m_bs = Fade(r);
		L(null, "LabelOdds");

		for (int i = 0; i < seats; i++)
		{
			Transform p = N(null, "Player" + i, typeof(BCplayer));
			S(N(p, "result"), "Background");
			S(p, "banker"); S(p, "win"); L(p, "bet");
			Off(N(p, "moneyChange", typeof(UILabel), typeof(EffectTimer)));
			L(p, "money"); S(p, "icon");
			if (i == 0) continue;
			Ls(Off(N(p, "info", typeof(EffectTimer))), "money", "yuanbao", "tip", "exp", "name");
			B(p, In.NpcInfo);
		}
	}

	static GameObject ItemCard()
	{
		Transform t = N(null, "Item_Card");
		for (int j = 1; j <= 3; j++)
		{
			Transform k = B(t, Bt_Photo.Function.Detail).As(j.ToString());
			k.localPosition = new Vector3(120 * (j - 2), 0, 0);
			S(k, "icon");
			L(k, "name");
		}
		return t.gameObject;
	}

	static Transform Shop(Transform p)
	{
		Transform s = N(p, "shop");
		foreach (Bt_Shop.Function f in Enum.GetValues(typeof(Bt_Shop.Function))) B(s, f);
		return s;
	}

	// The yes/no/ok message box GameManager.ShowSelectFrame drives.
	static Transform Frame(Transform p)
	{
		Transform f = N(p, "frame");
		L(f, "Label");
		foreach (Bt_FrameSelect.Function fn in new[] { Bt_FrameSelect.Function.YES, Bt_FrameSelect.Function.NO, Bt_FrameSelect.Function.OK })
			B(f, fn).As("BT_" + fn);
		return f;
	}

	static Transform Sliders(Transform p, GameObject receiver)
	{
		foreach (string kind in new[] { "Music", "Sound" })
		{
			UISlider s = N(p, "Slider" + kind, typeof(UISlider)).GetComponent<UISlider>();
			s.eventReceiver = receiver;
			s.functionName = "OnChange" + kind;
		}
		return p;
	}

	static EffectBS Fade(Transform p) { return N(p, "fade", typeof(UITexture), typeof(EffectBS)).GetComponent<EffectBS>(); }

	static Transform Flight(Transform p, string name)
	{
		Transform t = N(p, name);
		L(t, "Label");
		t.localPosition = new Vector3(10000, 10000, 0);
		return t;
	}

	// A GameObject named name under parent (a root when parent is null) with the given components.
	static Transform N(Transform parent, string name, params Type[] components)
	{
		GameObject g = new GameObject(name);
		if (parent != null) g.transform.parent = parent;
		foreach (Type c in components) g.AddComponent(c);
		return g.transform;
	}

	static Transform Off(Transform t) { t.gameObject.SetActive(false); return t; }
	static Transform As(this Transform t, string name) { t.name = name; return t; }
	static UILabel L(Transform p, string name) { return N(p, name, typeof(UILabel)).GetComponent<UILabel>(); }
	static UISprite S(Transform p, string name, params Type[] more) { UISprite s = N(p, name, typeof(UISprite)).GetComponent<UISprite>(); foreach (Type c in more) s.gameObject.AddComponent(c); return s; }
	static void Ls(Transform p, params string[] names) { foreach (string n in names) L(p, n); }

	// A button named after its function: the Bt_* script that declares the enum, with m_func set.
	static Transform B(Transform p, Enum func, params Type[] more)
	{
		Type bt = func.GetType().DeclaringType;
		Transform t = N(p, func.ToString(), more);
		bt.GetField("m_func").SetValue(t.gameObject.AddComponent(bt), func);
		return t;
	}

	static Transform Bs(Transform p, params Enum[] funcs) { foreach (Enum f in funcs) B(p, f); return p; }
}
