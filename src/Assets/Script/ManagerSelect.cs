/*
 * Runs the selection screen. Awake sets the game style to Select, hides the side panels, draws the
 * level stars, the currency labels and the photo grid, and subscribes to GameManager's shop event.
 * Start passes UI pieces to GameManager, restores the volume sliders and checks the saved bonus
 * time against the current level's bonus timer. It then either shows the bonus as ready or starts
 * the ProcBonus countdown. SetMoney, SetYuanbao, SetTip and SetExp save the new value first, then
 * fly a marker from the bonus icon to its counter before refreshing labels.
 */
using System;
using UnityEngine;

public class ManagerSelect : MonoBehaviour
{
    public Transform m_UIgame;
    public Transform m_UIlevel;
    public Transform m_UImoney;
    public Transform m_UItip;
    public Transform m_UIFrameSelect;
    public Transform m_UIShop;
    public Transform m_UIComboGame;
    public Transform m_UISetup;
    public Transform m_UIPhoto;
    public Transform m_UIBeauty;
    public Transform m_UIHelp;
    public Transform m_UIWaiting;
    /// <summary>
    /// Bonus gauge: its fillAmount shows progress toward the next bonus, and its position is where
    /// every marker flight starts.
    /// </summary>
    public UISprite m_UIbonus;
    /// <summary>
    /// Countdown label, visible only while ProcBonus is running.
    /// </summary>
    public UILabel m_timeBonus;
    public EffectBS m_bs;
    /// <summary>
    /// Markers flown by SetMoney, SetYuanbao, SetTip and SetExp; each coroutine parks its marker at
    /// (10000, 10000, 0) when the flight ends.
    /// </summary>
    public Transform m_bonusM;
    public Transform m_bonusY;
    public Transform m_bonusT;
    public Transform m_bonusE;

    public enum State
    {
        Ready,
        Start,
        Banker,
        BankerDecide,
        Wager,
        WagerDecide,
        Deal,
        Inplay,
        Result,
        ResultShow,

    }
    static ManagerSelect instance;
    /// <summary>
    /// Finds a scene instance on first use, or instantiates "Prefabs/ManagerSelect" from Resources
    /// if there is none. Unity's overloaded == makes a destroyed instance compare equal to null, so
    /// the lookup runs again after a scene change.
    /// </summary>
    public static ManagerSelect GetIns()
    {
        
        if(instance == null)
        {
            instance = (ManagerSelect)GameObject.FindObjectOfType(typeof(ManagerSelect));

            if (instance == null) 
            {
                instance = ((GameObject)GameObject.Instantiate(Resources.Load("Prefabs/ManagerSelect"))).GetComponent<ManagerSelect>();
            }
        }
        return instance;
    }
    void Awake()
    {
        // Set before any refresh, because UpdateUICombo reads UserData.GameStyle to pick its data
        // and highlight.
        UserData.GameStyle = GameStyleDataAsset.Style.Select;
        m_UItip.gameObject.SetActive(false);
        m_UIShop.gameObject.SetActive(false);
        m_UIComboGame.gameObject.SetActive(false);
        m_UIPhoto.gameObject.SetActive(false);
        m_UIBeauty.gameObject.SetActive(false);
        m_UISetup.gameObject.SetActive(false);
        m_UIHelp.gameObject.SetActive(false);
        m_timeBonus.gameObject.SetActive(false);
        m_UIWaiting.gameObject.SetActive(false);
        // Blinking stays off until the bonus is ready; Start or ProcBonus turns it back on.
        m_UIbonus.GetComponent<EffectBling>().enabled = false;

        UpdateLevel();
        UpdateMoney();
        UpdatePhoto();
        // OnDestroy removes this handler. A new delegate for the same method and target compares
        // equal, so the -= there removes it.
        GameManager.GetIns().OnShopSuccess += new GameManager.EventHandler(OnShopSucess);
        // Cleared so that a stale flag does not make ProcBonus reset its countdown on its first
        // tick.
        UserData.ForceUpdateBonusTime = false;
    }

    void OnDestroy()
    {
        GameManager.GetIns().OnShopSuccess -= new GameManager.EventHandler(OnShopSucess);
    }

    void Start()
    {

       
        GameManager.GetIns().SetBS(m_bs);
        m_bs.ChangeColor(false);
        // Slider positions come from the saved volumes, which OnChangeMusic and OnChangeSound
        // write.
        m_UISetup.FindChild("SliderMusic").GetComponent<UISlider>().sliderValue = BC_Saver.getMusicVol();
        m_UISetup.FindChild("SliderSound").GetComponent<UISlider>().sliderValue = BC_Saver.getSoundVol();

        GameManager.GetIns().SetSelFrame(m_UIFrameSelect);

        // This screen has no continue panel, so GameManager is given null.
        GameManager.GetIns().SetContinueUI(null);

        GameManager.GetIns().SetShopUI(m_UIShop);

        


        SoundManager.GetIns().PlayMusic(MusicType.menumusic);

        // The bonus time is stored as a DateTime binary value. The elapsed time is measured
        // against the local clock.
        System.DateTime oldTime = System.DateTime.FromBinary(BC_Saver.getBonusTime());
        System.DateTime curTime = System.DateTime.Now;
       
        System.TimeSpan eTime = curTime - oldTime;
        LevelDataAsset.data levelInfo = GameManager.GetIns().GetLevelData(BC_Saver.getLevel());
        // Example with m_bonustimer 600: 700 s elapsed shows the bonus as ready, while 150 s
        // elapsed fills the gauge to 0.25 and starts the countdown.
        if (eTime.TotalSeconds >= levelInfo.m_bonustimer)
        {
            m_UIbonus.fillAmount = 1.0f;
            m_UItip.gameObject.SetActive(true);
            m_UItip.animation.Play();
            m_UIbonus.GetComponent<EffectBling>().enabled = true;
        }
        else
        {
            m_UIbonus.fillAmount = (float)eTime.TotalSeconds/levelInfo.m_bonustimer;
            StartCoroutine(ProcBonus());
        }
        SoundManager.GetIns().PlaySound("Sound/voice/VO_HuanYingGuangLin");
    }

    /// <summary>
    /// Called by GameManager after a purchase. It hides the waiting panel, then shows a message
    /// built from a text entry and the new balance. The gift case also shows the card-tip count.
    /// Labels are refreshed only on success.
    /// </summary>
    void OnShopSucess(bool result,Bt_FrameSelect.EType t)
    {
        GetIns().m_UIWaiting.gameObject.SetActive(false);
        if(result == true)
        {
            switch (t)
            {
                case Bt_FrameSelect.EType.SucessBuyYuanbao:
                    GameManager.GetIns().ShowSelectFrame(t, GameManager.GetIns().GetTextData(62,BC_Saver.getYuanbao().ToString()));
                    break;
                case Bt_FrameSelect.EType.SucessBuyMoney:
                    GameManager.GetIns().ShowSelectFrame(t, GameManager.GetIns().GetTextData(63, BC_Saver.getMoney().ToString()));
                    break;
                case Bt_FrameSelect.EType.SucessBuyTip:
                    GameManager.GetIns().ShowSelectFrame(t, GameManager.GetIns().GetTextData(64, BC_Saver.getCardTip().ToString()));
                    break;
                case Bt_FrameSelect.EType.SuccessBuyGift:
                    GameManager.GetIns().ShowSelectFrame(t, GameManager.GetIns().GetTextData(76, BC_Saver.getCardTip().ToString()));
                    break;
            }
            UpdateMoney();
        }
        else
        {
            // On failure the message uses text entry 65, and no balance label is refreshed.
            GameManager.GetIns().ShowSelectFrame(t,GameManager.GetIns().GetTextData(65,BC_Saver.getCardTip().ToString()));
        }
    }
    /// <summary>
    /// Draws the level stars and may level the player up. Filled stars equal saved exp divided by
    /// m_levelOdds, so m_levelOdds must not be zero. m_UIlevel must have children Star0 to Star6.
    /// </summary>
    public void UpdateLevel()
    {
        int level = BC_Saver.getLevel();
        LevelDataAsset.data data = GameManager.GetIns().GetLevelData(level);
        int exp = BC_Saver.getExp() / data.m_levelOdds;
        for (int i = 0; i < 7; ++i)
        {
            Transform t = m_UIlevel.FindChild("Star"+i);
            if (i < data.m_count)
            {
                // Example: m_levelOdds 2, m_count 5 and saved exp 7 give 3 filled stars. Stars 0–2
                // use "dt_star2", stars 3–4 use "dt_star0", and stars 5–6 are shrunk.
                t.GetComponent<UISprite>().spriteName = "dt_star"+((exp > i) ? data.m_levelOdds : 0);
                t.GetComponent<UISprite>().MakePixelPerfect();
            }
            else
            {
                t.localScale = new Vector3(0.1f, 0.1f, 0.1f);
            }
        }
        // The level-up happens only on exact equality. It saves the next level with exp 0, then
        // redraws the stars from the next level's data, so all of them show as empty.
        if (exp == data.m_count)
        {
            level++;
            exp = 0;
            BC_Saver.setLevel(level);
            BC_Saver.setExp(exp);
            data = GameManager.GetIns().GetLevelData(level);
            for (int i = 0; i < 7; ++i)
            {
                Transform t = m_UIlevel.FindChild("Star" + i);
                if (i < data.m_count)
                {
                    t.GetComponent<UISprite>().spriteName = "dt_star" + ((exp > i) ? data.m_levelOdds : 0);
                    t.GetComponent<UISprite>().MakePixelPerfect();
                }
                else
                {
                    t.localScale = new Vector3(0.1f, 0.1f, 0.1f);
                }
            }

        }
        m_UIlevel.FindChild("lv").GetComponent<UILabel>().text = "Lv " + BC_Saver.getLevel();

        // Game2 takes its first sprite above level 1 and Game3 above level 3, unless the matching
        // saved limit value is positive. Example: at level 3, Game2 gets "dt_yazhou" and Game3
        // gets "dt_shijie2".
        if(BC_Saver.getLevel() > 1 || BC_Saver.getNoGame2Limit() > 0)
        {
            m_UIgame.FindChild("Game2").FindChild("Background").GetComponent<UISprite>().spriteName = "dt_yazhou";
        }
        else
        {
            m_UIgame.FindChild("Game2").FindChild("Background").GetComponent<UISprite>().spriteName = "dt_yazhou2";
        }
        if (BC_Saver.getLevel() > 3 || BC_Saver.getNoGame3Limit() > 0)
        {
            m_UIgame.FindChild("Game3").FindChild("Background").GetComponent<UISprite>().spriteName = "dt_shijie";
        }
        else
        {
            m_UIgame.FindChild("Game3").FindChild("Background").GetComponent<UISprite>().spriteName = "dt_shijie2";
        }

        //model gmae
        if(BC_Saver.getLevel() >= 3 || BC_Saver.getNoCmoboGame2Limit() > 0)
        {
            m_UIComboGame.FindChild("btLv2").FindChild("lock").gameObject.SetActive(false);
        }
        else
        {
            m_UIComboGame.FindChild("btLv2").FindChild("lock").gameObject.SetActive(true);
        }
        if (BC_Saver.getLevel() >= 9 || BC_Saver.getNoCmoboGame3Limit() > 0)
        {
            m_UIComboGame.FindChild("btLv3").FindChild("lock").gameObject.SetActive(false);
        }
        else
        {
            m_UIComboGame.FindChild("btLv3").FindChild("lock").gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Copies the saved money, yuanbao and tip counts into both the main panel and the combo panel,
    /// so the two always show the same values.
    /// </summary>
    public void UpdateMoney()
    {
        m_UImoney.FindChild("money").GetComponent<UILabel>().text = "" + BC_Saver.getMoney();

        m_UImoney.FindChild("yuanbao").GetComponent<UILabel>().text = "" + BC_Saver.getYuanbao();
        m_UImoney.FindChild("tip").GetComponent<UILabel>().text = "" + BC_Saver.getCardTip();
        m_UIComboGame.FindChild("money").GetComponent<UILabel>().text = "" + BC_Saver.getMoney();
        m_UIComboGame.FindChild("yuanbao").GetComponent<UILabel>().text = "" + BC_Saver.getYuanbao();
        m_UIComboGame.FindChild("tip").GetComponent<UILabel>().text = "" + BC_Saver.getCardTip();


    }
    /// <summary>
    /// Fills the combo panel from the data for the current GameStyle. Each bonus label shows the
    /// first list entry, so those lists must not be empty.
    /// </summary>
    public void UpdateUICombo()
    {
        GameStyleDataAsset.Data data = GameManager.GetIns().GetGameStyleData(UserData.GameStyle);
        m_UIComboGame.FindChild("bonus1").GetComponent<UILabel>().text = data.m_bonusC3.m_list[0].m_val.ToString();
        m_UIComboGame.FindChild("bonus2").GetComponent<UILabel>().text = data.m_bonusC6.m_list[0].m_val.ToString();
        m_UIComboGame.FindChild("bonus3").GetComponent<UILabel>().text = data.m_bonusC9.m_list[0].m_val.ToString();

        m_UIComboGame.FindChild("btStart").FindChild("label").GetComponent<UILabel>().text = data.m_yuanbaoFixUsed.ToString();
        // Only the selected level button's background is shown. Any style other than Combo1–3
        // leaves the backgrounds unchanged.
        if(UserData.GameStyle == GameStyleDataAsset.Style.Combo1)
        {
            m_UIComboGame.FindChild("btLv1").FindChild("Background").gameObject.SetActive(true);
            m_UIComboGame.FindChild("btLv2").FindChild("Background").gameObject.SetActive(false);
            m_UIComboGame.FindChild("btLv3").FindChild("Background").gameObject.SetActive(false);
        }
        else if(UserData.GameStyle == GameStyleDataAsset.Style.Combo2)
        {
            m_UIComboGame.FindChild("btLv1").FindChild("Background").gameObject.SetActive(false);
            m_UIComboGame.FindChild("btLv2").FindChild("Background").gameObject.SetActive(true);
            m_UIComboGame.FindChild("btLv3").FindChild("Background").gameObject.SetActive(false);
        }
        else if (UserData.GameStyle == GameStyleDataAsset.Style.Combo3)
        {
            m_UIComboGame.FindChild("btLv1").FindChild("Background").gameObject.SetActive(false);
            m_UIComboGame.FindChild("btLv2").FindChild("Background").gameObject.SetActive(false);
            m_UIComboGame.FindChild("btLv3").FindChild("Background").gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Lays out beauty cards three to a row. Row i holds ids i*3+1 to i*3+3. Rows are found by name
    /// and reused, so calling this again creates no duplicate rows.
    /// </summary>
    public void UpdatePhoto()
    {
        int count = GameManager.GetIns().GetBeautyCount();

        Transform list = m_UIPhoto.FindChild("List_Card").FindChild("List").GetChild(0);
        // Example: a count of 7 gives ceil(7/3) = 3 rows. The last row holds id 7, and its cells 8
        // and 9 are hidden when GetBeautyData returns null.
        for (int i = 0; i < Mathf.CeilToInt(count / 3f); ++i)
        {
            Transform t = list.FindChild(i.ToString());
            if (t == null)
            {
                t = ((GameObject)GameObject.Instantiate(Resources.Load("Prefabs/Item_Card"))).transform;
                t.name = i.ToString();
                t.parent = list;
                t.localPosition = Vector3.zero;
                t.localScale = Vector3.one * 2f;
            }
            for (int j = 1; j <= 3; ++j)
            {
                int beautyId = i * 3 + j;
                BeautyDataAsset.Data data = GameManager.GetIns().GetBeautyData(beautyId);
                if(data != null)
                {
                    // Only the LOCK_BEAUTY_1 result shows the real icon and name; any other value
                    // shows the "wenhao" placeholder and "???".
                    if (BC_Saver.isUnLockedBeauty(beautyId) == (int)BC_Saver.ELockBeauty.LOCK_BEAUTY_1)
                    {
                        t.FindChild(j.ToString()).FindChild("icon").GetComponent<UISprite>().spriteName = "icon"+ data.m_id;
                        t.FindChild(j.ToString()).FindChild("name").GetComponent<UILabel>().text = data.m_name;

                    }
                    else
                    {
                        t.FindChild(j.ToString()).FindChild("icon").GetComponent<UISprite>().spriteName = "wenhao";
                        t.FindChild(j.ToString()).FindChild("name").GetComponent<UILabel>().text = "???";
                    }
                    t.FindChild(j.ToString()).FindChild("icon").GetComponent<UISprite>().MakePixelPerfect();
                }
                else
                    t.FindChild(j.ToString()).gameObject.SetActive(false);
            }
        }
        // UIGrid lays out its children again on its next update, which places any rows created
        // above.
        list.GetComponent<UIGrid>().repositionNow = true; // repostition  
    }

    /// <summary>
    /// The new total is saved before the animation starts, so stopping the coroutine early still
    /// keeps the money. The label changes only when the flight ends.
    /// </summary>
    public System.Collections.IEnumerator SetMoney(int adder)
    {
        UILabel text = m_UImoney.FindChild("money").GetComponent<UILabel>();
        int money = BC_Saver.getMoney();
        BC_Saver.setMoney(money + adder);



        Vector3[] vs = new Vector3[3];
        vs[0] = m_UIbonus.transform.position + new Vector3(0, 0, -10);
        vs[2] = m_UImoney.FindChild("m").position + new Vector3(0, 0, -10);
        // The middle point bends the path into an arc. Example: from (0,0) to (400,0), the
        // midpoint (200,0) plus (-200,200) gives (0,200). Both ends sit 10 units nearer in z.
        vs[1] = (vs[0] + vs[2]) / 2 + new Vector3(-200, 200, 0);
        m_bonusM.position = vs[0];
        m_bonusM.localScale = new Vector3(2.0f, 2.0f, 2.0f);
        m_bonusM.FindChild("Label").GetComponent<UILabel>().text = adder.ToString();
        iTween.MoveTo(m_bonusM.gameObject, iTween.Hash("path", vs,"time", 2, "easeType", iTween.EaseType.easeOutExpo));
        // The move lasts 2 s. After 1.5 s the marker shrinks over 0.5 s, and after another 0.6 s
        // it is parked.
        yield return new WaitForSeconds(1.5f);
        iTween.ScaleTo(m_bonusM.gameObject, new Vector3(0.1f, 0.1f, 0.1f), 0.5f);
        yield return new WaitForSeconds(0.6f);
        m_bonusM.position = new Vector3(10000, 10000, 0);
        // The money label jumps straight to the saved total instead of counting up.
        text.text = "" + BC_Saver.getMoney();
        m_UIComboGame.FindChild("money").GetComponent<UILabel>().text = "" + BC_Saver.getMoney();
    }

    /// <summary>
    /// Works like SetMoney, but waits 2.1 s after the shrink starts and then counts the label up
    /// one frame per unit.
    /// </summary>
    public System.Collections.IEnumerator SetYuanbao(int adder)
    {
        UILabel text = m_UImoney.FindChild("yuanbao").GetComponent<UILabel>();
        int yuanbao = BC_Saver.getYuanbao();
        BC_Saver.setYuanbao(yuanbao + adder);



        Vector3[] vs = new Vector3[3];
        vs[0] = m_UIbonus.transform.position + new Vector3(0, 0, -10);
        vs[2] = m_UImoney.FindChild("y").position + new Vector3(0, 0, -10);
        vs[1] = (vs[0] + vs[2]) / 2 + new Vector3(-100, 100, 0);
        m_bonusY.position = vs[0];
        m_bonusY.localScale = new Vector3(2.0f, 2.0f, 2.0f);
        m_bonusY.FindChild("Label").GetComponent<UILabel>().text = adder.ToString();
        iTween.MoveTo(m_bonusY.gameObject, iTween.Hash("path", vs, "time", 2, "easeType", iTween.EaseType.easeOutExpo));
        yield return new WaitForSeconds(1.5f);
        iTween.ScaleTo(m_bonusY.gameObject, new Vector3(0.1f,0.1f, 0.1f), 0.5f);
        yield return new WaitForSeconds(2.1f);
        m_bonusY.position = new Vector3(10000, 10000, 0);

        // Example: starting at 10 with adder 3, the label shows 10, 11 and 12 on successive
        // frames, then the saved 13. A zero or negative adder skips straight to the total.
        for (int i = 0; i < adder; ++i)
        {
            text.text = "" + (yuanbao + i);
            yield return null;
        }
        text.text = "" + BC_Saver.getYuanbao(); ;
        m_UIComboGame.FindChild("yuanbao").GetComponent<UILabel>().text = "" + BC_Saver.getYuanbao();
    }
    /// <summary>
    /// Same flow as SetYuanbao for card tips, with a flatter arc that bends only sideways by -200.
    /// </summary>
    public System.Collections.IEnumerator SetTip(int adder)
    {
        UILabel text = m_UImoney.FindChild("tip").GetComponent<UILabel>();
        int tip = BC_Saver.getCardTip();
        BC_Saver.setCardTip(tip + adder);

        Vector3[] vs = new Vector3[3];
        vs[0] = m_UIbonus.transform.position + new Vector3(0, 0, -10);
        vs[2] = m_UImoney.FindChild("t").position + new Vector3(0, 0, -10);

        vs[1] = (vs[0] + vs[2]) / 2 + new Vector3(-200, 0, 0);
        m_bonusT.position = vs[0];
        m_bonusT.localScale = new Vector3(2.0f, 2.0f, 2.0f);
        m_bonusT.FindChild("Label").GetComponent<UILabel>().text = adder.ToString();
        iTween.MoveTo(m_bonusT.gameObject, iTween.Hash("path", vs, "time", 2, "easeType", iTween.EaseType.easeOutExpo));
        yield return new WaitForSeconds(1.5f);
        iTween.ScaleTo(m_bonusT.gameObject, new Vector3(0.1f, 0.1f, 0.1f), 0.5f);
        yield return new WaitForSeconds(2.1f);
        m_bonusT.position = new Vector3(10000, 10000, 0);
        
        for (int i = 0; i < adder; ++i)
        {
            text.text = "" + (tip+i);
            yield return null;
        }
        text.text = "" + BC_Saver.getCardTip(); ;
        m_UIComboGame.FindChild("tip").GetComponent<UILabel>().text = "" + BC_Saver.getCardTip();
    }
    /// <summary>
    /// Flies the experience marker to the level panel without scaling or labelling it, then adds
    /// experience.
    /// </summary>
    public System.Collections.IEnumerator SetExp(int adder)
    {
    
        

        Vector3[] vs = new Vector3[3];
      
        vs[0] = m_UIbonus.transform.position + new Vector3(0, 0, -10);
        vs[2] = m_UIlevel.position + new Vector3(0, 0, -10);
        vs[1] = (vs[0] + vs[2]) / 2 + new Vector3(-300, 0, 0);
        m_bonusE.position = vs[0];
        
        iTween.MoveTo(m_bonusE.gameObject, iTween.Hash("path", vs, "time", 2, "easeType", iTween.EaseType.easeOutExpo));

        yield return new WaitForSeconds(2.1f);

        m_bonusE.position = new Vector3(10000, 10000, 0);
        // Experience grows by exactly one per call. UpdateLevel then redraws the stars and may
        // raise the level.
        BC_Saver.setExp(BC_Saver.getExp() + 1);
        UpdateLevel();
    }
    /// <summary>
    /// Counts down once per second until the bonus is ready. It starts from the elapsed whole
    /// seconds, capped at m_bonustimer. Example: timer 600 and 150.7 s elapsed give time 150, which
    /// means 450 ticks with the label first showing 450.
    /// </summary>
    public System.Collections.IEnumerator ProcBonus()
    {
        LevelDataAsset.data data = GameManager.GetIns().GetLevelData(BC_Saver.getLevel());
        m_timeBonus.gameObject.SetActive(true);

        System.DateTime oldTime = System.DateTime.FromBinary(BC_Saver.getBonusTime());
        System.DateTime curTime = System.DateTime.Now;
        System.TimeSpan eTime = curTime - oldTime;
        double elapsedSeconds = eTime.TotalSeconds;
        int time = (int)data.m_bonustimer;
        if (elapsedSeconds < data.m_bonustimer)
        {
            time = (int)elapsedSeconds;
        }
        // The bound is evaluated again on every pass, so a recomputed time after a forced update
        // also changes how many ticks remain.
        for (int i = 0; i < data.m_bonustimer - time; ++i)
        {
            // WaitForSeconds follows scaled game time, so the count can fall behind the wall
            // clock. The flag resyncs the count against the oldTime read when the coroutine
            // started.
            if(UserData.ForceUpdateBonusTime)
            {
                UserData.ForceUpdateBonusTime = false;
                elapsedSeconds = (System.DateTime.Now - oldTime).TotalSeconds;
                time = (int)data.m_bonustimer;
                if (elapsedSeconds < data.m_bonustimer)
                {
                    time = (int)elapsedSeconds;
                }
                // The reset to 0 is used in this same pass; ++i then advances to 1 as normal.
                i = 0;
            }
            m_UIbonus.fillAmount = (time + i) / data.m_bonustimer;
            m_timeBonus.text = GameManager.GetIns().GetTextData(48, (data.m_bonustimer - time - i).ToString());
            yield return new WaitForSeconds(1.0f);
        }
        

        // Puts the screen into the same bonus-ready state as Start's ready branch and hides the
        // countdown.
        m_UIbonus.fillAmount = 1.0f;
        m_UItip.gameObject.SetActive(true);
        m_UItip.animation.Play();
        m_UIbonus.GetComponent<EffectBling>().enabled = true;
        m_timeBonus.gameObject.SetActive(false);
    }
    public void OnChangeMusic(float v)
    {
        // Saves the volume so that Start can restore the slider position next time, and applies it
        // at once.
        BC_Saver.setMusicVol(v);
        SoundManager.GetIns().setMusicVolume(v);
    }
    public void OnChangeSound(float v)
    {
        BC_Saver.setSoundVol(v);
        SoundManager.GetIns().setSoundVolume(v);
    }
}
