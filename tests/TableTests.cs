/*
 * Scripted play-throughs check the normal and combo card tables through their loaded scenes. Each
 * test seeds the random source where card order matters, loads the table through the title scene,
 * then drives it by taps and key presses. Between taps it runs frames until the manager reaches a
 * given state, and it asserts on labels, sprites and saved balances. Several tests skip play and
 * jump straight to result processing by starting the manager's EnterState coroutine with prepared
 * money or combo values. Each test ends by checking that no errors were logged.
 */
using System;
using UnityEngine;
using Xunit;

// The normal table and the combo table, played from their scenes.
public class TableTests : GameTest
{
	/// <summary>
	/// The manager and its player list are fetched again on each call, so they always reflect the
	/// scene loaded most recently.
	/// </summary>
	static ManagerBase Manager { get { return GameManager.GetIns().Manager; } }
	static BCplayer Player(int id) { return (BCplayer)Manager.m_players[id]; }

	/// <summary>
	/// Steps up to seconds * 10 frames (600 for the default 60) and stops early once the condition
	/// holds. If it still fails, the assertion message names the state the manager is stuck in.
	/// </summary>
	static void RunUntil(Func<bool> done, float seconds = 60)
	{
		for (int i = 0; i < seconds * 10 && !done(); i++) Engine.Frame();
		Assert.True(done(), "still in " + Manager.gameState);
	}

	static void RunUntil(ManagerBase.State state) { RunUntil(() => Manager.gameState == state); }

	/// <summary>
	/// The style is chosen in the title scene before the table loads. Styles ordered at or after
	/// Combo1 load the combo scene, and all others load the common one.
	/// </summary>
	static void Table(GameStyleDataAsset.Style style)
	{
		Load("title");
		UserData.GameStyle = style;
		Load(style >= GameStyleDataAsset.Style.Combo1 ? "playcombo" : "playcommon");
	}

	/// <summary>
	/// Only cards under Table/poker that allow selection are counted, so other players' cards and
	/// undealt cards are left out.
	/// </summary>
	static System.Collections.Generic.List<BCcard> OwnCards()
	{
		System.Collections.Generic.List<BCcard> own = new System.Collections.Generic.List<BCcard>();
		Transform poker = Commands.Find("Table/poker").transform;
		for (int i = 0; i < poker.childCount; i++)
		{
			BCcard c = poker.GetChild(i).GetComponent<BCcard>();
			if (c != null && c.CanSel) own.Add(c);
		}
		return own;
	}

	/// <summary>
	/// Maps a result's enum value to its payout multiplier. For example, 10 gives 4, 12 gives 6 and
	/// 13 or more gives 8. Values below 6 give 1.
	/// </summary>
	static int Odds(BCplayer.BullResult r)
	{
		int i = (int)r;
		return i >= 13 ? 8 : i >= 11 ? 6 : i == 10 ? 4 : i >= 8 ? 3 : i >= 6 ? 2 : 1;
	}

	[Fact]
	public void NormalRoundBidsWagersDealsPlaysAndSettlesByTheResultOdds()
	{
		UnityEngine.Random.seed = 3;
		Table(GameStyleDataAsset.Style.Normal1);
		Assert.Equal("500", Manager.m_playerMoney.text);
		Tap("Table/startup/start");
		Assert.Equal("Round 1", Text("Table/round"));
		RunUntil(ManagerBase.State.Banker);
		Tap("Table/banker/BankerNo");
		RunUntil(() => Manager.gameState >= ManagerBase.State.Wager);
		// The wager panel is tapped only when it is shown, so the round still goes on when it
		// stays hidden.
		if (Active("Table/wager")) Tap("Table/wager/Wager20");
		RunUntil(ManagerBase.State.ChangeCard);
		Assert.Equal("zhuang", Get<UISprite>("Player" + UserData.CurBanker + "/banker").spriteName);
		Assert.Equal(5, OwnCards().Count);
		Tap("Table/changeCard/ChangeCardNo");
		RunUntil(ManagerBase.State.Inplay);
		Tap("Table/bull/BullNull");
		RunUntil(ManagerBase.State.ResultShow);
		// Balances are taken at ResultShow, before ResultProcess moves any chips, so each expected
		// change is measured from that point.
		int amount = UserData.PlayerAmount, banker = UserData.CurBanker;
		int[] before = new int[amount];
		for (int i = 0; i < amount; i++) before[i] = Player(i).Money;
		RunUntil(ManagerBase.State.ResultProcess);
		BCplayer b = Player(banker);
		int bankerGain = 0;
		for (int i = 0; i < amount; i++)
		{
			if (i == banker) continue;
			BCplayer p = Player(i);
			// A player that beats the banker (result 1) wins bet × table odds × its own hand
			// multiplier. Otherwise it loses the same amount scaled by the banker's multiplier.
			// For example, a bet of 20 at table odds 1 with a result worth 10 gives +80.
			int change = Manager.CompToBanker(i) == 1 ? p.BetMoney * UserData.CurOdds * Odds(p.CardResult) : -p.BetMoney * UserData.CurOdds * Odds(b.CardResult);
			Assert.Equal(before[i] + change, p.Money);
			// The banker's gain is the negated sum of every player's change, so the round is
			// checked to be zero-sum.
			bankerGain -= change;
		}
		Assert.Equal(before[banker] + bankerGain, b.Money);
		Assert.True(Logged("sound VO_" + Player(1).CardResult + " 1"));
		RunUntil(ManagerBase.State.Banker);
		NoErrors();
	}

	[Fact]
	public void FullTreasureBoxTappedPaysIntoTheChips()
	{
		Table(GameStyleDataAsset.Style.Normal1);
		// A quarter-full box shows the sprite, but tapping it must leave the 500 chips unchanged.
		Manager.UpdaateTreasure(UserData.MaxTreasureBox / 4, true);
		Assert.Equal("jiang", Get<UISprite>("Table/treasure/win").spriteName);
		Tap("Table/treasure/TreasureBox");
		Assert.Equal(500, Player(0).Money);
		// A full box pays MaxTreasureBox into the chips after the delay and resets its counter
		// label to 0.
		Manager.UpdaateTreasure(UserData.MaxTreasureBox);
		Assert.Equal(1f, Manager.m_treasure.fillAmount);
		Tap("Table/treasure/TreasureBox");
		Engine.Run(2);
		Assert.Equal(500 + UserData.MaxTreasureBox, Player(0).Money);
		Assert.Equal("0", Text("Table/treasure/m"));
		NoErrors();
	}

	[Fact]
	public void MenuPausesOpensPanelsAndQuitsBeforeARoundWithTheChips()
	{
		Table(GameStyleDataAsset.Style.Normal1);
		BC_Saver.setMoney(1500);
		// Escape sets the time scale to 0 and shows the menu. Opening the help panel sets it back
		// to 1.
		Engine.PressKey(KeyCode.Escape);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Active("Table/menu"));
		Tap("Table/menu/HelpCard");
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Active("Table/helpCard"));
		Tap("Table/helpCard/Back");
		Assert.False(Active("Table/helpCard"));
		Tap("Player1/NpcInfo");
		Assert.Equal(GameManager.GetIns().GetBeautyData(Player(1).BeautyID).m_name, Text("Player1/info/name"));
		Engine.Run(3);
		Assert.False(Active("Player1/info"));
		Tap("Table/menu/Quit");
		Assert.Equal("select", Application.loadedLevelName);
		// Quitting before a round starts adds the full 500 table chips to the 1500 saved balance.
		Assert.Equal(2000, BC_Saver.getMoney());
		NoErrors();
	}

	[Fact]
	public void QuitMidRoundAsksThenReturnsHalfTheChips()
	{
		Table(GameStyleDataAsset.Style.Normal1);
		BC_Saver.setMoney(0);
		Tap("Table/startup/start");
		Tap("Table/Setup");
		Tap("Table/menu/Quit");
		Assert.Equal(Bt_FrameSelect.EType.ForceQuitGame, UserData.CurSelectFunc);
		Assert.Equal(0f, Time.timeScale);
		Tap("Table/frame/BT_YES");
		Assert.Equal("select", Application.loadedLevelName);
		// Confirming a mid-round quit saves only half of the 500 chips, so 250 on a zero balance.
		Assert.Equal(250, BC_Saver.getMoney());
		NoErrors();
	}

	[Fact]
	public void BankruptPlayerContinuesForYuanbaoOrIsOfferedThePaidRefill()
	{
		Table(GameStyleDataAsset.Style.Normal1);
		Player(0).Money = 0;
		// Starting ResultProcess with zero chips brings up the continue panel without playing a
		// round.
		Manager.StartCoroutine(Manager.EnterState(ManagerBase.State.ResultProcess));
		Engine.Run(5);
		Assert.True(Active("Table/continue"));
		// The panel shows a cost of 2, and after confirming, the yuanbao balance is 3 and the
		// chips are back to 500.
		Assert.Equal("2", Text("Table/continue/Label_consume"));
		Tap("Table/continue/BT_YES");
		Assert.Equal(3, BC_Saver.getYuanbao());
		Assert.Equal(500, Player(0).Money);

		// With 1 yuanbao, below the cost of 2, confirming leads to the shop prompt and then the
		// paid refill. The store reports it unpaid, so the chips stay at 0.
		BC_Saver.setYuanbao(1);
		Player(0).Money = 0;
		Manager.StartCoroutine(Manager.EnterState(ManagerBase.State.ResultProcess));
		Engine.Run(5);
		Tap("Table/continue/BT_YES");
		Assert.Equal(Bt_FrameSelect.EType.ContinueGameByShop, UserData.CurSelectFunc);
		Tap("Table/frame/BT_YES");
		Assert.Equal(Bt_FrameSelect.EType.Milavia_TwoYuanContinue, UserData.CurSelectFunc);
		Tap("Table/frame/BT_YES");
		Assert.True(Logged("store: unpaid"));
		Assert.Equal(0, Player(0).Money);

		Player(0).Money = 0;
		Manager.StartCoroutine(Manager.EnterState(ManagerBase.State.ResultProcess));
		Engine.Run(5);
		Tap("Table/continue/BT_NO");
		Assert.Equal("select", Application.loadedLevelName);
		NoErrors();
	}

	[Fact]
	public void ComboHandCountsTheStreakAndDealsTheNext()
	{
		UnityEngine.Random.seed = 5;
		Table(GameStyleDataAsset.Style.Combo1);
		Assert.Equal(2, UserData.PlayerAmount);
		RunUntil(ManagerBase.State.ChangeCard);
		Assert.Equal(5, OwnCards().Count);
		Tap("Table/changeCard/ChangeCardYes");
		RunUntil(ManagerBase.State.Inplay);
		Tap("Table/bull/BullNull");
		RunUntil(ManagerBase.State.ResultShow);
		int streak = Manager.CompToBanker(0);
		RunUntil(ManagerBase.State.Ready);
		Assert.Equal(streak, UserData.ComboCount);
		Assert.Equal(streak == 1, Active("Table/combo/c1"));
		RunUntil(ManagerBase.State.Deal);
		Assert.Equal(2, Manager.AutoStartCount);
		RunUntil(ManagerBase.State.ChangeCard);
		Assert.Equal(5, OwnCards().Count);
		NoErrors();
	}

	[Theory]
	[InlineData(3, false)]
	[InlineData(9, false)]
	[InlineData(9, true)]
	public void ComboBonusesPayAndTheNinthWinsTheBeauty(int combo, bool owned)
	{
		Table(GameStyleDataAsset.Style.Combo1);
		BC_Saver.setMoney(0);
		int beauty = Player(1).BeautyID;
		if (owned) BC_Saver.UnLockedBeauty(beauty);
		// The combo count is preset so that result processing pays the streak bonus without
		// playing hands.
		UserData.ComboCount = combo;
		Manager.StartCoroutine(Manager.EnterState(ManagerBase.State.ResultProcess));
		Engine.Run(7);
		GameStyleDataAsset.Data style = GameManager.GetIns().GetGameStyleData(GameStyleDataAsset.Style.Combo1);
		// A streak of 3 pays the first entry of the style's C3 bonus into a zero balance. A streak
		// of 9 unlocks the opponent's beauty and returns to the select scene. If that beauty was
		// already unlocked, its cost is paid in chips instead.
		if (combo == 3) Assert.Equal(style.m_bonusC3.m_list[0].m_val, BC_Saver.getMoney());
		else
		{
			Assert.Equal(1, BC_Saver.isUnLockedBeauty(beauty));
			Assert.Equal(owned ? GameManager.GetIns().GetBeautyData(beauty).m_cost : 0, BC_Saver.getMoney());
			Assert.Equal("select", Application.loadedLevelName);
		}
		NoErrors();
	}

	[Fact]
	public void BeatenBeautiesLeaveWithTheirBonusAndTheLastOneWinsTheTable()
	{
		Table(GameStyleDataAsset.Style.Normal1);
		// Expected savings start at 2000 plus the 500 table chips. Each beaten opponent's money
		// bonuses are added to that.
		int expected = 2000 + 500;
		for (int i = 1; i < UserData.PlayerAmount; i++)
		{
			foreach (BonusData.Data d in GameManager.GetIns().GetBounsData(Player(i).BounsID).m_bonus.m_list)
				if (d.m_typeBouns == TypeBonus.Money) expected += d.m_val;
			Player(i).Money = 0;
		}
		// Clearing the table also pays the first C9 bonus value once for each player slot in
		// CurPlayerMax.
		expected += GameManager.GetIns().GetGameStyleData(GameStyleDataAsset.Style.Normal1).m_bonusC9.m_list[0].m_val * UserData.CurPlayerMax;
		Manager.StartCoroutine(Manager.EnterState(ManagerBase.State.ResultProcess));
		Engine.Run(4);
		Assert.Equal("js1_title1", Get<UISprite>("Table/result/ctitle").spriteName);
		Engine.Run(30);
		Assert.Equal("select", Application.loadedLevelName);
		Assert.Equal(expected, BC_Saver.getMoney());
		NoErrors();
	}

	[Fact]
	public void ChangeCardHintAndGivingUpABull()
	{
		UnityEngine.Random.seed = 1;
		Table(GameStyleDataAsset.Style.Normal2);
		Tap("Table/startup/start");
		RunUntil(ManagerBase.State.Banker);
		Tap("Table/banker/BankerYes");
		RunUntil(ManagerBase.State.ChangeCard);
		Assert.Equal("1", Text("Table/changeCard/tip/need"));
		// Index PlayerAmount * 5 is the first card after every dealt hand, which is the card a
		// change should bring into the player's hand.
		BCcard spare = Commands.Find("Table/poker").transform.GetChild(UserData.PlayerAmount * 5).GetComponent<BCcard>();
		Tap("Table/changeCard/ChangeCardYes");
		// The tip asks for 1, and the change lowers the yuanbao balance to 4.
		Assert.Equal(4, BC_Saver.getYuanbao());
		Assert.Contains(spare, OwnCards());
		RunUntil(ManagerBase.State.Inplay);
		Tap("Table/bull/BullHint");
		// A hint uses one card tip, leaving 9 in the save and on the label, and raises 3 cards.
		Assert.Equal(9, BC_Saver.getCardTip());
		Assert.Equal("9", Manager.m_playerTip.text);
		Assert.Equal(3, Manager.PopCardsCount);
		Tap("Table/bull/BullNull");
		// Choosing no bull while cards are raised asks for confirmation first, and confirming
		// leaves the result at Bull0.
		Assert.Equal(Bt_FrameSelect.EType.SelBullNull, UserData.CurSelectFunc);
		Tap("Table/frame/BT_YES");
		RunUntil(ManagerBase.State.ResultShow);
		Assert.Equal(BCplayer.BullResult.Bull0, Player(0).CardResult);

		// With zero yuanbao, the change in the next round offers a purchase instead. The unpaid
		// store result leaves the balance at 0.
		BC_Saver.setYuanbao(0);
		RunUntil(ManagerBase.State.ChangeCard);
		Assert.Equal(5, OwnCards().Count);
		Assert.Equal(new[] { 1, 10 }, new[] { UserData.CurBanker, Player(0).BetMoney });
		Tap("Table/changeCard/ChangeCardYes");
		Assert.Equal(Bt_FrameSelect.EType.Milavia_FiveYuanBuyYuanBaoAndChangeCard, UserData.CurSelectFunc);
		Tap("Table/frame/BT_YES");
		Assert.True(Logged("store: unpaid"));
		Assert.Equal(0, BC_Saver.getYuanbao());
		NoErrors();
	}
}
