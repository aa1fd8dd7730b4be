/*
 * Builds in code every scene and prefab the game scripts expect, and hands the builders to the
 * engine by name. Register pairs each scene name and prefab path with a builder; Start registers
 * them, loads the title and runs one frame. Each scene builder makes a root object, adds that
 * scene's manager component and fills the manager's fields with named children. The helpers at the
 * end make those children. Button names a button after its enum value and adds the Bt_* class that
 * declares the enum, so these names are also the paths that Commands.Find and the tests use.
 */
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
		// Engine.Reset empties the log, and NewLog only restarts its counters when the log has
		// become shorter than them. Zeroing them here keeps the first lines of a fresh log from
		// being skipped.
		Commands.Forget();
		Engine.RegisterScene("title", Title);
		Engine.RegisterScene("select", Select);
		Engine.RegisterScene("playcommon", () => Table<ManagerMain>(6));
		Engine.RegisterScene("playcombo", () => Table<ManagerPlayCombo>(2));
		Engine.RegisterPrefab("Prefabs/GameManager", () => Node(null, "GameManager", typeof(GameManager)).gameObject);
		// Each call makes a new root Card with BCcard, UISprite and a child sprite named bg.
		Engine.RegisterPrefab("Prefabs/Card", () => { Transform c = Node(null, "Card", typeof(BCcard), typeof(UISprite)); Sprite(c, "bg"); return c.gameObject; });
		Engine.RegisterPrefab("Prefabs/Item_Card", ItemCard);
		Engine.RegisterPrefab("Prefabs/Star", () => Sprite(null, "Star").gameObject);
		Engine.RegisterPrefab("Prefabs/Wager", () => Sprite(null, "Wager").gameObject);
	}

	// Registers everything and starts the game on its first scene, as Unity does.
	public static void Start()
	{
		Register();
		Engine.LoadScene("title");
		// The frame after loading lets the title's scripts run once before the first command is
		// read.
		Engine.Frame();
	}

	static void Title()
	{
		Transform r = Node(null, "Title");
		ManagerTitle m = r.gameObject.AddComponent<ManagerTitle>();
		m.m_label = Node(r, "label", typeof(UITexture), typeof(EffectBling)).GetComponent<UITexture>();
		Button(r, Bt_Title.Function.Start);
		m.m_bs = Fade(r);
	}

	static void Select()
	{
		Transform r = Node(null, "Select");
		ManagerSelect m = r.gameObject.AddComponent<ManagerSelect>();
		Transform g = m.m_UIgame = Node(r, "game");
		Buttons(g, Sel.Game1, Sel.Game2, Sel.Game3, Sel.Game4, Sel.RandomGame);
		// Game2 and Game3 exist under these names because Buttons named them after Sel.Game2 and
		// Sel.Game3.
		Sprite(g.Find("Game2"), "Background");
		Sprite(g.Find("Game3"), "Background");
		m.m_UIlevel = Node(r, "level");
		for (int i = 0; i < 7; i++) Sprite(m.m_UIlevel, "Star" + i);
		Label(m.m_UIlevel, "lv");
		m.m_UImoney = Node(r, "money");
		Labels(m.m_UImoney, "money", "yuanbao", "tip");
		Node(m.m_UImoney, "m"); Node(m.m_UImoney, "y"); Node(m.m_UImoney, "t");
		// The Bonus button doubles as the gauge: its UISprite becomes m_UIbonus, and its
		// fillAmount is what Describe and the tests read.
		m.m_UIbonus = Button(r, Sel.Bonus, typeof(UISprite), typeof(EffectBling)).GetComponent<UISprite>();
		m.m_timeBonus = Label(m.m_UIbonus.transform, "time");
		m.m_UItip = Sprite(m.m_UIbonus.transform, "tip").transform;
		m.m_bonusM = Flight(r, "bonusM");
		m.m_bonusY = Flight(r, "bonusY");
		m.m_bonusT = Flight(r, "bonusT");
		m.m_bonusE = Flight(r, "bonusE");
		Buttons(Node(r, "menu"), Sel.Shop, Sel.Photo, Sel.Help, Sel.Setup);

		Transform c = m.m_UIComboGame = Node(r, "combo");
		for (int i = 1; i <= 3; i++)
		{
			// This is enum arithmetic: i = 1, 2, 3 gives CmoboGame1 and the two values after it.
			// As renames them btLv1 to btLv3, and only btLv2 and btLv3 get a lock sprite.
			Transform b = Button(c, Sel.CmoboGame1 + i - 1).As("btLv" + i);
			Sprite(b, "Background");
			if (i > 1) Sprite(b, "lock");
		}
		Labels(c, "bonus1", "bonus2", "bonus3", "money", "yuanbao", "tip");
		// As renames ComboStart to btStart, so its cost label sits at combo/btStart/label.
		Label(Button(c, Sel.ComboStart).As("btStart"), "label");
		Button(c, Sel.Back);

		m.m_UIShop = Shop(r);
		m.m_UIPhoto = Node(r, "photo");
		// With maxPerLine 1 the grid stub puts every card row at x 0, each one a row below the
		// last.
		Node(Node(Node(m.m_UIPhoto, "List_Card"), "List"), "Grid", typeof(UIGrid)).GetComponent<UIGrid>().maxPerLine = 1;
		Button(m.m_UIPhoto, Bt_Photo.Function.Quit);
		m.m_UIBeauty = Node(r, "beauty");
		Node(m.m_UIBeauty, "img", typeof(UITexture));
		Labels(m.m_UIBeauty, "name", "des", "other");
		Button(m.m_UIBeauty, Sel.Back);
		m.m_UIHelp = Node(r, "help");
		// The text comes from GameManager while the scene is being built, at help0 plus the saved
		// page index.
		Label(m.m_UIHelp, "Label").text = GameManager.GetIns().GetTextData((int)TextType.help0 + UserData.CurHelpPageIndex);
		Buttons(m.m_UIHelp, Bt_Help.Function.Pre, Bt_Help.Function.Next, Bt_Help.Function.Back, Bt_Help.Function.DorvaRix, Bt_Help.Function.Forum);
		// Both slider panels send OnChangeMusic and OnChangeSound to the scene root, where the
		// manager component was added.
		m.m_UISetup = Sliders(Node(r, "setup"), r.gameObject);
		Button(m.m_UISetup, Sel.Back);
		m.m_UIWaiting = Node(r, "waiting");
		m.m_UIFrameSelect = Frame(r);
		m.m_bs = Fade(r);
	}

	// playcommon (ManagerMain, six seats) and playcombo (ManagerPlayCombo, two seats).
	static void Table<M>(int seats) where M : ManagerBase
	{
		Transform r = Node(null, "Table");
		M m = r.gameObject.AddComponent<M>();
		m.m_UIDesktop = Node(r, "desktop", typeof(UITexture)).GetComponent<UITexture>();
		m.m_UIpokerParent = Node(r, "poker");
		m.m_UIcalculator = Node(r, "calculator");
		Labels(m.m_UIcalculator, "c0", "c1", "c2", "amount");
		// Off hides each panel after Buttons has filled it, so the banker and wager choices start
		// hidden.
		m.m_UIbanker = Off(Buttons(Node(r, "banker"), In.BankerYes, In.BankerNo));
		m.m_UIwager = Off(Buttons(Node(r, "wager"), In.Wager10, In.Wager20, In.Wager50));
		m.m_UIbull = Node(r, "bull");
		Sprite(Button(m.m_UIbull, In.BullShow, typeof(EffectBling)).As("Show"), "Background");
		Buttons(m.m_UIbull, In.BullNull, In.BullHint);
		m.m_UIready = Off(Buttons(Node(r, "ready"), In.Ready));
		m.m_UIstartup = Off(Node(r, "startup"));
		Button(m.m_UIstartup, In.Ready).As("start");
		m.m_UIchangeCard = Node(r, "changeCard");
		Transform tip = Node(m.m_UIchangeCard, "tip");
		Sprite(tip, "bg");
		Labels(tip, "need", "owned");
		Buttons(m.m_UIchangeCard, In.ChangeCardYes, In.ChangeCardNo);
		m.m_UItimer = Node(r, "timer");
		Label(m.m_UItimer, "Label");
		m.m_UIshowSubTitle = Off(Node(r, "subtitle"));
		Label(m.m_UIshowSubTitle, "Label");

		Transform res = m.m_UIresult = Node(r, "result");
		Sprite(res, "ctitle"); Sprite(res, "cbg");
		Labels(Node(res, "normal"), "lmoney", "lyuanbao", "ltip", "lexp", "llv", "limoney", "liyuanbao", "litip");
		Node(res, "final");
		m.m_UIcombo = Node(r, "combo");
		for (int i = 1; i <= 8; i++) Sprite(m.m_UIcombo, "c" + i);
		Sprite(m.m_UIcombo, "b3", typeof(EffectBS)); Sprite(m.m_UIcombo, "b6", typeof(EffectBS));
		Transform tr = Node(r, "treasure");
		m.m_treasure = Button(tr, In.TreasureBox, typeof(UISprite)).GetComponent<UISprite>();
		// The treasure gauge starts empty, and Describe prints fill 0 for it.
		m.m_treasure.fillAmount = 0;
		Sprite(tr, "win", typeof(EffectBS)); Label(tr, "m"); Sprite(tr, "bg");
		m.m_UISpResult = Node(r, "spResult");
		Sprite(m.m_UISpResult, "Label");

		Button(r, In.Setup);
		m.m_UIsetup = Buttons(Node(r, "menu"), Bt_Setup.Function.Quit, Bt_Setup.Function.Setup, Bt_Setup.Function.HelpCard, Bt_Setup.Function.HelpGame, Bt_Setup.Function.Back);
		// Sliders and Buttons both return the parent, so frameSetup gets two sliders and a Back
		// button.
		m.m_UIFrameSetup = Buttons(Sliders(Node(r, "frameSetup"), r.gameObject), Bt_Setup.Function.Back);
		m.m_UIHelp = Buttons(Node(r, "help"), Bt_Setup.Function.Back);
		m.m_UIHelpPai = Buttons(Node(r, "helpCard"), Bt_Setup.Function.Back);
		m.m_UIFrameSelect = Frame(r);
		Transform ct = m.m_UIContinue = Off(Node(r, "continue"));
		Labels(ct, "Label_consume", "Label_total");
		Button(ct, Bt_FrameSelect.Function.YES).As("BT_YES");
		Button(ct, Bt_FrameSelect.Function.NO).As("BT_NO");
		m.m_UIShop = Shop(r);
		m.m_Tips = Sprite(r, "tips");
		m.m_playerTip = Label(r, "playerTip");
		m.m_playerMoney = Label(r, "playerMoney");
		m.m_round = Label(r, "round");
		m.m_bs = Fade(r);
		Label(null, "LabelOdds");

		// This makes one root per seat, Player0 to Player(seats-1): six in playcommon and two in
		// playcombo.
		for (int i = 0; i < seats; i++)
		{
			Transform p = Node(null, "Player" + i, typeof(BCplayer));
			Sprite(Node(p, "result"), "Background");
			Sprite(p, "banker"); Sprite(p, "win"); Label(p, "bet");
			Off(Node(p, "moneyChange", typeof(UILabel), typeof(EffectTimer)));
			Label(p, "money"); Sprite(p, "icon");
			// Seat 0 gets no info panel or NpcInfo button; every other seat does.
			if (i == 0) continue;
			Labels(Off(Node(p, "info", typeof(EffectTimer))), "money", "yuanbao", "tip", "exp", "name");
			Button(p, In.NpcInfo);
		}
	}

	static GameObject ItemCard()
	{
		Transform t = Node(null, "Item_Card");
		for (int j = 1; j <= 3; j++)
		{
			Transform k = Button(t, Bt_Photo.Function.Detail).As(j.ToString());
			// x = 120 * (j - 2) puts cards 1, 2 and 3 at -120, 0 and 120.
			k.localPosition = new Vector3(120 * (j - 2), 0, 0);
			Sprite(k, "icon");
			Label(k, "name");
		}
		return t.gameObject;
	}

	static Transform Shop(Transform p)
	{
		Transform s = Node(p, "shop");
		// One button is made per Bt_Shop.Function value, each named after it, such as GameBuy1 or
		// AppleStore2.
		foreach (Bt_Shop.Function f in Enum.GetValues(typeof(Bt_Shop.Function))) Button(s, f);
		return s;
	}

	// The yes/no/ok message box GameManager.ShowSelectFrame drives.
	static Transform Frame(Transform p)
	{
		Transform f = Node(p, "frame");
		Label(f, "Label");
		// The buttons are named BT_YES, BT_NO and BT_OK from the enum names.
		foreach (Bt_FrameSelect.Function fn in new[] { Bt_FrameSelect.Function.YES, Bt_FrameSelect.Function.NO, Bt_FrameSelect.Function.OK })
			Button(f, fn).As("BT_" + fn);
		return f;
	}

	static Transform Sliders(Transform p, GameObject receiver)
	{
		foreach (string kind in new[] { "Music", "Sound" })
		{
			UISlider s = Node(p, "Slider" + kind, typeof(UISlider)).GetComponent<UISlider>();
			s.eventReceiver = receiver;
			s.functionName = "OnChange" + kind;
		}
		return p;
	}

	static EffectBS Fade(Transform p) { return Node(p, "fade", typeof(UITexture), typeof(EffectBS)).GetComponent<EffectBS>(); }

	static Transform Flight(Transform p, string name)
	{
		Transform t = Node(p, name);
		Label(t, "Label");
		t.localPosition = new Vector3(10000, 10000, 0);
		return t;
	}

	// A GameObject named name under parent (a root when parent is null) with the given components.
	static Transform Node(Transform parent, string name, params Type[] components)
	{
		GameObject g = new GameObject(name);
		if (parent != null) g.transform.parent = parent;
		foreach (Type c in components) g.AddComponent(c);
		return g.transform;
	}

	static Transform Off(Transform t) { t.gameObject.SetActive(false); return t; }
	static Transform As(this Transform t, string name) { t.name = name; return t; }
	static UILabel Label(Transform p, string name) { return Node(p, name, typeof(UILabel)).GetComponent<UILabel>(); }
	static UISprite Sprite(Transform p, string name, params Type[] more) { UISprite s = Node(p, name, typeof(UISprite)).GetComponent<UISprite>(); foreach (Type c in more) s.gameObject.AddComponent(c); return s; }
	static void Labels(Transform p, params string[] names) { foreach (string n in names) Label(p, n); }

	// A button named after its function: the Bt_* script that declares the enum, with m_func set.
	static Transform Button(Transform p, Enum func, params Type[] more)
	{
		// The enum must be nested in its Bt_* class, because DeclaringType supplies that class.
		Type bt = func.GetType().DeclaringType;
		Transform t = Node(p, func.ToString(), more);
		// AddComponent returns the new Bt_* component, and reflection sets its public m_func
		// field, which must have the enum's type.
		bt.GetField("m_func").SetValue(t.gameObject.AddComponent(bt), func);
		return t;
	}

	static Transform Buttons(Transform p, params Enum[] funcs) { foreach (Enum f in funcs) Button(p, f); return p; }
}
