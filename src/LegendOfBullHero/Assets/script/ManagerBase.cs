/*
 * Abstract base for the card-table managers, holding scene UI references, the player table keyed
 * by ID, the dealt cards and the local player's selected cards. Subclasses override EnterState,
 * setupWager, ComparePlayerResult and similar hooks; the base versions do nothing or return 0.
 * Shared routines move the game between states by starting EnterState as a coroutine, either when
 * a countdown ends or after a card change. The remaining helpers drive the card-sum calculator,
 * the combo indicators, the staggered reveal delays and the bonus result panel, which also writes
 * money, yuanbao, tips, experience and level through BC_Saver.
 */
using System;
using System.Collections;
using UnityEngine;

public abstract class ManagerBase : MonoBehaviour
{
	/// <summary>
	/// Passed to EnterState and TimeCountDownEnable to name the state to enter.
	/// </summary>
	public enum State
	{
		Ready,
		Start,
		Banker,
		BankerDecide,
		Wager,
		WagerDecide,
		Deal,
		ChangeCard,
		Inplay,
		Result,
		ResultShow,
		ResultProcess
	}

	/// <summary>
	/// Selects the title and background sprites in ShowBonusResult; only WinBonus scales rewards
	/// and can switch to the "final" panel.
	/// </summary>
	public enum ResultType
	{
		DefeatBeauty,
		WinBonus,
		ComboBonus
	}

	/// <summary>
	/// The base AddChangeState and DelChangeState ignore handlers of this type.
	/// </summary>
	public delegate void EventHandler(ManagerBase.State state, params object[] list);

	public Transform m_UIpokerParent;

	public Transform m_UIcalculator;

	public Transform m_UIbanker;

	public Transform m_UIwager;

	public Transform m_UIbull;

	public Transform m_UItimer;

	public Transform m_UIready;

	public Transform m_UIstartup;

	public Transform m_UIshowSubTitle;

	public Transform m_UIsetup;

	public Transform m_UIHelp;

	public Transform m_UIHelpPai;

	public Transform m_UIFrameSetup;

	public Transform m_UIresult;

	public Transform m_UIcombo;

	public Transform m_UIFrameSelect;

	public Transform m_UIContinue;

	public Transform m_UISpResult;

	public Transform m_UIchangeCard;

	public Transform m_UIShop;

	public EffectBS m_bs;

	public UITexture m_UIDesktop;

	public UISprite m_Tips;

	public UISprite m_treasure;

	public UILabel m_playerTip;

	public UILabel m_playerMoney;

	public UILabel m_round;

	/// <summary>
	/// Keyed by player ID; key 0 is the local player, acted on by PopCard and ChangeCard and
	/// skipped by GetDelayTimeShowCard.
	/// </summary>
	public Hashtable m_players = new Hashtable();

	/// <summary>
	/// Player IDs in seat order; entry k is the key into m_players for seat k.
	/// </summary>
	public ArrayList m_playersID = new ArrayList();

	/// <summary>
	/// Cards picked through PopCard, in pick order, never more than three.
	/// </summary>
	protected ArrayList m_calculatorCards = new ArrayList();

	/// <summary>
	/// Indexed in parallel with m_cardsSrc; index PlayerAmount * 5 holds the card used for a
	/// change.
	/// </summary>
	protected ArrayList m_pokers = new ArrayList();

	protected int[] m_cardsSrc;

	/// <summary>
	/// Seconds left on the countdown; TimerCount decrements it once per second.
	/// </summary>
	protected int m_timeCountDown;

	public int AutoStartCount
	{
		get;
		set;
	}

	public ManagerBase.State gameState
	{
		get;
		protected set;
	}

	public int PopCardsCount
	{
		get
		{
			return this.m_calculatorCards.Count;
		}
	}

	public virtual IEnumerator EnterState(ManagerBase.State state)
	{
		yield return null;
	}

	/// <summary>
	/// Sets the counter even when disabling. The coroutine is started by name so that
	/// StopCoroutine("TimerCount") can stop it.
	/// </summary>
	protected void TimeCountDownEnable(bool enable, ManagerBase.State state = ManagerBase.State.Start, int timeSecond = 0)
	{
		this.m_timeCountDown = timeSecond;
		if (enable)
		{
			base.StartCoroutine("TimerCount", state);
		}
		else
		{
			base.StopCoroutine("TimerCount");
			// Needed because TimerCount hides the timer only when it runs to zero.
			this.m_UItimer.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Shows the value, then decrements it. For 5 it shows 5, 4, 3, 2, 1 a second apart, playing
	/// the tick sound and animation on 3, 2 and 1, because the decremented value is then below 3.
	/// With 0 it enters the state at once.
	/// </summary>
	private IEnumerator TimerCount(ManagerBase.State state)
	{
		this.m_UItimer.gameObject.SetActive(true);
		Transform label = this.m_UItimer.FindChild("Label");
		while (this.m_timeCountDown > 0)
		{
			label.GetComponent<UILabel>().text = (this.m_timeCountDown--).ToString();
			if (this.m_timeCountDown < 3)
			{
				SoundManager.GetIns().PlaySound(SoundType.countdowntimer);
				label.animation.Play();
			}
			yield return new WaitForSeconds(1f);
		}
		this.m_UItimer.gameObject.SetActive(false);
		// Reaching zero is what advances the game to the requested state.
		base.StartCoroutine(this.EnterState(state));
		yield break;
	}

	public virtual IEnumerator setupWager(int playerID, int bet, Vector3 startPos, Vector3 endPos, bool killnow = true)
	{
		yield return null;
	}

	public virtual IEnumerator GetTreasureBonus()
	{
		yield return null;
	}

	/// <summary>
	/// Shows the sprite named resultName for 1.5 seconds; callers can yield on this coroutine to
	/// wait for it.
	/// </summary>
	protected IEnumerator ShowSpResult(string resultName)
	{
		this.m_UISpResult.gameObject.SetActive(true);
		this.m_UISpResult.FindChild("Label").GetComponent<UISprite>().spriteName = resultName;
		this.m_UISpResult.FindChild("Label").animation.Play();
		yield return new WaitForSeconds(1.5f);
		this.m_UISpResult.gameObject.SetActive(false);
		yield break;
	}

	public virtual int ComparePlayerResult()
	{
		return 0;
	}

	/// <summary>
	/// Undoes PopCard's 10-unit lift on every selected card and empties the selection.
	/// </summary>
	public void ResetAllCard()
	{
		for (int i = 0; i < this.m_calculatorCards.Count; i++)
		{
			((BCcard)this.m_calculatorCards[i]).Selected = false;
			((BCcard)this.m_calculatorCards[i]).transform.localPosition += new Vector3(0f, -10f, 0f);
		}
		this.m_calculatorCards.Clear();
	}

	/// <summary>
	/// Toggles a card in the selection and returns whether it is now selected; an unselected card
	/// beyond the third is ignored and returns false. It then refreshes labels c0 to c2 and the
	/// total.
	/// </summary>
	public bool PopCard(BCcard card)
	{
		if (!card.Selected)
		{
			if (this.m_calculatorCards.Count < 3)
			{
				this.m_calculatorCards.Add(card);
				card.Selected = true;
				card.transform.localPosition += new Vector3(0f, 10f, 0f);
			}
		}
		else
		{
			card.Selected = false;
			this.m_calculatorCards.Remove(card);
			card.transform.localPosition += new Vector3(0f, -10f, 0f);
		}
		int total = 0;
		for (int i = 0; i < 3; i++)
		{
			if (this.m_calculatorCards.Count > i)
			{
				int score = ((BCcard)this.m_calculatorCards[i]).score;
				this.m_UIcalculator.FindChild("c" + i).GetComponent<UILabel>().text = score.ToString();
				total += score;
			}
			else
			{
				this.m_UIcalculator.FindChild("c" + i).GetComponent<UILabel>().text = 0.ToString();
			}
		}
		this.m_UIcalculator.FindChild("amount").GetComponent<UILabel>().text = total.ToString();
		// Three cards whose scores sum to a multiple of ten run CheckPlayerCard: 3, 7 and 10 make
		// 20 and qualify, 3, 7 and 9 make 19 and set Bull0. Fewer than three cards always fall to
		// Bull0.
		if (this.m_calculatorCards.Count == 3 && total % 10 == 0)
		{
			((BCplayer)this.m_players[0]).CheckPlayerCard();
			GameManager.GetIns().Manager.m_UIbull.FindChild("Show").GetComponent<EffectBling>().enabled = true;
		}
		else
		{
			((BCplayer)this.m_players[0]).CardResult = BCplayer.BullResult.Bull0;
			GameManager.GetIns().Manager.m_UIbull.FindChild("Show").GetComponent<EffectBling>().enabled = false;
		}
		return card.Selected;
	}

	public BCplayer.BullResult GetBankerResult()
	{
		// UserData.CurBanker is used as the m_players key.
		return ((BCplayer)this.m_players[UserData.CurBanker]).CardResult;
	}

	public virtual void UpdaateTreasure(int adder, bool isbonus = false)
	{
	}

	/// <summary>
	/// Shows markers c1 to c8 up to UserData.ComboCount. b3 and b6 are shown and animated only when
	/// the count equals exactly 3 or 6, and hidden when the count is below them. At a count of 4,
	/// b3 is left as it was.
	/// </summary>
	public void SetComboPoint()
	{
		for (int i = 1; i < 9; i++)
		{
			if (i <= UserData.ComboCount)
			{
				this.m_UIcombo.FindChild("c" + i).gameObject.SetActive(true);
				if ((i == 3 && UserData.ComboCount == 3) || (i == 6 && UserData.ComboCount == 6))
				{
					this.m_UIcombo.FindChild("b" + i).gameObject.SetActive(true);
					this.m_UIcombo.FindChild("b" + i).GetComponent<EffectBS>().ChangeColorAndSize();
				}
			}
			else
			{
				this.m_UIcombo.FindChild("c" + i).gameObject.SetActive(false);
				if (i == 3 || i == 6)
				{
					this.m_UIcombo.FindChild("b" + i).gameObject.SetActive(false);
				}
			}
		}
	}

	/// <summary>
	/// Fills values min to max - 1, applies randCount random swaps, then gives seat k the value at
	/// k. For example, min 1 and max 4 give a permutation of 1, 2, 3. Every seat indexes the array,
	/// so max - min must be at least UserData.PlayerAmount. With only randCount swaps, some values
	/// can keep their order.
	/// </summary>
	public void GetDelayTimeShowCard(int min, int max, int randCount = 5)
	{
		int[] array = new int[max - min];
		for (int i = 0; i < max - min; i++)
		{
			array[i] = i + min;
		}
		for (int j = 0; j < randCount; j++)
		{
			int first = UnityEngine.Random.Range(0, max - min);
			int second = UnityEngine.Random.Range(0, max - min);
			if (first != second)
			{
				int temp = array[first];
				array[first] = array[second];
				array[second] = temp;
			}
		}
		for (int k = 0; k < UserData.PlayerAmount; k++)
		{
			BCplayer player = (BCplayer)this.m_players[(int)this.m_playersID[k]];
			if (player.ID != 0 && !player.CardShowed)
			{
				player.DelaytimeShowcard = array[k];
			}
		}
	}

	public IEnumerator ShowBonusResult(ManagerBase.ResultType rt, BonusData data)
	{
		this.m_UIresult.gameObject.SetActive(true);
		bool isnormal = true;
		int beilv = 1;
		switch (rt)
		{
		case ManagerBase.ResultType.DefeatBeauty:
			this.m_UIresult.FindChild("ctitle").GetComponent<UISprite>().spriteName = "js1_title1";
			this.m_UIresult.FindChild("cbg").GetComponent<UISprite>().spriteName = "js_beijing1";
			break;
		case ManagerBase.ResultType.WinBonus:
			this.m_UIresult.FindChild("ctitle").GetComponent<UISprite>().spriteName = "js1_title2";
			this.m_UIresult.FindChild("cbg").GetComponent<UISprite>().spriteName = "js_beijing2";
			// Win rewards are multiplied by UserData.CurPlayerMax.
			beilv = UserData.CurPlayerMax;
			if (UserData.GameStyle >= GameStyleDataAsset.Style.Combo1)
			{
				isnormal = false;
			}
			break;
		case ManagerBase.ResultType.ComboBonus:
			this.m_UIresult.FindChild("ctitle").GetComponent<UISprite>().spriteName = "js1_title3";
			this.m_UIresult.FindChild("cbg").GetComponent<UISprite>().spriteName = "js_beijing3";
			break;
		}
		if (isnormal)
		{
			this.m_UIresult.FindChild("normal").gameObject.SetActive(true);
			this.m_UIresult.FindChild("final").gameObject.SetActive(false);
			this.m_UIresult.FindChild("normal").FindChild("lmoney").GetComponent<UILabel>().text = "0";
			this.m_UIresult.FindChild("normal").FindChild("lyuanbao").GetComponent<UILabel>().text = "0";
			this.m_UIresult.FindChild("normal").FindChild("ltip").GetComponent<UILabel>().text = "0";
			this.m_UIresult.FindChild("normal").FindChild("lexp").GetComponent<UILabel>().text = "0";
			int amoney = 0;
			int ayuanbao = 0;
			int atip = 0;
			// Entries are assigned, not added, so a later entry of the same type replaces an
			// earlier one's amount.
			for (int i = 0; i < data.m_list.Length; i++)
			{
				int bonus = data.m_list[i].m_val * beilv;
				switch (data.m_list[i].m_typeBouns)
				{
				case TypeBonus.Money:
					this.m_UIresult.FindChild("normal").FindChild("lmoney").GetComponent<UILabel>().text = bonus.ToString();
					amoney = bonus;
					break;
				case TypeBonus.Yuanbao:
					this.m_UIresult.FindChild("normal").FindChild("lyuanbao").GetComponent<UILabel>().text = bonus.ToString();
					ayuanbao = bonus;
					break;
				case TypeBonus.Tip:
					this.m_UIresult.FindChild("normal").FindChild("ltip").GetComponent<UILabel>().text = bonus.ToString();
					atip = bonus;
					break;
				case TypeBonus.Exp:
					this.m_UIresult.FindChild("normal").FindChild("lexp").GetComponent<UILabel>().text = bonus.ToString();
					SoundManager.GetIns().PlaySound(SoundType.getstar);
					int level = BC_Saver.getLevel();
					LevelDataAsset.data levelData = GameManager.GetIns().GetLevelData(level);
					// Experience is saved immediately, with one level gained at most per entry.
					// For example, with m_levelOdds 10 and m_count 3, saved exp 25 plus 10 gives
					// diff 5, so the level rises and exp becomes 5.
					int curExp = BC_Saver.getExp() + bonus;
					int diff = curExp - levelData.m_levelOdds * levelData.m_count;
					if (diff >= 0)
					{
						level++;
						BC_Saver.setLevel(level);
						BC_Saver.setExp(diff);
						levelData = GameManager.GetIns().GetLevelData(level);
					}
					else
					{
						BC_Saver.setExp(curExp);
					}
					break;
				}
			}
			// Shows balances before the rewards are added; the gains appear after the one-second
			// pause.
			this.m_UIresult.FindChild("normal").FindChild("llv").GetComponent<UILabel>().text = "Lv " + BC_Saver.getLevel();
			this.m_UIresult.FindChild("normal").FindChild("limoney").GetComponent<UILabel>().text = BC_Saver.getMoney().ToString();
			this.m_UIresult.FindChild("normal").FindChild("liyuanbao").GetComponent<UILabel>().text = BC_Saver.getYuanbao().ToString();
			this.m_UIresult.FindChild("normal").FindChild("litip").GetComponent<UILabel>().text = BC_Saver.getCardTip().ToString();
			yield return new WaitForSeconds(1f);
			SoundManager.GetIns().PlaySound(SoundType.btconfirm);
			LevelDataAsset.data ld = GameManager.GetIns().GetLevelData(BC_Saver.getLevel());
			// Each star stands for m_levelOdds experience. Stars below curres use "dt_star" plus
			// m_levelOdds and the rest use "dt_star0"; for example, exp 25 with odds 10 fills
			// stars 0 and 1.
			int curres = BC_Saver.getExp() / ld.m_levelOdds;
			GameObject star;
			star = (Resources.Load("Prefabs/Star") as GameObject);
			int k;
			for (k = 0; k < ld.m_count; k++)
			{
				Transform starTrans = this.m_UIresult.FindChild("normal").FindChild("star" + k);
				// Stars are made from Prefabs/Star only when missing and are reused by name
				// afterwards, spaced 30 units apart starting at x = -30.
				if (starTrans == null)
				{
					starTrans = ((GameObject)UnityEngine.Object.Instantiate(star)).transform;
					starTrans.name = "star" + k;
					starTrans.parent = this.m_UIresult.FindChild("normal");
					starTrans.localPosition = new Vector3(k * 30 - 30, -100f, -5f);
				}
				starTrans.GetComponent<UISprite>().spriteName = "dt_star" + ((curres <= k) ? 0 : ld.m_levelOdds);
				starTrans.GetComponent<UISprite>().MakePixelPerfect();
			}
			this.m_UIresult.FindChild("normal").FindChild("llv").GetComponent<UILabel>().text = "Lv " + BC_Saver.getLevel();
			if (amoney != 0)
			{
				// The [00ff00] NGUI colour markup shows the gain in green after the old balance.
				this.m_UIresult.FindChild("normal").FindChild("limoney").GetComponent<UILabel>().text = BC_Saver.getMoney().ToString() + " [00ff00](+" + amoney + ")";
			}
			if (ayuanbao != 0)
			{
				this.m_UIresult.FindChild("normal").FindChild("liyuanbao").GetComponent<UILabel>().text = BC_Saver.getYuanbao().ToString() + " [00ff00](+" + ayuanbao + ")";
			}
			if (atip != 0)
			{
				this.m_UIresult.FindChild("normal").FindChild("litip").GetComponent<UILabel>().text = BC_Saver.getCardTip().ToString() + " [00ff00](+" + atip + ")";
			}
			// Balances are saved only after the labels show the old value with its gain.
			BC_Saver.setMoney(BC_Saver.getMoney() + amoney);
			BC_Saver.setYuanbao(BC_Saver.getYuanbao() + ayuanbao);
			BC_Saver.setCardTip(BC_Saver.getCardTip() + atip);
			this.m_playerTip.text = BC_Saver.getCardTip().ToString();
			yield return new WaitForSeconds(3f);
			this.m_UIresult.gameObject.SetActive(false);
		}
		else
		{
			// Win bonus in combo styles: player 1's beauty is unlocked, or its m_cost is credited
			// as money if it is already unlocked.
			this.m_UIresult.FindChild("normal").gameObject.SetActive(false);
			this.m_UIresult.FindChild("final").gameObject.SetActive(true);
			BeautyDataAsset.Data beautyData = GameManager.GetIns().GetBeautyData(((BCplayer)this.m_players[1]).BeautyID);
			if (BC_Saver.isUnLockedBeauty(beautyData.m_id) > 0)
			{
				BC_Saver.setMoney(BC_Saver.getMoney() + beautyData.m_cost);
			}
			else
			{
				BC_Saver.UnLockedBeauty(beautyData.m_id);
			}
		}
		yield return null;
	}

	/// <summary>
	/// Charges the style's m_yuanbaoChangeCard and stops the countdown, then swaps player 0's card
	/// for the one at PlayerAmount * 5. After one second it enters Inplay. If yuanbao is short, it
	/// opens a select frame and the state stays unchanged.
	/// </summary>
	public IEnumerator ChangeCard()
	{
		GameStyleDataAsset.Data gamestyle = GameManager.GetIns().GetGameStyleData(UserData.GameStyle);
		int restYuanbao = BC_Saver.getYuanbao() - gamestyle.m_yuanbaoChangeCard;
		if (restYuanbao >= 0)
		{
			this.TimeCountDownEnable(false, ManagerBase.State.Start, 0);
			BC_Saver.setYuanbao(restYuanbao);
			((BCplayer)this.m_players[0]).ChangeCard((BCcard)this.m_pokers[UserData.PlayerAmount * 5], this.m_cardsSrc[UserData.PlayerAmount * 5]);
			yield return new WaitForSeconds(1f);
			base.StartCoroutine(this.EnterState(ManagerBase.State.Inplay));
		}
		else
		{
			GameManager.GetIns().ShowSelectFrame(Bt_FrameSelect.EType.Milavia_FiveYuanBuyYuanBaoAndChangeCard, GameManager.GetIns().GetTextData(75));
			yield return new WaitForSeconds(0f);
		}
		yield break;
	}

	/// <summary>
	/// Same swap as ChangeCard but with no charge, and it leaves any countdown running.
	/// </summary>
	public IEnumerator ChangeCardDirectly()
	{
		((BCplayer)this.m_players[0]).ChangeCard((BCcard)this.m_pokers[UserData.PlayerAmount * 5], this.m_cardsSrc[UserData.PlayerAmount * 5]);
		yield return new WaitForSeconds(1f);
		base.StartCoroutine(this.EnterState(ManagerBase.State.Inplay));
		yield break;
	}

	public virtual int CompToBanker(int playerID)
	{
		return 0;
	}

	public virtual void AddChangeState(ManagerBase.EventHandler e)
	{
	}

	public virtual void DelChangeState(ManagerBase.EventHandler e)
	{
	}

	/// <summary>
	/// Saves the music volume and applies it at once; OnChangeSound does the same for sound
	/// effects.
	/// </summary>
	public void OnChangeMusic(float v)
	{
		BC_Saver.setMusicVol(v);
		SoundManager.GetIns().setMusicVolume(v);
	}

	public void OnChangeSound(float v)
	{
		BC_Saver.setSoundVol(v);
		SoundManager.GetIns().setSoundVolume(v);
	}
}
