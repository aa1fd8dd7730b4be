/*
 * Runs one seat at a card table through the rounds that the manager announces. ChangeState resets
 * the seat on Ready and starts coroutines for betting, showing cards and settling money. Seat 0 is
 * the local player, and its ID is read from the object name in Awake; other seats bet and bid for
 * banker at random. DealCard and ChangeCard fill the five-card list that CheckResult,
 * CheckPlayerCard, Hint and GetBigPoint read. ShowWagerResult settles against the seat in
 * UserData.CurBanker, moving Money between both sides and keeping a running total in
 * UserData.CurBankerGetMoney.
 */
#region Using Directives

using System.Collections;
using System.Collections.Generic;
using UnityEngine;

#endregion

public class BCplayer : MonoBehaviour
{
	#region Public Fields

	#region Enum Types

	/// <summary>
	/// Bull0 to Bull10 are numbered 0 to 10, so a remainder r casts straight to (BullResult)r.
	/// Silver is 11, Gold 12, Bomb 13 and FiveSmall 14. getResultOdds and the "bull" sprite name
	/// use these integers, so the order must not change.
	/// </summary>
	public enum BullResult
	{
		Bull0,
		Bull1,
		Bull2,
		Bull3,
		Bull4,
		Bull5,
		Bull6,
		Bull7,
		Bull8,
		Bull9,
		Bull10,
		Silver,
		Gold,
		Bomb,
		FiveSmall
	}

	/// <summary>
	/// A three-way command used by WantedBanker and UserData.PlayerBullCtrl: None leaves the choice
	/// to the code, while Yes and No force it.
	/// </summary>
	public enum PlayerCtrl
	{
		None,
		Yes,
		No
	}

	#endregion

	#endregion

	#region Private Methods

	/// <summary>
	/// comboCount is the local player's new streak. 0 means a loss, and combofail plays only when a
	/// streak of 3 or more was broken. 3, 6 and 9 change the music, and any other positive count
	/// plays combo1win.
	/// </summary>
	private void playResultSound(int comboCount)
	{
		switch (comboCount)
		{
		case 0:
			if (comboCount == 0 && UserData.ComboCount >= 3)
			{
				SoundManager.GetIns().PlayMusic(null);
				SoundManager.GetIns().PlaySound(SoundType.combofail);
			}
			break;
		default:
			SoundManager.GetIns().PlaySound(SoundType.combo1win);
			break;
		case 3:
			SoundManager.GetIns().PlayMusic(MusicType.combo3);
			break;
		case 6:
			SoundManager.GetIns().PlayMusic(MusicType.combo6);
			break;
		case 9:
			SoundManager.GetIns().PlayMusic(null);
			SoundManager.GetIns().PlaySound(SoundType.win);
			break;
		}
		// The count is stored after the switch because case 0 has to read the old streak first.
		UserData.ComboCount = comboCount;
		GameManager.GetIns().Manager.SetComboPoint();
	}

	#endregion

	#region Private Fields

	/// <summary>
	/// This is the cap for Money. It stays 0 until AddPlayer sets it, so any Money assigned before
	/// that is clamped to 0.
	/// </summary>
	private int m_maxMoney;

	private int m_ownMoney;

	/// <summary>
	/// Holds BCcard objects in deal order. CheckResult, CheckPlayerCard and GetBigPoint index 0 to
	/// 4, so they need all five cards dealt.
	/// </summary>
	private ArrayList m_cards = new ArrayList();

	private bool m_isDealer;

	private Transform m_trans;

	#endregion

	#region Awake Method

	private void Awake()
	{
		this.m_trans = base.transform;
		// The ID is the rest of the GameObject name after its first six characters. For example, a
		// six-character prefix followed by "3" gives ID 3. int.Parse throws if that rest is not a
		// number.
		this.ID = int.Parse(base.name.Remove(0, 6));
	}

	#endregion

	#region Public Properties

	public int BeautyID { get; set; }

	public int DelaytimeShowcard { get; set; }

	public bool CardShowed { get; private set; }

	public int BounsID { get; private set; }

	public int ID { get; private set; }

	public int BetMoney { get; private set; }

	public BullResult CardResult { get; set; }

	public bool BankerWanted { get; private set; }

	/// <summary>
	/// The setter clamps to the range 0 to m_maxMoney. With a cap of 1000, assigning 1200 stores
	/// 1000 and assigning -50 stores 0. Seat 0 writes to the manager's shared label; other seats
	/// write to their own "money" child.
	/// </summary>
	public int Money
	{
		get
		{
			return this.m_ownMoney;
		}
		set
		{
			this.m_ownMoney = value;
			if (this.m_ownMoney <= 0)
			{
				this.m_ownMoney = 0;
			}
			else if (this.m_ownMoney > this.m_maxMoney)
			{
				this.m_ownMoney = this.m_maxMoney;
			}
			if (this.ID != 0)
			{
				this.m_trans.FindChild("money").GetComponent<UILabel>().text = this.m_ownMoney.ToString();
			}
			else
			{
				UILabel playerMoney = GameManager.GetIns().Manager.m_playerMoney;
				if (playerMoney != null)
				{
					playerMoney.text = this.m_ownMoney.ToString();
				}
			}
		}
	}

	#endregion

	#region Public Methods

	/// <summary>
	/// This is the callback that AddPlayer registers. Ready clears the round's flags and overlays
	/// and empties the card list, so the next DealCard starts again at slot 0.
	/// </summary>
	public void ChangeState(ManagerBase.State state, params object[] list)
	{
		switch (state)
		{
		case ManagerBase.State.Ready:
			this.BankerWanted = false;
			this.CardShowed = false;
			this.DelaytimeShowcard = 0;
			this.m_trans.FindChild("result").gameObject.SetActive(false);
			this.m_trans.FindChild("banker").gameObject.SetActive(false);
			this.m_trans.FindChild("win").gameObject.SetActive(false);
			this.m_trans.FindChild("bet").gameObject.SetActive(false);
			this.m_trans.FindChild("moneyChange").gameObject.SetActive(false);
			this.m_trans.FindChild("banker").GetComponent<UISprite>().spriteName = "zhuang";
			this.m_cards.Clear();
			break;
		case ManagerBase.State.Start:
			break;
		case ManagerBase.State.Banker:
			// Only seats other than 0 bid for banker automatically here.
			if (this.ID != 0)
			{
				this.WantedBanker(PlayerCtrl.None);
			}
			break;
		case ManagerBase.State.WagerDecide:
			base.StartCoroutine("ShowWager");
			break;
		case ManagerBase.State.Deal:
			break;
		case ManagerBase.State.Inplay:
			// Other seats reveal their cards as soon as play starts, while seat 0 reveals only in
			// Result, after its own choice.
			if (this.ID != 0)
			{
				base.StartCoroutine("ShowCard");
			}
			break;
		case ManagerBase.State.Result:
			if (this.ID == 0)
			{
				base.StartCoroutine("ShowCard");
			}
			break;
		case ManagerBase.State.ResultShow:
			base.StartCoroutine("ShowWagerResult");
			break;
		}
	}

	/// <summary>
	/// A seat that is not the banker shows a win or loss badge, and pays the banker only when it
	/// loses. The banker seat pays every winning seat, shows its net change, then moves the manager
	/// to ResultProcess, so the banker's coroutine is the one that ends the round.
	/// </summary>
	private IEnumerator ShowWagerResult()
	{
		yield return null;
		if (UserData.CurBanker != this.ID)
		{
			Vector3 betPos = this.m_trans.FindChild("banker").position;
			Vector3 bankerPos = ((BCplayer)GameManager.GetIns().Manager.m_players[UserData.CurBanker]).transform.FindChild("icon").position;
			this.m_trans.FindChild("win").gameObject.SetActive(true);
			// CompToBanker returning 1 counts as a win; any other value counts as a loss.
			bool isWin = GameManager.GetIns().Manager.CompToBanker(this.ID) == 1;
			if (isWin)
			{
				this.m_trans.FindChild("win").GetComponent<UISprite>().spriteName = "sheng";
				this.m_trans.FindChild("win").animation.Play();
				if (this.ID == 0)
				{
					this.playResultSound(UserData.ComboCount + 1);
				}
			}
			else
			{
				this.m_trans.FindChild("win").GetComponent<UISprite>().spriteName = "fu";
				this.m_trans.FindChild("win").animation.Play();
				if (this.ID == 0)
				{
					this.playResultSound(0);
				}
				yield return new WaitForSeconds(1f);
				GameManager.GetIns().Manager.StartCoroutine(GameManager.GetIns().Manager.setupWager(this.ID, this.BetMoney, betPos, bankerPos, true));
				// The loss is the bet times UserData.CurOdds times the odds of the banker's hand.
				// For example, a bet of 20 at CurOdds 2 against a banker Bull8 (odds 3) loses 120.
				int loseMoney = BetMoney * UserData.CurOdds * this.getResultOdds((int)GameManager.GetIns().Manager.GetBankerResult());
				if (loseMoney != 0)
				{
					UILabel moneyChange = this.m_trans.FindChild("moneyChange").GetComponent<UILabel>();
					moneyChange.gameObject.SetActive(true);
					moneyChange.text = "-" + loseMoney;
					moneyChange.color = Color.green;
					moneyChange.animation.Play();
					// Both Money setters clamp, so the coins actually moved can differ from
					// loseMoney, while CurBankerGetMoney always records the full figure.
					this.Money -= loseMoney;
					((BCplayer)GameManager.GetIns().Manager.m_players[UserData.CurBanker]).Money += loseMoney;
					UserData.CurBankerGetMoney += loseMoney;
					this.m_trans.FindChild("bet").GetComponent<UILabel>().text = loseMoney.ToString();
				}
			}
		}
		else
		{
			// The banker waits 2 seconds, longer than the losing seats' 1-second wait, so their
			// payments are already in CurBankerGetMoney before the net change is shown.
			yield return new WaitForSeconds(2f);
			Vector3 bankerPos = ((BCplayer)GameManager.GetIns().Manager.m_players[UserData.CurBanker]).transform.FindChild("icon").position;
			int defeatCount = 0;
			for (int i = 0; i < UserData.PlayerAmount; i++)
			{
				BCplayer player = (BCplayer)GameManager.GetIns().Manager.m_players[(int)GameManager.GetIns().Manager.m_playersID[i]];
				if (player.ID != this.ID)
				{
					bool isWin = GameManager.GetIns().Manager.CompToBanker(player.ID) == 1;
					if (isWin)
					{
						GameManager.GetIns().Manager.StartCoroutine(GameManager.GetIns().Manager.setupWager(this.ID, player.BetMoney, bankerPos, player.transform.FindChild("icon").position, true));
						// A winning seat is paid at the odds of its own hand. For example, a bet
						// of 50 at CurOdds 1 with a Bomb (odds 8) gets 400.
						int winMoney = player.BetMoney * UserData.CurOdds * this.getResultOdds((int)player.CardResult);
						if (player.ID == 0)
						{
							GameManager.GetIns().Manager.UpdaateTreasure(UserData.CurOdds * getResultOdds((int)player.CardResult) * 10, false);
						}
						if (winMoney != 0)
						{
							UILabel moneyChange = player.transform.FindChild("moneyChange").GetComponent<UILabel>();
							moneyChange.gameObject.SetActive(true);
							moneyChange.text = "+" + winMoney;
							moneyChange.color = Color.red;
							moneyChange.animation.Play();
							player.Money += winMoney;
							((BCplayer)GameManager.GetIns().Manager.m_players[UserData.CurBanker]).Money -= winMoney;
							UserData.CurBankerGetMoney -= winMoney;
							player.transform.FindChild("bet").GetComponent<UILabel>().text = winMoney.ToString();
						}
					}
					else
					{
						defeatCount++;
					}
				}
			}
			// When the local player is banker and ends ahead, the treasure grows by CurOdds × own
			// odds × 10 for each defeated seat. winSlam plays instead of combo1win when
			// ComparePlayerResult returns PlayerAmount.
			if (this.ID == 0 && UserData.CurBankerGetMoney > 0)
			{
				GameManager.GetIns().Manager.UpdaateTreasure(UserData.CurOdds * this.getResultOdds((int)this.CardResult) * 10 * defeatCount, false);
				if (GameManager.GetIns().Manager.ComparePlayerResult() == UserData.PlayerAmount)
				{
					SoundManager.GetIns().PlaySound(SoundType.winSlam);
				}
				else
				{
					SoundManager.GetIns().PlaySound(SoundType.combo1win);
				}
				this.playResultSound(UserData.ComboCount + 1);
			}
			if (UserData.CurBankerGetMoney != 0)
			{
				UILabel moneyChange = this.m_trans.FindChild("moneyChange").GetComponent<UILabel>();
				moneyChange.gameObject.SetActive(true);
				// Only positive totals get a "+" prefix, because a negative number already prints
				// its own minus sign.
				moneyChange.text = (UserData.CurBankerGetMoney > 0 ? "+" : string.Empty) + UserData.CurBankerGetMoney;
				moneyChange.color = UserData.CurBankerGetMoney > 0 ? Color.red : Color.green;
				moneyChange.animation.Play();
			}
			// With Bull10 or better the banker's winnings are kept, so a positive
			// CurBankerGetMoney lets WantedBanker keep this seat as banker next round.
			if (this.CardResult < BullResult.Bull10)
			{
				UserData.CurBankerGetMoney = 0;
			}
			yield return new WaitForSeconds(2f);
			GameManager.GetIns().Manager.StartCoroutine(GameManager.GetIns().Manager.EnterState(ManagerBase.State.ResultProcess));
		}
	}

	/// <summary>
	/// Maps a result to its multiplier: 0–5 give 1, 6–7 give 2, 8–9 give 3, Bull10 gives 4, Silver
	/// and Gold give 6, Bomb and FiveSmall give 8. Any other value gives 1.
	/// </summary>
	private int getResultOdds(int result)
	{
		int odds = 1;
		if (result > 5 && result < 8)
		{
			odds = 2;
		}
		else if (result > 7 && result < 10)
		{
			odds = 3;
		}
		else if (result == 10)
		{
			odds = 4;
		}
		else if (result == 11 || result == 12)
		{
			odds = 6;
		}
		else if (result == 13 || result == 14)
		{
			odds = 8;
		}
		return odds;
	}

	/// <summary>
	/// The banker places no bet. The integer Random.Range(0, 3) returns 0, 1 or 2, so other seats
	/// bet 10, 20 or 50 with equal chance.
	/// </summary>
	private IEnumerator ShowWager()
	{
		yield return null;
		if (this.ID != UserData.CurBanker)
		{
			if (this.ID != 0)
			{
				this.BetMoney = UnityEngine.Random.Range(0, 3);
				if (this.BetMoney == 0)
				{
					this.BetMoney = 10;
				}
				else if (this.BetMoney == 1)
				{
					this.BetMoney = 20;
				}
				else
				{
					this.BetMoney = 50;
				}
			}
			else
			{
				this.BetMoney = UserData.CurWager;
			}
			GameManager.GetIns().Manager.StartCoroutine(GameManager.GetIns().Manager.setupWager(this.ID, this.BetMoney, this.m_trans.FindChild("icon").position, this.m_trans.FindChild("banker").position, false));
			yield return new WaitForSeconds(1f);
			this.m_trans.FindChild("bet").gameObject.SetActive(true);
			this.m_trans.FindChild("bet").GetComponent<UILabel>().text = "x" + this.BetMoney;
		}
	}

	private void setResultLable()
	{
		// The sprite name comes from the enum's integer. For example, Gold (12) gives "bull12".
		this.m_trans.FindChild("result").FindChild("Background").GetComponent<UISprite>().spriteName = "bull" + (int)this.CardResult;
	}

	private IEnumerator ShowCard()
	{
		yield return null;
		// The post-decrement waits once per unit: a value of 2 waits 2 seconds and leaves the
		// property at -1 until Ready resets it to 0.
		while (this.DelaytimeShowcard-- > 0)
		{
			yield return new WaitForSeconds(1f);
		}
		SoundManager.GetIns().PlaySound(SoundType.showpoker);
		this.CardShowed = true;
		int bullX = -1;
		int bullY = -1;
		if (this.ID != 0)
		{
			// Other seats compute their hand here. Seat 0 keeps the CardResult it already has
			// unless PlayerBullCtrl is No, which forces Bull0.
			CardResult = CheckResult(ref bullX, ref bullY);
			this.setResultLable();
		}
		else
		{
			switch (UserData.PlayerBullCtrl)
			{
			case PlayerCtrl.None:
				this.setResultLable();
				break;
			case PlayerCtrl.Yes:
				this.setResultLable();
				break;
			case PlayerCtrl.No:
				CardResult = BullResult.Bull0;
				this.setResultLable();
				break;
			}
		}
		for (int i = 0; i < m_cards.Count; i++)
		{
			((BCcard)m_cards[i]).ShowResult(this.ID == 0);
		}
		yield return new WaitForSeconds(1f);
		this.m_trans.FindChild("result").gameObject.SetActive(true);
		
		// The voice clip path comes from the enum name, for example "Sound/voice/VO_Bull7".
		SoundManager.GetIns().PlaySound("Sound/voice/VO_" + CardResult.ToString());
	}

	/// <summary>
	/// With None, a current banker that is ahead always wants the seat and sets BankerHasDecided;
	/// every other seat gets a coin flip, since Range(0, 2) returns 0 or 1. Each call that wants
	/// the seat adds one to BankerWantedAmount, so calling twice in a round counts twice.
	/// </summary>
	public void WantedBanker(PlayerCtrl cmd)
	{
		bool wanted = false;
		switch (cmd)
		{
		case PlayerCtrl.None:
			if (UserData.CurBankerGetMoney > 0 && UserData.CurBanker == this.ID)
			{
				UserData.BankerHasDecided = true;
				wanted = true;
			}
			else
			{
				wanted = UnityEngine.Random.Range(0, 2) == 1;
			}
			break;
		case PlayerCtrl.Yes:
			if (UserData.CurBankerGetMoney > 0 && UserData.CurBanker == this.ID)
			{
				UserData.BankerHasDecided = true;
			}
			wanted = true;
			break;
		case PlayerCtrl.No:
			wanted = false;
			break;
		}
		if (wanted)
		{
			this.m_trans.FindChild("banker").gameObject.SetActive(true);
			this.m_trans.FindChild("banker").GetComponent<UISprite>().spriteName = "qiangzhuang";
			this.BankerWanted = true;
			UserData.BankerWantedAmount++;
			this.m_trans.FindChild("banker").animation.Play("bankerFlip");
		}
		else
		{
			this.BankerWanted = false;
		}
	}

	/// <summary>
	/// point is a card's rank and score is its counted value. Checks run in this order: four of a
	/// kind (Bomb), total score under 10 (FiveSmall), total score of exactly 50 (Gold or Silver),
	/// then a three-card group summing to a multiple of 10. x and y must be -1 on entry, and they
	/// come back holding the two leftover card indices.
	/// </summary>
	public BullResult CheckResult(ref int x, ref int y)
	{
		CardResult = BullResult.Bull0;
		int[] point = new int[5];
		int scoreAdd = 0;
		for (int i = 0; i < 5; i++)
		{
			point[i] = ((BCcard)this.m_cards[i]).point;
			scoreAdd += ((BCcard)this.m_cards[i]).score;
		}
		// A bubble sort puts the ranks in ascending order, so four equal ranks must fill either
		// slots 0–3 or slots 1–4.
		for (int i = 0; i < 4; i++)
		{
			for (int j = 0; j < 4 - i; j++)
			{
				if (point[j] > point[j + 1])
				{
					int temp = point[j + 1];
					point[j + 1] = point[j];
					point[j] = temp;
				}
			}
		}
		int diffPointCount = 0;
		int bigPointCount = 0;
		for (int i = 0; i < 5; i++)
		{
			if (i < 4 && point[i] != point[i + 1])
			{
				diffPointCount++;
			}
			if (point[i] > 10)
			{
				bigPointCount++;
			}
		}
		// Ranks 3,3,3,3,9 have only one change between neighbours, and point[0] equals point[3],
		// so the hand is a Bomb.
		if ((diffPointCount <= 1 && point[0] == point[3]) || (diffPointCount <= 1 && point[1] == point[4]))
		{
			CardResult = BullResult.Bomb;
		}
		else if (scoreAdd < 10)
		{
			CardResult = BullResult.FiveSmall;
		}
		else if (scoreAdd == 50)
		{
			// All five ranks above 10 give Gold; at least one gives Silver.
			if (bigPointCount == 5)
			{
				CardResult = BullResult.Gold;
			}
			else if (bigPointCount >= 1)
			{
				CardResult = BullResult.Silver;
			}
		}
		else
		{
			for (int i = 0; i < 5; i++)
			{
				point[i] = ((BCcard)this.m_cards[i]).score;
			}
			for (int i = 0; i < 3; i++)
			{
				for (int j = (i + 1); j < 4; j++)
				{
					for (int k = (j + 1); k < 5; k++)
					{
						// The first triple in i<j<k order wins. For example, scores 3,7,10,4,5
						// take the triple 3+7+10=20, and the leftover 4+5=9 gives Bull9. If no
						// triple qualifies, the result stays Bull0.
						if ((point[i] + point[j] + point[k]) % 10 == 0)
						{
							// Only seats other than 0 get their triple marked, so the player's own
							// selection is not changed.
							if (this.ID != 0)
							{
								((BCcard)m_cards[i]).Selected = true;
								((BCcard)m_cards[j]).Selected = true;
								((BCcard)m_cards[k]).Selected = true;
							}
							for (int h = 0; h < 5; h++)
							{
								if (h != i && h != j && h != k)
								{
									if (x == -1)
									{
										x = h;
									}
									else
									{
										y = h;
										// A leftover sum that is a multiple of 10 counts as
										// Bull10, not Bull0. For example, 6+4 gives Bull10.
										int r = (point[x] + point[y]) % 10;
										if (r == 0)
										{
											CardResult = BullResult.Bull10;
										}
										else
										{
											CardResult = (BullResult)r;
										}
									}
								}
							}
							return CardResult;
						}
					}
				}
			}
		}
		return CardResult;
	}

	/// <summary>
	/// For Bull1 to Bull10, this pops the three cards outside x and y, which form the found triple.
	/// For Bull0 it declares no hand and goes to Result. For special hands (above 10) it does
	/// nothing after the reset.
	/// </summary>
	public IEnumerator Hint()
	{
		GameManager.GetIns().Manager.ResetAllCard();
		yield return null;
		int x = -1, y = -1;
		int result = (int)CheckResult(ref x, ref y);
		if (result > 0 && result <= 10)
		{
			UserData.UseHint = true;
			for (int i = 0; i < 5; i++)
			{
				if (i != x && i != y)
				{
					GameManager.GetIns().Manager.PopCard((BCcard)m_cards[i]);
				}
			}
		}
		else if (result == 0)
		{
			UserData.PlayerBullCtrl = PlayerCtrl.No;
			GameManager.GetIns().Manager.StartCoroutine(GameManager.GetIns().Manager.EnterState(ManagerBase.State.Result));
		}
	}

	/// <summary>
	/// Checks the player's own pick: exactly three selected cards whose scores sum to a multiple of
	/// 10. The rest then decide the hand; for example, 10,10,10 selected with 6 and 8 left gives 14
	/// % 10, so Bull4. This never yields a special hand.
	/// </summary>
	public bool CheckPlayerCard()
	{
		int selPoint = 0;
		int remainPoint = 0;
		int selCount = 0;
		for (int i = 0; i < 5; i++)
		{
			if (((BCcard)m_cards[i]).Selected)
			{
				selCount++;
				selPoint += ((BCcard)m_cards[i]).score;
			}
			else
			{
				remainPoint += ((BCcard)m_cards[i]).score;
			}
		}
		if (selCount == 3 && selPoint % 10 == 0)
		{
			remainPoint %= 10;
			CardResult = (BullResult)(remainPoint == 0 ? 10 : remainPoint);
			return true;
		}
		CardResult = BullResult.Bull0;
		return false;
	}

	/// <summary>
	/// Returns the highest rank among the selected cards, or 0 when none are selected.
	/// </summary>
	public int GetBigPoint()
	{
		int point = 0;
		for (int i = 0; i < 5; i++)
		{
			if (((BCcard)m_cards[i]).Selected && ((BCcard)m_cards[i]).point > point)
			{
				point = ((BCcard)m_cards[i]).point;
			}
		}
		return point;
	}

	public void DealCard(BCcard card, bool cansel, int cardPoint)
	{
		this.m_cards.Add(card);
		card.CanSel = cansel;
		// The x offset uses the count after the add: 25 × count − 75 puts the first card at −50
		// and the fifth at +50 from the seat.
		StartCoroutine(card.Setup(cardPoint, new Vector3(m_trans.position.x + 25 * m_cards.Count - 75, m_trans.FindChild("result").position.y, card.transform.position.z)));
	}

	public void ChangeCard(BCcard card, int cardPoint)
	{
		int r = UnityEngine.Random.Range(0, 5);
		((BCcard)m_cards[r]).transform.localPosition = new Vector3(0, 0, 999999);
		this.m_cards.Insert(r, card);
		this.m_cards.RemoveAt(r + 1);
		card.CanSel = true;
		// 25 × r − 50 is the same slot position that DealCard gives card r.
		StartCoroutine(card.Setup(cardPoint, new Vector3(m_trans.position.x + 25 * r - 50, m_trans.FindChild("result").position.y, card.transform.position.z)));
	}

	/// <summary>
	/// Registers ChangeState and this seat with the manager, so AddPlayer must run before the seat
	/// can follow any state. For other seats, Range with end + 1 makes the bonus id pick include
	/// the end id.
	/// </summary>
	public void AddPlayer(int beautyid)
	{
		GameManager.GetIns().Manager.AddChangeState(ChangeState);
		GameManager.GetIns().Manager.m_players.Add(ID, this);
		GameManager.GetIns().Manager.m_playersID.Add(ID);
		gameObject.SetActive(true);
		GameStyleDataAsset.Data gamestyleData = GameManager.GetIns().GetGameStyleData(UserData.GameStyle);
		if (ID == 0)
		{
			// The cap is set before Money so the setter clamps against the new cap and not against
			// 0.
			this.m_maxMoney = gamestyleData.m_imoneyHoldMax;
			this.Money = gamestyleData.m_imoneyInitMax;
		}
		else
		{
			BeautyID = beautyid;
			BounsID = UnityEngine.Random.Range(gamestyleData.m_beautybonusStartId, gamestyleData.m_beautybonusEndId + 1);
			Transform t = m_trans.FindChild("info");
			BounsDataAsset.Data bounsData = GameManager.GetIns().GetBounsData(BounsID);
			// Each bonus entry fills the info label that matches its type; types not listed here
			// are skipped.
			for (int i = 0; i < bounsData.m_bonus.m_list.Length; i++)
			{
				switch (bounsData.m_bonus.m_list[i].m_typeBouns)
				{
				case TypeBonus.Money:
					t.FindChild("money").GetComponent<UILabel>().text = bounsData.m_bonus.m_list[i].m_val.ToString();
					break;
				case TypeBonus.Yuanbao:
					t.FindChild("yuanbao").GetComponent<UILabel>().text = bounsData.m_bonus.m_list[i].m_val.ToString();
					break;
				case TypeBonus.Tip:
					t.FindChild("tip").GetComponent<UILabel>().text = bounsData.m_bonus.m_list[i].m_val.ToString();
					break;
				case TypeBonus.Exp:
					t.FindChild("exp").GetComponent<UILabel>().text = bounsData.m_bonus.m_list[i].m_val.ToString();
					break;
				}
			}
			t.FindChild("name").GetComponent<UILabel>().text = GameManager.GetIns().GetBeautyData(this.BeautyID).m_name;
			m_trans.FindChild("icon").GetComponent<UISprite>().spriteName = "icon" + GameManager.GetIns().GetBeautyData(this.BeautyID).m_id;
			m_maxMoney = bounsData.m_moneyMax;
			Money = bounsData.m_moneyInit;
			t.gameObject.SetActive(false);
		}
	}

	public void RemovePlayer()
	{
		GameManager.GetIns().Manager.DelChangeState(ChangeState);
		GameManager.GetIns().Manager.m_players.Remove(ID);
		GameManager.GetIns().Manager.m_playersID.Remove(ID);
		// AddPlayer does not increment PlayerAmount, but this method decrements it.
		UserData.PlayerAmount--;
		gameObject.SetActive(false);
	}

	#endregion
}
