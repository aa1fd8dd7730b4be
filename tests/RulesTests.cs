/*
 * Checks the card rules on a playcommon table, calling the manager and BCplayer directly rather
 * than tapping. Deal instantiates the Card prefab and passes each card id to a seat's DealCard.
 * Manager reaches whichever manager the current scene made.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The rules the tables rest on: hand evaluation, popping cards, comparing to the banker, the bonus, its level-up and its stars.
public class RulesTests : GameTest
{
	static ManagerBase Manager { get { return GameManager.GetIns().Manager; } }

	public RulesTests()
	{
		Load("title");
		UserData.GameStyle = GameStyleDataAsset.Style.Normal1;
		// GameStyle is set before playcommon is built, so the table is built as a Normal1 one.
		Load("playcommon");
	}

	// Deals the given card ids (rank id/4+1) to a seat, as ManagerMain's deal does; answers the cards in seat order.
	static BCcard[] Deal(int seat, params int[] ids)
	{
		BCplayer p = Seat(seat);
		Object prefab = Resources.Load("Prefabs/Card");
		BCcard[] cards = new BCcard[ids.Length];
		for (int i = 0; i < ids.Length; i++)
		{
			cards[i] = ((GameObject)Object.Instantiate(prefab)).GetComponent<BCcard>();
			p.DealCard(cards[i], seat == 0, ids[i]);
		}
		return cards;
	}

	static BCplayer Seat(int seat) { return (BCplayer)Manager.m_players[seat]; }

	/// <summary>
	/// With rank id/4+1, the Bull7 row is 3, 7, 10, 5, 2: 3+7+10 makes 20, and 5+2 leaves 7. In the
	/// Bull0 row, no three of 2, 2, 3, 4, 7 sum to a multiple of ten.
	/// </summary>
	[Theory]
	[InlineData(BCplayer.BullResult.Bull0, 4, 5, 8, 12, 24)]
	[InlineData(BCplayer.BullResult.Bull7, 8, 24, 36, 16, 4)]
	[InlineData(BCplayer.BullResult.Bull10, 8, 24, 36, 12, 20)]
	[InlineData(BCplayer.BullResult.Silver, 50, 45, 36, 37, 48)]
	[InlineData(BCplayer.BullResult.Gold, 44, 51, 48, 49, 46)]
	[InlineData(BCplayer.BullResult.Bomb, 28, 29, 30, 31, 32)]
	[InlineData(BCplayer.BullResult.FiveSmall, 2, 10, 4, 5, 0)]
	public void CheckResultRatesEachKindOfHand(BCplayer.BullResult expected, params int[] ids)
	{
		int x = -1, y = -1;
		BCcard[] cards = Deal(1, ids);
		// For bull hands, three cards end up selected, and x and y index two of the unselected
		// ones. The range check relies on Bull1 to Bull10 being contiguous in the enum.
		Assert.Equal(expected, Seat(1).CheckResult(ref x, ref y));
		if (expected >= BCplayer.BullResult.Bull1 && expected <= BCplayer.BullResult.Bull10)
		{
			Assert.Equal(3, System.Array.FindAll(cards, c => c.Selected).Length);
			Assert.False(cards[x].Selected || cards[y].Selected);
		}
	}

	[Fact]
	public void PopCardKeepsThreeShowsTheirSumAndChecksTheBull()
	{
		BCcard[] cards = Deal(0, 8, 24, 36, 16, 4);
		BCplayer player = Seat(0);
		// Ranks 3, 7 and 5 make 15, which is no multiple of ten, so the result is Bull0. A fourth
		// pop is refused.
		Assert.True(Manager.PopCard(cards[0]));
		Assert.True(Manager.PopCard(cards[1]));
		Assert.True(Manager.PopCard(cards[3]));
		Assert.Equal("15", Manager.m_UIcalculator.FindChild("amount").GetComponent<UILabel>().text);
		Assert.False(Manager.PopCard(cards[4]));
		Assert.Equal(3, Manager.PopCardsCount);
		Assert.Equal(BCplayer.BullResult.Bull0, player.CardResult);
		// Popping an already popped card takes it back and answers false. Adding the 10 then gives
		// 3+7+10 = 20, which is Bull7 with big point 10.
		Assert.False(Manager.PopCard(cards[3]));
		Assert.True(Manager.PopCard(cards[2]));
		Assert.Equal("20", Manager.m_UIcalculator.FindChild("amount").GetComponent<UILabel>().text);
		Assert.True(player.CheckPlayerCard());
		Assert.Equal(BCplayer.BullResult.Bull7, player.CardResult);
		Assert.Equal(10, player.GetBigPoint());
		Assert.True(Manager.m_UIbull.FindChild("Show").GetComponent<EffectBling>().enabled);
	}

	[Fact]
	public void TiesGoToTheBankerUnlessTheBiggerBullCardWins()
	{
		UserData.CurBanker = 1;
		int x = -1, y = -1;
		BCcard[] cards = Deal(0, 8, 24, 48, 16, 4);
		// The player's ranks are 3, 7, 13, 5, 2 and the banker's are 3, 7, 10, 5, 2. The results
		// are equal, and the larger card is on the player's side.
		Deal(1, 9, 25, 36, 17, 5);
		BCplayer player = Seat(0), banker = Seat(1);
		Manager.PopCard(cards[0]); Manager.PopCard(cards[1]); Manager.PopCard(cards[2]);
		banker.CheckResult(ref x, ref y);
		Assert.Equal(player.CardResult, banker.CardResult);
		Assert.Equal(1, Manager.CompToBanker(0));
		UserData.CurBanker = 0;
		Assert.Equal(0, Manager.CompToBanker(1));
		player.CardResult = banker.CardResult = BCplayer.BullResult.Bull0;
		Assert.Equal(0, Manager.CompToBanker(1));
	}

	[Fact]
	public void BonusExpFillsTheStarsAndLevelsUp()
	{
		LevelDataAsset.data level1 = GameManager.GetIns().GetLevelData(1);
		// Exp is set one short of level 1's threshold, m_levelOdds * m_count. Adding 3 passes it
		// by 2, giving level 2 with 2 exp.
		BC_Saver.setExp(level1.m_levelOdds * level1.m_count - 1);
		BonusData bonus = new BonusData { m_list = new[] { new BonusData.Data { m_typeBouns = TypeBonus.Exp, m_val = 3 } } };
		Manager.StartCoroutine(Manager.ShowBonusResult(ManagerBase.ResultType.ComboBonus, bonus));
		// These asserts follow StartCoroutine straight away, so the save changes before the
		// coroutine first pauses. Engine.Run(5) later lets it finish and place the stars.
		Assert.Equal(2, BC_Saver.getLevel());
		Assert.Equal(2, BC_Saver.getExp());
		Assert.Equal("Lv 2", Manager.m_UIresult.FindChild("normal").FindChild("llv").GetComponent<UILabel>().text);
		BC_Saver.setExp(0);
		bonus.m_list[0].m_val = 1;
		Manager.StartCoroutine(Manager.ShowBonusResult(ManagerBase.ResultType.ComboBonus, bonus));
		Assert.Equal(2, BC_Saver.getLevel());
		Assert.Equal(1, BC_Saver.getExp());
		Engine.Run(5);
		Transform normal = Manager.m_UIresult.FindChild("normal");
		Assert.Equal(GameManager.GetIns().GetLevelData(2).m_count, Enumerable.Range(0, normal.childCount).Count(i => normal.GetChild(i).name.StartsWith("star")));
		NoErrors();
	}
}
