/*
 * Runs one two-player bull card scene as a chain of coroutine states. Awake builds the card-id
 * deck and the card objects, and Start prepares the UI and players before entering Ready.
 * EnterState then moves Ready → Deal → ChangeCard on its own, arms countdowns toward Inplay and
 * Result, and waits before ResultShow. ResultProcess pays combo bonuses and either starts the next
 * Ready or leaves the scene. Listeners registered through AddChangeState are told of Ready,
 * Inplay, Result and ResultShow through OnChangeState, and ResultShow hands the next step to them
 * or to other callers of EnterState.
 */
using UnityEngine;
using System.Collections;

public class ManagerPlayCombo : ManagerBase {
    public event EventHandler OnChangeState;

    void Awake()
    {
        // Registers this instance as GameManager's current manager.
        GameManager.GetIns().Manager = this;

        SoundManager.GetIns().PlayMusic(null);

        // Holds card ids 0..CardAmount-1. Ready shuffles them in place, and Deal reads only the
        // first PlayerAmount*5 entries.
        m_cardsSrc = new int[UserData.CardAmount]; 
        for (int i = 0; i < UserData.CardAmount; ++i)
        {
            m_cardsSrc[i] = i;
        }

        // Must be set before the loop below, because the number of card objects depends on it.
        UserData.PlayerAmount = 2;

        GameObject cardPrefab = (GameObject)Resources.Load("Prefabs/Card");
        // With two players this makes 11 card objects, and Deal uses the first 10. Each is parked
        // at z 1000000 until Ready stacks them.
        for(int i = 0; i < UserData.PlayerAmount * 5 + 1; ++i) {
            Transform card = ((GameObject)Instantiate(cardPrefab)).transform;
            card.parent = m_UIpokerParent;
            card.localPosition = new Vector3(0, 0, 1000000);
            m_pokers.Add(card.GetComponent<BCcard>());
        }
        m_playerTip.text = BC_Saver.getCardTip().ToString();

        // The combo count and the round counter restart every time the scene loads.
        UserData.ComboCount = 0;
        AutoStartCount = 0;
    }

    IEnumerator Start()
    {
        GameManager.GetIns().SetBS(m_bs);
        m_bs.ChangeColor(false);
        // Each colour channel is drawn from 0.1 to 1.0.
        m_UIDesktop.color = new Color(Random.Range(0.1f, 1.0f), Random.Range(0.1f, 1.0f), Random.Range(0.1f, 1.0f));
        m_UIFrameSetup.FindChild("SliderMusic").GetComponent<UISlider>().sliderValue = BC_Saver.getMusicVol();
        m_UIFrameSetup.FindChild("SliderSound").GetComponent<UISlider>().sliderValue = BC_Saver.getSoundVol();

        GameStyleDataAsset.Data gamestyle = GameManager.GetIns().GetGameStyleData(UserData.GameStyle);
        for (int i = 0; i < 2; ++i)
        {
            // Random.Range with ints excludes its maximum, so the +1 makes m_beautyEndId itself
            // reachable.
            GameObject.Find("Player" + i).GetComponent<BCplayer>().AddPlayer(Random.Range(gamestyle.m_beautyStartId, gamestyle.m_beautyEndId + 1));
        }
        SetComboPoint();

        GameManager.GetIns().SetSelFrame(m_UIFrameSelect);

        GameManager.GetIns().SetContinueUI(null);
        GameManager.GetIns().SetShopUI(m_UIShop);

        // Player 1 is the banker whom CompToBanker compares against.
        UserData.CurBanker = 1;

        // Runs the state chain as its own coroutine, so Start yields only once.
        StartCoroutine(EnterState(State.Ready));
        yield return null;
    }

    public override IEnumerator EnterState(State state)
    {
        // Set before the switch so that listeners and countdowns see the new state.
        gameState = state;
        switch (state)
        {
            case State.Ready:
                {
                    UserData.UseHint = false;
                    UserData.PlayerBullCtrl = BCplayer.PlayerCtrl.None;

                    m_UIcalculator.gameObject.SetActive(false);
                    m_UIbull.gameObject.SetActive(false);
                    m_UIbull.FindChild("Show").FindChild("Background").GetComponent<UISprite>().spriteName = "btbull15";
                    m_UItimer.gameObject.SetActive(false);
                    m_UIsetup.gameObject.SetActive(false);
                    m_UIFrameSetup.gameObject.SetActive(false);
                    m_UIHelp.gameObject.SetActive(false);
                    m_UIHelpPai.gameObject.SetActive(false);
                    m_Tips.gameObject.SetActive(false);

                    m_UIresult.gameObject.SetActive(false);
                    m_UISpResult.gameObject.SetActive(false);

                    m_UIchangeCard.gameObject.SetActive(false);
                    m_UIbull.FindChild("Show").GetComponent<EffectBling>().enabled = false;
                    for (int i = 0; i < 3; ++i)
                        m_UIcalculator.FindChild("c" + i).GetComponent<UILabel>().text = "0";
                    m_UIcalculator.FindChild("amount").GetComponent<UILabel>().text = "0";

                    // Stacks every card face down in one pile, each 0.1 lower in z, so the draw
                    // order stays fixed.
                    for (int i = 0; i < m_pokers.Count; ++i)
                    {
                        ((BCcard)m_pokers[i]).transform.localPosition = new Vector3(-29, -145, UserData.PokerPosZ - i * 0.1f);
                        ((BCcard)m_pokers[i]).transform.localScale = new Vector3(0.75f, 0.75f, 0.75f);
                        ((BCcard)m_pokers[i]).transform.eulerAngles = new Vector3(0, 180, 47);
                        ((BCcard)m_pokers[i]).transform.FindChild("bg").GetComponent<UISprite>().color = new Color(1, 1, 1, 0.5f);
                        ((BCcard)m_pokers[i]).CanSel = false;
                    }

                    //打乱卡组
                    for (int i = 0; i < 100; ++i)
                    {
                        // Makes 100 random swaps. A draw with equal indices is skipped, so fewer
                        // than 100 swaps may happen.
                        int rand1 = Random.Range(0, UserData.CardAmount);
                        int rand2 = Random.Range(0, UserData.CardAmount);
                        if (rand1 != rand2)
                        {
                            int temp = m_cardsSrc[rand1];
                            m_cardsSrc[rand1] = m_cardsSrc[rand2];
                            m_cardsSrc[rand2] = temp;
                        }
                    }

                    // Raised after the reset and the shuffle, so listeners see a fresh round.
                    OnChangeState(state);

                    m_calculatorCards.Clear();
                    GetDelayTimeShowCard(3, 12, 10);

                    // Counts the rounds started. ResultProcess ends the scene when this equals
                    // RoundAmount, checked after that round's result.
                    AutoStartCount++;

                    yield return new WaitForSeconds(1.0f);
                    // Each state starts the next one as a new coroutine, and the current one then
                    // ends.
                    StartCoroutine(EnterState(State.Deal));
                }
                break;
            case State.Deal:
                // i % 2 alternates the seats. Seat 0 gets cards 0,2,4,6,8 and seat 1 gets
                // 1,3,5,7,9, with ids from m_cardsSrc[i]. At 0.1s a card this takes about 1s, plus
                // the 1s pause.
                for(int i = 0; i < UserData.PlayerAmount * 5; ++i) {
                    int index = i % UserData.PlayerAmount;
                    ((BCplayer)m_players[(int)m_playersID[index]]).DealCard((BCcard)m_pokers[i], index == 0, m_cardsSrc[i]);
                    SoundManager.GetIns().PlaySound(SoundType.deal);
                    yield return new WaitForSeconds(0.1f);
                }
                yield return new WaitForSeconds(1.0f);
                StartCoroutine(EnterState(State.ChangeCard));
                break;
            case State.ChangeCard:
                {
                    GameStyleDataAsset.Data gamestyle = GameManager.GetIns().GetGameStyleData(UserData.GameStyle);
                    m_UIchangeCard.gameObject.SetActive(true);
                    {
                        m_UIchangeCard.FindChild("tip").FindChild("bg").GetComponent<UISprite>().spriteName = "hplan";
                        m_UIchangeCard.FindChild("tip").FindChild("bg").GetComponent<UISprite>().MakePixelPerfect();
                    }

                    m_UIchangeCard.FindChild("tip").FindChild("need").gameObject.SetActive(true);
                    m_UIchangeCard.FindChild("tip").FindChild("need").GetComponent<UILabel>().text = gamestyle.m_yuanbaoChangeCard.ToString();
                }

                m_UIchangeCard.FindChild("tip").FindChild("owned").gameObject.SetActive(true);
                m_UIchangeCard.FindChild("tip").FindChild("owned").GetComponent<UILabel>().text = BC_Saver.getYuanbao().ToString();

                // Arms a 10-unit countdown whose target is Inplay. This state does not advance by
                // itself.
                TimeCountDownEnable(true, State.Inplay, 10);
                SoundManager.GetIns().PlaySound(SoundType.banker);
                break;
            case State.Inplay:
                m_UIchangeCard.gameObject.SetActive(false);
                // Turns off the ChangeCard countdown before a new one is armed at the end of this
                // case.
                TimeCountDownEnable(false, State.Start);

                m_Tips.gameObject.SetActive(true);
                m_Tips.spriteName = "tishilan";
                m_UIcalculator.gameObject.SetActive(true);
                m_UIbull.gameObject.SetActive(true);

                int x = -1, y = -1;
                // Scores player 0's hand ahead of time. Results above Bull10 are special hands,
                // shown at once with a blinking bull button.
                UserData.PreCheckBull = ((BCplayer)m_players[0]).CheckResult(ref x, ref y);
                if (UserData.PreCheckBull > BCplayer.BullResult.Bull10)
                {
                    SoundManager.GetIns().PlaySound(SoundType.spcard);
                    // The sprite name comes from the enum's integer, so a value of 12 gives
                    // "btbull12". Ready resets it to "btbull15".
                    m_UIbull.FindChild("Show").FindChild("Background").GetComponent<UISprite>().spriteName = "btbull" + (int)UserData.PreCheckBull;
                    m_UIbull.FindChild("Show").GetComponent<EffectBling>().enabled = true;
                }
                else
                {
                    // For an ordinary hand, both the pre-check and player 0's CardResult start at
                    // Bull0 in this state.
                    UserData.PreCheckBull = BCplayer.BullResult.Bull0;
                    ((BCplayer)m_players[0]).CardResult = BCplayer.BullResult.Bull0;
                }

                OnChangeState(state);

               

                // Arms a 15-unit countdown whose target is Result.
                TimeCountDownEnable(true, State.Result, 15);
                break;
            case State.Result:
              
                m_Tips.gameObject.SetActive(false);
                TimeCountDownEnable(false, State.Start);

                m_UIcalculator.gameObject.SetActive(false);
                m_UIbull.gameObject.SetActive(false);
                GameManager.GetIns().SetSelFrame(null);

                // Shows the dealt cards with a delay.
                GetDelayTimeShowCard(1, 3, 5);



                OnChangeState(state);


                // A fixed 5-second pause before ResultShow.
                yield return new WaitForSeconds(5.0f);
                StartCoroutine(EnterState(State.ResultShow));
                break;
            case State.ResultShow:

                // Only notifies listeners. Nothing here chains to ResultProcess.
                OnChangeState(state);

                break;
            case State.ResultProcess:
                {
                    GameStyleDataAsset.Data gamestyle = GameManager.GetIns().GetGameStyleData(UserData.GameStyle);

                    // Matches exact counts only. At 3 and 6, ComboBonus is paid and the code falls
                    // through to the round check. At 9, WinBonus is paid and the scene returns to
                    // "select". Each case waits 2s between the banner and the bonus and 4s after
                    // it.
                    if (UserData.ComboCount == 3)
                    {
                        StartCoroutine(ShowSpResult("3"));
                        yield return new WaitForSeconds(2.0f);
                        StartCoroutine(ShowBonusResult(ResultType.ComboBonus, gamestyle.m_bonusC3));
                        yield return new WaitForSeconds(4.0f);
                    }
                    else if (UserData.ComboCount == 6)
                    {
                        StartCoroutine(ShowSpResult("6"));
                        yield return new WaitForSeconds(2.0f);
                        StartCoroutine(ShowBonusResult(ResultType.ComboBonus, gamestyle.m_bonusC6));
                        yield return new WaitForSeconds(4.0f);
                    }
                    else if (UserData.ComboCount == 9)
                    {
                        StartCoroutine(ShowSpResult("9"));
                        yield return new WaitForSeconds(2.0f);
                        StartCoroutine(ShowBonusResult(ResultType.WinBonus, gamestyle.m_bonusC9));
                        yield return new WaitForSeconds(4.0f);

                        Application.LoadLevel("select");
                        yield break;
                    }
                }

                // For example, with RoundAmount 10, once the 10th round's result is processed
                // without reaching 9 combos, "lose" is shown and the scene returns to "select".
                if(AutoStartCount == UserData.RoundAmount)
                {
                    StartCoroutine(ShowSpResult("lose"));
                    yield return new WaitForSeconds(2.0f);
                    Application.LoadLevel("select");
                    yield break;
                }

                StartCoroutine(EnterState(State.Ready));
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Compares the integer values of BullResult, and the higher one wins. On a tie, Bull0 or any
    /// result above Bull9 goes to the banker. Otherwise GetBigPoint decides, and an equal big point
    /// also goes to the banker. For example, if both hold Bull7 and the player's big point is
    /// higher, the result is 1.
    /// </summary>
    public override int CompToBanker(int playerID)//返回1为playerID赢，返回0为庄家赢
    {
        int resultPlayer = (int)((BCplayer)m_players[playerID]).CardResult;
        int resultBanker = (int)((BCplayer)m_players[UserData.CurBanker]).CardResult;
        if (resultPlayer > resultBanker) return 1;
        if (resultPlayer < resultBanker) return 0;
        if (resultPlayer == 0 || resultPlayer > (int)BCplayer.BullResult.Bull9) return 0;
        return ((BCplayer)m_players[playerID]).GetBigPoint() > ((BCplayer)m_players[UserData.CurBanker]).GetBigPoint() ? 1 : 0;
    }


    /// <summary>
    /// Lets listeners subscribe to state changes through the ManagerBase type.
    /// </summary>
    public override void AddChangeState(EventHandler e)
    {
        OnChangeState += e;
    }
    /// <summary>
    /// Removes a listener added with AddChangeState.
    /// </summary>
    public override void DelChangeState(EventHandler e)
    {
        OnChangeState -= e;
    }
}
