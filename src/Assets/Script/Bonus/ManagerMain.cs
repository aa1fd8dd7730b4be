/*
 * Runs one table of a bull-style card game as a chain of state coroutines. Awake builds the card
 * objects, the deck index array and the chip pool. Start seats the players and enters Ready. Each
 * EnterState case does its UI work, then either starts the next state's coroutine or arms a
 * countdown through TimeCountDownEnable that leads to it, and several cases notify OnChangeState
 * listeners. Game-wide values such as player count, banker, odds, round, combo and treasure box
 * live in static UserData fields, shared with the inherited lists m_players, m_playersID and
 * m_pokers. ResultProcess scores each seat against the banker, then loops back to Ready or loads
 * the "select" scene.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Index 0 of m_players is handled as the local player throughout: it is the one whose money is
/// saved, whose bankruptcy ends the game and whose hand is pre-checked in Inplay.
/// </summary>
public class ManagerMain : ManagerBase
{
    /// <summary>
    /// Pool named "Wagers", created in Awake. WagerMove spawns chip transforms from it and
    /// WagerClear despawns them.
    /// </summary>
    [HideInInspector]
    public SpawnPool m_pools;

    /*push to waiting list members*/
    protected ArrayList m_preRemoved = new ArrayList();
    /// <summary>
    /// Chips that finished a WagerMove with killnow false stay here, each renamed to its owner's
    /// player id, so that player's next WagerMove reuses it instead of spawning a new one.
    /// WagerClear empties the list before each new hand.
    /// </summary>
    protected ArrayList m_wagers = new ArrayList();

    /*call backs of changing state*/
    public event ManagerBase.EventHandler OnChangeState;

    /*event callbacks*/
    public void OnShopSucess(bool result, Bt_FrameSelect.EType t)
    {
        // Only a successful purchase has an effect: the local player's money is set, not added, to
        // the current style's m_imoneyInitMax. The style type argument is not consulted.
        if (result)
        {
            GameStyleDataAsset.Data data = GameManager.GetIns().GetGameStyleData(UserData.GameStyle);
            BCplayer player = m_players[0] as BCplayer;
            /*buy money for style*/
            player.Money = data.m_imoneyInitMax;
        }
    }

    /*awake the game*/
    void Awake()
    {
        // Registers this instance with GameManager so other scripts reach the table through it.
        GameManager.GetIns().Manager = this;
        SoundManager.GetIns().PlayMusic(null);

        /*initialize main scene*/
        m_pools = PoolManager.Pools.Create("Wagers");

        /*instatiate the poker cards in hall*/
        m_cardsSrc = new int[UserData.CardAmount];
        // Holds card ids 0..CardAmount-1. Ready shuffles it, and entry i is the card id dealt at
        // deal step i.
        for (int i = 0; i < UserData.CardAmount; i++)
        {
            m_cardsSrc[i] = i;
        }

        /*buy game style success callbacks*/
        GameManager.GetIns().OnShopSuccess += OnShopSucess;

        GameStyleDataAsset.Data data = GameManager.GetIns().GetGameStyleData(UserData.GameStyle);
        // Random.Range on ints excludes the upper bound, so the +1 makes m_playerCountMax
        // reachable; min 3 and max 5 gives 3, 4 or 5 players.
        UserData.PlayerAmount = UnityEngine.Random.Range(data.m_playerCountMin, data.m_playerCountMax + 1);
        // Keeps the starting player count; Start uses it to size the range of beauty ids.
        UserData.CurPlayerMax = UserData.PlayerAmount;
        // Base odds for the style; entering Start later multiplies this by the round number.
        UserData.CurOdds = data.m_odds;


		GameObject card = (GameObject)Resources.Load("Prefabs/Card");
        // Creates five card objects per player plus one more; for 4 players that is 21. The far z
        // value keeps them out of view until Ready stacks them at the deck position.
        for (int i = 0; i < UserData.PlayerAmount * 5 + 1; i++)
        {
            Transform card2 = ((GameObject)GameObject.Instantiate(card)).transform;
            card2.parent = m_UIpokerParent;
            card2.localPosition = new Vector3(0, 0, 1000000);
            m_pokers.Add(card2.GetComponent<BCcard>());
        }

        // Called with 0, this resets the box and redraws the bar before the box values below are
        // set for this game.
        UpdaateTreasure(0);
        m_playerTip.text = BC_Saver.getCardTip().ToString();
        UserData.CurTreasureBox = 0;
        // Box capacity scales with odds; odds 10 gives a maximum of 5000.
        UserData.MaxTreasureBox = UserData.CurOdds * 500;
        UserData.CurRound = 0;
        UserData.ComboCount = 0;
        // CurRound 0 together with AutoStartCount 0 makes the first Ready show the startup panel
        // instead of dealing automatically.
        AutoStartCount = 0;
      
      
    }

    void OnDestroy()
    {
        // Removes the handler added in Awake so GameManager's event no longer refers to this
        // destroyed manager.
        GameManager.GetIns().OnShopSuccess -= new GameManager.EventHandler(OnShopSucess);
    }

    IEnumerator Start()
    {      
        GameManager.GetIns().SetBS(m_bs);      
        m_bs.ChangeColor(false);
        // Each colour channel is drawn from 0.1 to 1, so the desk tint is never fully black.
        m_UIDesktop.color = new Color(UnityEngine.Random.Range(0.1f, 1), UnityEngine.Random.Range(0.1f, 1), UnityEngine.Random.Range(0.1f, 1));
        m_UIFrameSetup.FindChild("SliderMusic").GetComponent<UISlider>().sliderValue = BC_Saver.getMusicVol();
        m_UIFrameSetup.FindChild("SliderSound").GetComponent<UISlider>().sliderValue = BC_Saver.getSoundVol();

        GameStyleDataAsset.Data gamestyle = GameManager.GetIns().GetGameStyleData(UserData.GameStyle);
        // The exclusive upper bound keeps every id assigned below within the style's range. Start
        // 10, end 20, CurPlayerMax 4 gives refID 10..17, and seats take refID..refID+3, at most
        // 20.
        int refID = UnityEngine.Random.Range(gamestyle.m_beautyStartId, gamestyle.m_beautyEndId - UserData.CurPlayerMax + 2);
        // The scene has six seats, "Player0" to "Player5"; those beyond PlayerAmount are
        // deactivated.
        for (int i = 0; i < 6; i++)
        {
            BCplayer player = GameObject.Find("Player" + i).GetComponent<BCplayer>();
            if (i < UserData.PlayerAmount)
            {
                player.AddPlayer(refID + i);
            }
            else
            {
                player.gameObject.SetActive(false);
            }
        }        

        /*initialize the combo points*/
        SetComboPoint();

        /*initialize frame and normal winner effect*/
        GameManager.GetIns().SetSelFrame(m_UIFrameSelect);
        GameManager.GetIns().SetContinueUI(m_UIContinue);
        GameManager.GetIns().SetShopUI(m_UIShop);

        /*odds*/
        GameObject.Find("LabelOdds").GetComponent<UILabel>().text = UserData.CurOdds.ToString();

        // Starts the state machine; every later state change chains through EnterState coroutines
        // or countdowns.
        StartCoroutine(EnterState(State.Ready));
        yield return null;
    }

    /***
     * state changing 
     ***/
    override public IEnumerator EnterState(State state)
    {
        // The state is stored before the switch so listeners called inside a case already see the
        // new value.
        this.gameState = state;
        switch (state)
        {
            case State.Ready: /*prepare for next game*/
                // Ready resets the per-hand flags and hides every in-hand panel before the next
                // deal.
                UserData.UseHint = false;
                UserData.BankerHasDecided = false;
                UserData.PlayerBullCtrl = BCplayer.PlayerCtrl.None;
                m_UIready.gameObject.SetActive(true);
                m_UIcalculator.gameObject.SetActive(false);
                m_UIbanker.gameObject.SetActive(false);
                m_UIwager.gameObject.SetActive(false);
                m_UIbull.gameObject.SetActive(false);
                // Restores the default bull button sprite, which Inplay replaces when it announces
                // a special hand.
                m_UIbull.FindChild("Show").FindChild("Background").GetComponent<UISprite>().spriteName = "btbull15";
                m_UItimer.gameObject.SetActive(false);
                m_UIshowSubTitle.gameObject.SetActive(false);
                m_UIsetup.gameObject.SetActive(false);
                m_UIFrameSetup.gameObject.SetActive(false);
                m_UIHelp.gameObject.SetActive(false);
                m_UIHelpPai.gameObject.SetActive(false);
                m_Tips.gameObject.SetActive(false);
                m_UIresult.gameObject.SetActive(false);
                m_UIstartup.gameObject.SetActive(false);
                m_UISpResult.gameObject.SetActive(false);
                m_UIchangeCard.gameObject.SetActive(false);
                m_UIbull.FindChild("Show").GetComponent<EffectBling>().enabled = false;

                for (int i = 0; i < 3; i++)
                {
                    m_UIcalculator.FindChild("c" + i).GetComponent<UILabel>().text = "0";
                }
                m_UIcalculator.FindChild("amount").GetComponent<UILabel>().text = "0";

                // Stacks every card at the deck position, face rotated, semi-transparent and
                // unselectable. Each card is offset 0.1 in z by its index so the stack keeps a
                // fixed order.
                for (int i = 0; i < m_pokers.Count; i++)
                {
                    (m_pokers[i] as BCcard).transform.localPosition = new Vector3(-29.0f, -145.0f, UserData.PokerPosZ - i * 0.1f);
                    (m_pokers[i] as BCcard).transform.localScale = new Vector3(0.75f, 0.75f, 0.75f);
                    (m_pokers[i] as BCcard).transform.eulerAngles = new Vector3(0.0f, 180.0f, 47.0f);
                    ((m_pokers[i] as BCcard).transform.FindChild("bg")).GetComponent<UISprite>().color =new Color(1,1,1,0.5f);
                    (m_pokers[i] as BCcard).CanSel = false;
                }
                // Shuffles by 100 random pairwise swaps of deck entries; a draw that picks the
                // same index twice is skipped.
                for (int i = 0; i < 100; i++)
                {
                    int rand1 = UnityEngine.Random.Range(0, UserData.CardAmount);
                    int rand2 = UnityEngine.Random.Range(0, UserData.CardAmount);
                    if (rand1 != rand2)
                    {
                        int temp = m_cardsSrc[rand1];
                        m_cardsSrc[rand1] = m_cardsSrc[rand2];
                        m_cardsSrc[rand2] = temp;
                    }
                }

                //To Get Card From Top
                if (UserData.CheatingID >= 0)
                {
                    // Random.Range(1, 5) on ints yields 1 to 4, so one of the four preset
                    // five-card sets is chosen.
                    int formID = UnityEngine.Random.Range(1, 5);
                    int[] cheats = new int[5];

                    switch (formID)
                    {
                        case 1: /*DDMMM T + A + K + Q + J*/
                            cheats[0] = 50;
                            cheats[1] = 45;
                            cheats[2] = 36;
                            cheats[3] = 37;
                            cheats[4] = 48;
                            break;

                        case 2: /*DDMMM T + A + K + Q + 9*/
                            cheats[0] = 44;
                            cheats[1] = 51;
                            cheats[2] = 48;
                            cheats[3] = 49;
                            cheats[4] = 46;
                            break;

                        case 3: /*S FLUSH T + A +K +Q + J*/
                            cheats[0] = 28;
                            cheats[1] = 29;
                            cheats[2] = 30;
                            cheats[3] = 31;
                            cheats[4] = 32;
                            break;

                        case 4: /*N STRAIGHT T + A2 + 3 + 45*/
                            cheats[0] = 2;
                            cheats[1] = 10;
                            cheats[2] = 4;
                            cheats[3] = 5;
                            cheats[4] = 0;
                            break;
                    }

                    for (int i = 0; i < 5; i++)
                    {
                        // Deal gives deck position k to seat k % PlayerAmount, so positions
                        // PlayerAmount*i are the first seat's five cards; with 4 players these are
                        // 0, 4, 8, 12 and 16. The search finds the wanted card id elsewhere in the
                        // deck and swaps it into that position.
                        int serailId = UserData.PlayerAmount * i;
                        for (int j = 0; j < UserData.CardAmount; j++)
                        {
                            if (j != serailId)
                            {
                                if (m_cardsSrc[j] == cheats[i])
                                {
                                    m_cardsSrc[j] = m_cardsSrc[serailId];
                                    m_cardsSrc[serailId] = cheats[i];
                                    break;
                                }
                            }
                        }
                    }
                    // Reset so the preset applies to one deal only.
                    UserData.CheatingID = -1;
                }
                OnChangeState(state);
                m_calculatorCards.Clear();
                GetDelayTimeShowCard(3, 12, 10);

                // Only the very first hand waits on the startup panel; nothing in this method
                // leaves Ready on that path.
                if (UserData.CurRound == 0 && AutoStartCount == 0)
                {
                    m_UIready.gameObject.SetActive(false);
                    m_UIstartup.gameObject.SetActive(true);
                    yield return null;
                }
                else
                {
                    // AutoStartCount counts the hands left in the current round. With RoundAmount
                    // 3, Start sets it to 3, and the Ready after each hand drops it to 2 and then
                    // 1, dealing automatically. When it reaches 0 the ready panel stays up and no
                    // next state is entered here.
                    if ((--AutoStartCount) > 0)
                    {
                        m_UIready.gameObject.SetActive(false);
                        yield return new WaitForSeconds(1.0f);
                        SoundManager.GetIns().PlaySound(SoundType.newSubRound);
                        StartCoroutine(EnterState(State.Banker));
                    }
                }
                break;

            case State.Start:
                m_UIready.gameObject.SetActive(false);
                m_UIstartup.gameObject.SetActive(false);
                // A new round begins only when the previous round's hands are used up. The round
                // counter rises, odds become base odds times round (base 10 in round 2 gives 20)
                // and the round title comes from text id 30 + round.
                if (AutoStartCount == 0)
                {
                    AutoStartCount = UserData.RoundAmount;
                    UserData.CurRound++;
                    GameStyleDataAsset.Data gamestyle = GameManager.GetIns().GetGameStyleData(UserData.GameStyle);
                    UserData.CurOdds = gamestyle.m_odds * UserData.CurRound;
                    GameObject.Find("LabelOdds").GetComponent<UILabel>().text = UserData.CurOdds.ToString();

                    m_UIshowSubTitle.gameObject.SetActive(true);
                    m_UIshowSubTitle.FindChild("Label").GetComponent<UILabel>().text = GameManager.GetIns().GetTextData(30 + UserData.CurRound);
                    m_round.text = GameManager.GetIns().GetTextData(30 + UserData.CurRound);
                    m_UIshowSubTitle.animation.Play();
                    GameObject.Find("LabelOdds").animation.Play();
                    yield return new WaitForSeconds(2.0f);
                    m_UIshowSubTitle.gameObject.SetActive(false);
                }

                yield return new WaitForSeconds(1.0f);
                StartCoroutine(EnterState(State.Banker));
                break;

            case State.Banker: //choose banker
                m_UIbanker.gameObject.SetActive(true);
                // Bids are counted from zero each hand; listeners notified below may raise
                // BankerWantedAmount before the countdown moves on to BankerDecide.
                UserData.BankerWantedAmount = 0;
                OnChangeState(state);
                yield return null;
                TimeCountDownEnable(true, State.BankerDecide, UserData.OperateTimeLimit);
                break;

            case State.BankerDecide:
                // Stops the running countdown. The state argument goes with the disabled timer,
                // not with a transition.
                TimeCountDownEnable(false, State.Start);
                m_UIbanker.gameObject.SetActive(false);
                yield return new WaitForSeconds(1.0f);
                if (UserData.BankerWantedAmount == 0) /*no one want to banker*/
                {
                    // With no bidders, a seat index is drawn at random; m_playersID maps seat
                    // order to m_players indexes.
                    int ranBanker = UnityEngine.Random.Range(0, UserData.PlayerAmount);
                    for (int i = 0; i < UserData.PlayerAmount; i++)
                    {
                        if (ranBanker == i)
                        {
                            BCplayer player = m_players[(int)m_playersID[i]] as BCplayer;
                            UserData.CurBanker = player.ID;
                            player.transform.FindChild("banker").gameObject.SetActive(true);
                            player.transform.FindChild("banker").GetComponent<UISprite>().spriteName = "zhuang";
                            player.transform.FindChild("banker").animation.Play("bankerDecide");
                            break;
                        }
                    }
                }
                else if (UserData.BankerHasDecided)
                {
                    // The banker was already fixed elsewhere, so CurBanker is kept and only the
                    // bidders' markers are animated: the winner's marker shows the banker sprite
                    // and the rest flip.
                    for (int i = 0; i < UserData.PlayerAmount; i++)
                    {
                        BCplayer player = m_players[(int)m_playersID[i]] as BCplayer;
                        if (player.BankerWanted)
                        {
                            if (player.ID == UserData.CurBanker)
                            {
                                player.transform.FindChild("banker").GetComponent<UISprite>().spriteName = "zhuang";
                                player.transform.FindChild("banker").animation.Play("bankerDecide");
                            }
                            else
                            {
                                player.transform.FindChild("banker").animation.Play("bankerFlipR");
                            }
                        }
                    }
                }
                else
                {
                    // Picks uniformly among bidders: j counts bidders in seat order. With three
                    // bidders and bankeDecideID 1, the second bidder becomes banker and the other
                    // two flip.
                    int bankeDecideID = UnityEngine.Random.Range(0, UserData.BankerWantedAmount);
                    for (int i = 0, j = 0; i < UserData.PlayerAmount; i++)
                    {
                        BCplayer player = m_players[(int)m_playersID[i]] as BCplayer;
                        if (player.BankerWanted)
                        {
                            if (bankeDecideID == j++)
                            {
                                UserData.CurBanker = player.ID;
                                player.transform.FindChild("banker").GetComponent<UISprite>().spriteName = "zhuang";
                                player.transform.FindChild("banker").animation.Play("bankerDecide");
                            }
                            else
                            {
                                player.transform.FindChild("banker").animation.Play("bankerFlipR");
                            }
                        }
                    }
                }
                // Clears the banker's takings for the new hand.
                UserData.CurBankerGetMoney = 0;
                SoundManager.GetIns().PlaySound(SoundType.banker);
                yield return new WaitForSeconds(1.0f);
                StartCoroutine(EnterState(State.Wager));
                break;

            case State.Wager: //set wager
                m_Tips.gameObject.SetActive(true);
                m_Tips.spriteName = "tishilan2";
                // CurBanker holds a player ID. When the local player (ID 0) is banker there is
                // nothing to wager, so the wager panel and countdown are skipped.
                if (UserData.CurBanker != 0)
                {
                    m_UIwager.gameObject.SetActive(true);
                    TimeCountDownEnable(true, State.WagerDecide, UserData.OperateTimeLimit);
                }
                else
                {
                    StartCoroutine(EnterState(State.WagerDecide));
                }
                break;

            case State.WagerDecide:
                m_Tips.gameObject.SetActive(false);
                TimeCountDownEnable(false, State.Start);
                m_UIwager.gameObject.SetActive(false);
                SoundManager.GetIns().PlaySound(SoundType.wager);
                OnChangeState(state);
                yield return new WaitForSeconds(1.0f);
                StartCoroutine(EnterState(State.Deal));
                break;

            case State.Deal: //deal card
                // Deals round-robin with a 0.1 s pause per card; deck position i goes to seat i %
                // PlayerAmount. The flag passed to DealCard is true only for seat 0.
                for (int i = 0; i < UserData.PlayerAmount * 5; i++)
                {
                    int index = i % UserData.PlayerAmount;
                    (m_players[(int)m_playersID[index]] as BCplayer).DealCard(
                        m_pokers[i] as BCcard, index == 0, m_cardsSrc[i]);
                    SoundManager.GetIns().PlaySound(SoundType.deal);
                    yield return new WaitForSeconds(0.1f);
                }
                yield return new WaitForSeconds(1.0f);
                StartCoroutine(EnterState(State.ChangeCard));
                break;

            case State.ChangeCard: //change card if needed yes or no
                m_UIchangeCard.gameObject.SetActive(true);
                // The Normal1 style hides the cost and balance labels; other styles show the
                // yuanbao cost of a change next to the saved balance.
                if (UserData.GameStyle == GameStyleDataAsset.Style.Normal1)
                {
                    m_UIchangeCard.FindChild("tip").FindChild("bg").GetComponent<UISprite>().spriteName = "hplan2";
                    m_UIchangeCard.FindChild("tip").FindChild("bg").GetComponent<UISprite>().MakePixelPerfect();
                    m_UIchangeCard.FindChild("tip").FindChild("need").gameObject.SetActive(false);
                    m_UIchangeCard.FindChild("tip").FindChild("owned").gameObject.SetActive(false);
                }
                else
                {
                    GameStyleDataAsset.Data gamestyle = GameManager.GetIns().GetGameStyleData(UserData.GameStyle);
                    m_UIchangeCard.FindChild("tip").FindChild("bg").GetComponent<UISprite>().spriteName = "hplan";
                    m_UIchangeCard.FindChild("tip").FindChild("bg").GetComponent<UISprite>().MakePixelPerfect();
                    m_UIchangeCard.FindChild("tip").FindChild("need").gameObject.SetActive(true);
                    m_UIchangeCard.FindChild("tip").FindChild("need").GetComponent<UILabel>().text = gamestyle.m_yuanbaoChangeCard.ToString();
                    m_UIchangeCard.FindChild("tip").FindChild("owned").gameObject.SetActive(true);
                    m_UIchangeCard.FindChild("tip").FindChild("owned").GetComponent<UILabel>().text = BC_Saver.getYuanbao().ToString();

                }
                // The change-card decision gets twice the usual time limit before the countdown
                // enters Inplay.
                TimeCountDownEnable(true, ManagerBase.State.Inplay, UserData.OperateTimeLimit * 2);
                SoundManager.GetIns().PlaySound(SoundType.banker);
                break;

            case State.Inplay:
                m_UIchangeCard.gameObject.SetActive(false);
                TimeCountDownEnable(false, State.Start);
                m_Tips.gameObject.SetActive(true);
                m_Tips.spriteName = "tishilan";
                m_UIcalculator.gameObject.SetActive(true);
                m_UIbull.gameObject.SetActive(true);
                {
                    int x = -1, y = -1;
                    // Pre-checks the local player's hand; the two out values are not used here.
                    UserData.PreCheckBull = (m_players[0] as BCplayer).CheckResult(ref x, ref y);
                }
                // Only results ranked above Bull10 are announced at once with a sound and a
                // blinking button whose sprite name is built from the enum value. For every other
                // hand, both the pre-check and player 0's stored result are reset to Bull0.
                if (UserData.PreCheckBull > BCplayer.BullResult.Bull10)                   
                {
                   
                        SoundManager.GetIns().PlaySound(SoundType.spcard);
                        m_UIbull.FindChild("Show").FindChild("Background").GetComponent<UISprite>().spriteName = "btbull" + (int)UserData.PreCheckBull;
                        m_UIbull.FindChild("Show").GetComponent<EffectBling>().enabled = true;
                    

                }
                else
                {
                    UserData.PreCheckBull = BCplayer.BullResult.Bull0;
                    (m_players[0] as BCplayer).CardResult = BCplayer.BullResult.Bull0;
                }

                OnChangeState(state);
                // Play gets three times the usual time limit before Result.
                TimeCountDownEnable(true, ManagerBase.State.Result, UserData.OperateTimeLimit * 3);
                break;

            case ManagerBase.State.Result:
                m_Tips.gameObject.SetActive(false);
                TimeCountDownEnable(false, State.Start);
                m_UIcalculator.gameObject.SetActive(false);
                m_UIbull.gameObject.SetActive(false);
                // Clears the selection frame that Start assigned.
                GameManager.GetIns().SetSelFrame(null);
                GetDelayTimeShowCard(1, UserData.PlayerAmount + 1, 10);
                OnChangeState(state);
                // The wait grows with the table: 4 players gives 6 seconds before ResultShow.
                yield return new WaitForSeconds(UserData.PlayerAmount + 2.0f);
                StartCoroutine(EnterState(State.ResultShow));
                break;

            case ManagerBase.State.ResultShow:
                // ResultShow only notifies listeners; this method never moves from it to
                // ResultProcess itself.
                OnChangeState(state);
                break;

            case ManagerBase.State.ResultProcess:                
                {
                    /*process result every player against the banker*/
                    int perfectWin = ComparePlayerResult();
                    /*winner effect: perfect win,defeat banker...*/
                    if (perfectWin == UserData.PlayerAmount - 1) /*Perfect win*/
                    {
                        // CompToBanker returns 0 when the banker is compared with itself, so the
                        // largest possible count is PlayerAmount - 1, meaning every other seat
                        // beat the banker. That case shakes the banker; a count of 0 shakes all
                        // the others.
                        SoundManager.GetIns().PlaySound(SoundType.thunder);
                        iTween.ShakePosition((m_players[UserData.CurBanker] as BCplayer).gameObject,  Vector2.one * 12, 1.0f);
                        yield return new WaitForSeconds(2.0f);
                    }
                    else if (perfectWin == 0) /*not win one*/
                    {
                        SoundManager.GetIns().PlaySound(SoundType.thunder);
                        for (int i = 0; i < UserData.PlayerAmount; i++)
                        {
                            int index = (int)m_playersID[i];
                            if (index != UserData.CurBanker)
                            {
                                iTween.ShakePosition((m_players[index] as BCplayer).gameObject, Vector2.one * 12, 1.0f);
                            }
                        }
                        yield return new WaitForSeconds(2.0f);

                    }                  

                    GameStyleDataAsset.Data gamestyle = GameManager.GetIns().GetGameStyleData(UserData.GameStyle);
                    for (int i = 0; i < UserData.PlayerAmount; i++)
                    {
                        BCplayer player = m_players[(int)m_playersID[i]] as BCplayer;
                        // Checks each seat for bankruptcy. A bankrupt local player ends the check:
                        // the loss banner plays and a paid continue may be offered, then the loop
                        // breaks and later seats are not checked this hand.
                        if (player.Money <= 0)
                        {
                            if (player.ID == 0)
                            {
                                StartCoroutine(ShowSpResult("lose"));
                                yield return new WaitForSeconds(1.5f);
                                /*check if can be pay for a game*/
                                if (GameManager.GetIns().ShowContinueUI(gamestyle.m_yuanbaoContinue, BC_Saver.getYuanbao()))
                                {
                                    yield return new WaitForSeconds(0.5f);
                                }
                                break;
                            }
                            else
                            {
                                /*combine all the points(treasure box)*/
                                StartCoroutine(ShowBonusResult(ResultType.DefeatBeauty, GameManager.GetIns().GetBounsData(player.BounsID).m_bonus));
                                // Other bankrupt players pay out their bonus display and are
                                // queued, so RemovePlayer runs only after every seat has been
                                // checked.
                                m_preRemoved.Add(player);
                                yield return new WaitForSeconds(3.0f);
                            }
                        }
                    }

                    /*Reset players when someone bankrupt*/
                    for (int i = 0; i < m_preRemoved.Count; i++)
                    {
                        (m_preRemoved[i] as BCplayer).RemovePlayer();
                    }
                    m_preRemoved.Clear();
                    yield return new WaitForSeconds(0.5f);


                    {
                        /*Check the result of five five fairy or mini five fairy*/
                        if (UserData.CurBanker == 0 && perfectWin == 0 && UserData.PlayerAmount == 5)
                        {
                            if ((m_players[0] as BCplayer).CardResult > BCplayer.BullResult.Bull10)
                            {
                                StartCoroutine(ShowSpResult("dmg"));
                            }
                            else
                            {
                                StartCoroutine(ShowSpResult("mg"));
                            }
                            yield return new WaitForSeconds(2.0f);
                        }
                        else if (UserData.ComboCount == 3)
                        {
                            StartCoroutine(ShowSpResult("3"));
                            UpdaateTreasure(UserData.MaxTreasureBox / 4,true);
                            yield return new WaitForSeconds(2.0f);
                        }
                        else if (UserData.ComboCount == 6)
                        {
                            StartCoroutine(ShowSpResult("6"));
                            // At 6, the box is paid to the local player by GetTreasureBonus.
                            StartCoroutine(GetTreasureBonus());
                            yield return new WaitForSeconds(2.0f);
                        }
                        else if (UserData.ComboCount == 9)
                        {
                            StartCoroutine(ShowSpResult("9"));
                            yield return new WaitForSeconds(2.0f);
                            StartCoroutine(ShowBonusResult(ResultType.WinBonus, gamestyle.m_bonusC9));
                            yield return new WaitForSeconds(4.0f);
                            // At 9, the local player's table money is added to the saved total
                            // before returning to the select scene, and yield break ends this
                            // coroutine.
                            BC_Saver.setMoney(BC_Saver.getMoney() + (m_players[0] as BCplayer).Money);
                            Application.LoadLevel("select");
                            yield break;
                        }

                        /*Player Single Game Complete*/
                        if (UserData.PlayerAmount == 1)
                        {
                            // If only one player remains, the game ends as a win, with the same
                            // bonus, save and scene change as the 9-combo exit.
                            StartCoroutine(ShowSpResult("win"));
                            yield return new WaitForSeconds(2.0f);
                            StartCoroutine(ShowBonusResult(ResultType.WinBonus, gamestyle.m_bonusC9));
                            yield return new WaitForSeconds(4.0f);
                            BC_Saver.setMoney(BC_Saver.getMoney() + (m_players[0] as BCplayer).Money);
                            Application.LoadLevel("select");
                            yield break;
                        }
                    }

                    // AutoStartCount is 1 during the last hand of a round, so this is the last
                    // hand of the last round; the game ends with the loss banner.
                    if (UserData.CurRound == UserData.RoundAmount && AutoStartCount == 1)
                    {
                        StartCoroutine(ShowSpResult("lose"));
                        yield return new WaitForSeconds(2.0f);
                        Application.LoadLevel("select");
                        yield break;
                    }

                    // Chips left on the table go back to the pool before the next hand.
                    WagerClear();
                    StartCoroutine(EnterState(State.Ready));
                }
                break;
        }
    }


    /***
     * Result processing
     ***/
    public override int ComparePlayerResult()
    {
        /*1 - win, 0 - lose */
        int winCount = 0;
        // Adds up CompToBanker over every seat in seat order, the banker's own seat included.
        for (int i = 0; i < UserData.PlayerAmount; i++)
        {
            winCount += CompToBanker((int)m_playersID[i]);
        }
        return winCount;
    }

    /// <summary>
    /// Returns 1 when the player beats the banker and 0 otherwise. Ties go to the banker unless
    /// both results are a plain bull ranked up to Bull9, in which case the higher GetBigPoint wins.
    /// </summary>
    public override int CompToBanker(int playerID)
    {
        /*1 - win, 0 - lose */
        int result0 = (int)(m_players[playerID] as BCplayer).CardResult;
        int result1 = (int)(m_players[UserData.CurBanker] as BCplayer).CardResult;

        if (result0 > result1)
        {
            return 1;
        }
        else if (result0 < result1)
        {
            return 0;
        }
        else
        {
            // A tie at value 0, or above Bull9, is never broken by points. For a Bull7 tie with
            // big points 12 against 12, the comparison below is not greater, so the banker still
            // wins.
            if (result0 == 0 || result0 > (int)BCplayer.BullResult.Bull9)
            {
                return 0;
            }
            else //comp the point
            {
                if ((m_players[playerID] as BCplayer).GetBigPoint() > (m_players[UserData.CurBanker] as BCplayer).GetBigPoint())
                {
                    return 1;
                }
                else
                {
                    return 0;
                }
            }
        }
    }


    override public void UpdaateTreasure(int adder,bool isbonus = false)
    {
        // An adder of 0 is the reset path: the box empties and the "win" marker shrinks to 0.1
        // scale.
        if (adder == 0)
        {
            UserData.CurTreasureBox = 0;
            m_treasure.transform.parent.FindChild("win").localScale = new Vector3(0.1f, 0.1f, 0.1f);
        }
        else
        {
            /*Add up the points of paying one's wager*/
            UserData.CurTreasureBox += adder;
            // Clamps at capacity: 4800 + 1250 with a maximum of 5000 stores 5000.
            UserData.CurTreasureBox = UserData.CurTreasureBox > UserData.MaxTreasureBox ? UserData.MaxTreasureBox : UserData.CurTreasureBox;
            // isbonus selects which marker sprite flashes.
            m_treasure.transform.parent.FindChild("win").GetComponent<UISprite>().spriteName = isbonus ? "jiang" : "sheng";
            m_treasure.transform.parent.FindChild("win").GetComponent<EffectBS>().ChangeColorAndSize();
        }
        m_treasure.fillAmount = (float)UserData.CurTreasureBox / (float)UserData.MaxTreasureBox;
        m_treasure.transform.parent.FindChild("m").GetComponent<UILabel>().text = UserData.CurTreasureBox.ToString();
        // The full-box animation needs a positive capacity, so an empty box with capacity 0 does
        // not count as full.
        if (UserData.CurTreasureBox == UserData.MaxTreasureBox && UserData.MaxTreasureBox > 0)
        {
            m_treasure.animation.Play();
            m_treasure.transform.parent.FindChild("bg").animation.Play();
        }
    }

    override public IEnumerator setupWager(int playerID, int bet, Vector3 startPos, Vector3 endPos, bool killnow = true)
    {
        SoundManager.GetIns().PlaySound(SoundType.chipanimation);
        // Both endpoints are moved 40 units along negative z before the chips animate.
        startPos = startPos + new Vector3(0, 0, -40);
        endPos = endPos + new Vector3(0, 0, -40);
        switch (bet)
        {
            // A bet of 10 sends one chip whose sprite depends on the odds: 1, 10 and 50 map to
            // chips 1, 2 and 3. Any other odds value sends no chip.
            case 10:
                if (UserData.CurOdds == 1)
                {
                    /*1 Odds: 1 yellow chip*/
                    StartCoroutine(WagerMove(playerID, 1, startPos, endPos, killnow));
                }
                else if (UserData.CurOdds == 10)
                {
                    /*10 Odds: 1 blue chip*/
                    StartCoroutine(WagerMove(playerID, 2, startPos, endPos, killnow));
                }
                else if (UserData.CurOdds == 50)
                {
                    /*50 Odds: 1 red chip*/
                    StartCoroutine(WagerMove(playerID, 3, startPos, endPos, killnow));
                }
                break;
            case 20:
                // Larger bets send a short stack, two chips for 20 and three for 50, each 5 units
                // higher than the last and started 0.1 s apart. Bet values other than 10, 20 and
                // 50 send nothing.
                for (int i = 0; i < 2; i++)
                {
                    StartCoroutine(WagerMove(playerID, 4, startPos,
                        endPos + new Vector3(0, i * 5, 0), killnow));
                    yield return new WaitForSeconds(0.1f);
                }
                break;
            case 50:
                for (int i = 0; i < 3; i++)
                {
                    StartCoroutine(WagerMove(playerID, 5, startPos,
                         endPos + new Vector3(0, i * 5, 0), killnow));
                    yield return new WaitForSeconds(0.1f);
                }
                break;
        }
    }

    override public IEnumerator GetTreasureBonus()
    {
        BCplayer player0 = m_players[0] as BCplayer;
        // Pays the whole box to the local player, then flies chips in proportion to the fill: 2600
        // of 5000 gives 5.2, truncated to 5 chips.
        player0.Money += UserData.CurTreasureBox;
        int wagerCount = (int)((float)UserData.CurTreasureBox /(float)UserData.MaxTreasureBox * 10);
        // At least one chip flies even when the fill truncates to 0.
        wagerCount = wagerCount == 0 ? 1 : wagerCount;
        for (int i = 0; i < wagerCount; i++)
        {
            // Int Random.Range(1, 6) picks chip sprites 1 to 5; each flies along the curved path.
            StartCoroutine(WagerMove(0, UnityEngine.Random.Range(1, 6), m_treasure.transform.position,
               player0.transform.FindChild("icon").position, true, true));
            yield return new WaitForSeconds(0.1f);
        }
        // The box resets after every chip has started its flight.
        UpdaateTreasure(0);
    }

    /***
     * Global function called in the game 
     ***/
    IEnumerator WagerMove(int playerID, int wagerID, Vector3 startPos, Vector3 endPos, bool killnow, bool bezier = false)
    {
        // Reuses the first stored chip named with this player's id, taking it off the list while
        // it moves; if none is stored, a new chip is spawned from the pool under the card parent.
        Transform wager = null;
        for (int i = 0; i < m_wagers.Count; i++)
        {
            if ((m_wagers[i] as Transform).name == playerID.ToString())
            {
                wager = m_wagers[i] as Transform;
                m_wagers.Remove(wager);
                break;
            }
        }

        if (wager == null)
        {
          GameObject bet = (GameObject)Resources.Load("Prefabs/Wager");
          wager = m_pools.Spawn(bet.transform);
          wager.parent = m_UIpokerParent;
           
        }
        wager.position = startPos;
        wager.GetComponent<UISprite>().spriteName = "texas_chip" + wagerID;
        if (bezier)
        {
            Vector3[] vs = new Vector3[3];
            vs[0] = startPos;
            vs[2] = endPos;
            // The curve's middle point is the midpoint shifted by (-100, 100): from (0, 0) to
            // (200, 0) it passes near (0, 100). The curved flight takes 2 s and the straight one 1
            // s.
            vs[1] = (vs[0] + vs[2]) / 2 + new Vector3(-100, 100, 0);
            iTween.MoveTo(wager.gameObject, iTween.Hash("path", vs, "time", 2, "easeType", iTween.EaseType.easeOutExpo));
            yield return new WaitForSeconds(2.0f);
        }
        else
        {
            iTween.MoveTo(wager.gameObject, endPos, 1.0f);
            yield return new WaitForSeconds(1.0f);
        }
        // A killed chip goes straight back to the pool; a kept one is renamed with its owner's id
        // and stored so a later WagerMove for that player picks it up.
        if (killnow)
        {
            m_pools.Despawn(wager);
        }
        else
        {
            wager.name = playerID.ToString();
            m_wagers.Add(wager);
        }
    }

   void WagerClear()
    {
        for (int i = 0; i < m_wagers.Count; i++)
        {
            // Returns every stored chip to the pool and empties the list.
            m_pools.Despawn(m_wagers[i] as Transform);
        }
        m_wagers.Clear();
    }

    /*changing state data access*/
    public override void AddChangeState(EventHandler e)
    {
        // Lets other scripts subscribe to state changes through the ManagerBase type.
        OnChangeState += e;
    }
    public override void DelChangeState(EventHandler e)
    {
        // Unsubscribes a handler added through AddChangeState.
        OnChangeState -= e;
    }

}
