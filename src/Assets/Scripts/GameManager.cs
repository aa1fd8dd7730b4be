/*
 * Keeps one persistent GameManager that loads the game's data assets, seeds save values on first
 * run, sends purchase requests to the Android activity, and shows the shared message box and
 * continue panel. GetIns finds or creates the instance. Awake loads the data and seeds BC_Saver,
 * and Start captures the activity that BuyProduct calls. Purchase results come back through the
 * public string-argument callbacks. onSuccess picks the reward from UserData.CurSelectFunc, which
 * ShowSelectFrame and ShowContinueUI set, so the last dialog shown decides what is granted. Scene
 * UI must be registered through SetSelFrame, SetContinueUI and SetBS before ShowSelectFrame,
 * ShowContinueUI or CanEnterGame use it.
 */
using UnityEngine;
using System.Collections;

public class GameManager : MonoBehaviour
{
	private TextDataAsset m_textdata;
	private LevelDataAsset m_leveldata;
	private BeautyDataAsset	m_beautydata;
	private BounsDataAsset m_bounsdata;
	private GameStyleDataAsset m_gamestyledata;

	private Transform m_selFrame;
	private EffectBS m_bs;
	private Transform m_ContinueUI;
	private Transform m_ShopUI;
	/// <summary>
	/// Cached singleton; Unity's overloaded bool test treats a destroyed object as false, so GetIns
	/// searches again after a scene teardown.
	/// </summary>
	private static GameManager instance;			// 静态实例
	
	/// <summary>
	/// Searches the loaded scene first; only if none exists does it instantiate the Resources
	/// prefab, rename it and mark it to survive scene loads.
	/// </summary>
	public static GameManager GetIns()
	{
		if (!instance) {
			instance = (GameManager)FindObjectOfType(typeof(GameManager));
			if(!instance)
			{
				instance = ((GameObject)Instantiate(Resources.Load("Prefabs/GameManager"))).GetComponent<GameManager>();
				instance.name = "GameManager";
				DontDestroyOnLoad(instance);
			}
		}
		return instance;
	}


	/// <summary>
	/// Android activity handle filled in Start; BuyProduct calls through it, so purchases need
	/// Start to have run first.
	/// </summary>
	AndroidJavaObject m_playerObj;
	private void Start()
	{
		AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		if (up != null) {
			//currentActivity 这是安卓常用语  
			m_playerObj = up.GetStatic<AndroidJavaObject>("currentActivity");
		}	
	}

	/// <summary>
	/// Scene-specific manager; onSuccess uses its players list and its coroutine host for the
	/// change-card and continue rewards.
	/// </summary>
	public ManagerBase Manager { get; set; }	// 当前Manager
	/// <summary>
	/// Raised through ShopSuccess with a plain invoke, so a subscriber must be attached before any
	/// buy reward arrives.
	/// </summary>
	public event EventHandler OnShopSuccess;

	/// <summary>
	/// Awake runs before Start, so the data assets are loaded before any other component's Start
	/// can query them.
	/// </summary>
	private void Awake()
	{
		DontDestroyOnLoad(this);//只能加载跟节点的物体，
		m_textdata = (TextDataAsset)Resources.Load("Data/Textdata");
		m_leveldata = (LevelDataAsset)Resources.Load("Data/Leveldata");
		m_beautydata = (BeautyDataAsset)Resources.Load("Data/Beautydata");
		m_bounsdata = (BounsDataAsset)Resources.Load("Data/Bounsdata");
		m_gamestyledata = (GameStyleDataAsset)Resources.Load("Data/Gamestyledata");

		// A missing "identify" key marks a fresh save. Starting values are 2000 money, 5 yuanbao,
		// 10 card tips, level 1, full volumes and beauty 1 unlocked. The integer Random.Range
		// excludes its upper bound, giving 0 to 9999998.
		if (!BC_Saver.hasKey("identify"))
		{
			BC_Saver.setIdentify(Random.Range(0, 9999999));
			BC_Saver.setMoney(2000);
			BC_Saver.setYuanbao(5);
			BC_Saver.setCardTip(10);
			BC_Saver.setLevel(1);
			BC_Saver.setSoundVol(1);
			BC_Saver.setMusicVol(1);
			BC_Saver.UnLockedBeauty(1);
		}
	}

	private void Update()
	{
		// Menu raises the bonus-time flag before quitting; Escape quits only from the title style
		// and is ignored elsewhere.
		if(Input.GetKeyDown(KeyCode.Menu))
		{
			UserData.ForceUpdateBonusTime = true;
			Application.Quit ();
		}
		else if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(UserData.GameStyle == GameStyleDataAsset.Style.Title)
			{
				Application.Quit ();
			}
		}
	} 

	public enum IPAType
	{
		UnlockNormal2,
		UnlockNormal3,
		UnlockCombo2,
		UnlockCombo3,
		YuanBao10,
		YuanBao20,
		YuanBao100,
		Gift,
		UnlockBeauty,
		EnterNormalGame,
		EnterChainGame,
		BuyYuanBaoAndChangeCard,
		Continue,
		None,
	}
	/// <summary>
	/// Starts at None; BuyProduct does not assign it.
	/// </summary>
	private IPAType m_IPAType = IPAType.None;

	/// <summary>
	/// Maps each purchase kind to one PayProduct call with a label, an amount (100, 200 or 500) and
	/// the constant 2. None matches no case and sends nothing.
	/// </summary>
	public void BuyProduct(IPAType ipaType)
	{
		switch(ipaType)
		{
		case IPAType.UnlockNormal2:
			m_playerObj.Call ("PayProduct", "解锁亚洲精英", 100, 2);
			break;
		case IPAType.UnlockNormal3:
			m_playerObj.Call ("PayProduct", "解锁世界巡回", 100, 2);
			break;
		case IPAType.UnlockCombo2:
			m_playerObj.Call ("PayProduct", "解锁中级连胜挑战", 100, 2);
			break;
		case IPAType.UnlockCombo3:
			m_playerObj.Call ("PayProduct", "解锁高级连胜挑战", 100, 2);
			break;
		case IPAType.YuanBao10:
			m_playerObj.Call ("PayProduct", "10个YuanBao", 100, 2);
			break;
		case IPAType.YuanBao20:
			m_playerObj.Call ("PayProduct", "20个YuanBao", 200, 2);
			break;
		case IPAType.YuanBao100:
			m_playerObj.Call ("PayProduct", "100个YuanBao", 500, 2);
			break;
		case IPAType.Gift:
			m_playerObj.Call ("PayProduct", "Gift", 500, 2);
			break;
		case IPAType.UnlockBeauty:
			m_playerObj.Call ("PayProduct", "解锁美女", 100, 2);
			break;
		case IPAType.EnterNormalGame:
			m_playerObj.Call ("PayProduct", "普通比赛入场卷", 100, 2);
			break;
		case IPAType.EnterChainGame:
			m_playerObj.Call ("PayProduct", "连胜挑战赛入场卷", 100, 2);
			break;
		case IPAType.BuyYuanBaoAndChangeCard:
			m_playerObj.Call ("PayProduct", "100YuanBao换牌", 500, 2);
			break;
		case IPAType.Continue:
			m_playerObj.Call ("PayProduct", "补充筹码继续游戏", 200, 2);
			break;
		}
	}

	/// <summary>
	/// The reward is chosen by UserData.CurSelectFunc, not by Msg. A dialog shown after the
	/// purchase starts can therefore change what is granted.
	/// </summary>
	public void onSuccess(string Msg)
	{
		switch(UserData.CurSelectFunc)
		{
		// For Normal2 and Normal3 the flag is stored before CanEnterGame reruns, so its bought
		// test passes and the level check is skipped. Combo styles only store the flag and refresh
		// the select UI.
		case Bt_FrameSelect.EType.UnlockLevelLimit:
			switch(UserData.GameStyle)
			{
			case GameStyleDataAsset.Style.Normal2:
				BC_Saver.setNoGame2Limit(1);
				StartCoroutine(CanEnterGame(GameStyleDataAsset.Style.Normal2));
				break;
			case GameStyleDataAsset.Style.Normal3:
				BC_Saver.setNoGame3Limit(1);
				StartCoroutine(CanEnterGame(GameStyleDataAsset.Style.Normal3));
				break;
			case GameStyleDataAsset.Style.Combo2:
				BC_Saver.setNoCmoboGame2Limit(1);
				ManagerSelect.GetIns().UpdateUICombo();
				break;
			case GameStyleDataAsset.Style.Combo3:
				BC_Saver.setNoCmoboGame3Limit(1);
				ManagerSelect.GetIns().UpdateUICombo();
				break;
			}
			break;
		// Read, add and write back; for example, a balance of 5 becomes 15.
		case Bt_FrameSelect.EType.BuyYuanBao10:
			int nyb10 = BC_Saver.getYuanbao();
			nyb10 += 10;
			BC_Saver.setYuanbao(nyb10);
			ShopSuccess(true,Bt_FrameSelect.EType.SucessBuyYuanbao);
			break;
		case Bt_FrameSelect.EType.BuyYuanBao20:
			int nyb20 = BC_Saver.getYuanbao();
			nyb20 += 20;
			BC_Saver.setYuanbao(nyb20);
			ShopSuccess(true,Bt_FrameSelect.EType.SucessBuyYuanbao);
			break;
		case Bt_FrameSelect.EType.BuyYuanBao100:
			int nyb100 = BC_Saver.getYuanbao();
			nyb100 += 100;
			BC_Saver.setYuanbao(nyb100);
			ShopSuccess(true,Bt_FrameSelect.EType.SucessBuyYuanbao);
			break;
		// The bundle adds 100 yuanbao, 5000 money and 100 card tips, then notifies OnShopSuccess
		// subscribers.
		case Bt_FrameSelect.EType.BuyGift:
			BC_Saver.setYuanbao(BC_Saver.getYuanbao()+100);
			BC_Saver.setMoney(BC_Saver.getMoney() + 5000);
			BC_Saver.setCardTip(BC_Saver.getCardTip() + 100);
			ShopSuccess(true,Bt_FrameSelect.EType.SuccessBuyGift);
			break;
		case Bt_FrameSelect.EType.Milavia_UnlockBeauty:
			BC_Saver.UnLockedBeauty(UserData.WantBuyBeautyID);
			ManagerSelect.GetIns().UpdatePhoto();
			ManagerSelect.GetIns().UpdateMoney();
			break;
		case Bt_FrameSelect.EType.Milavia_EnterNormalGame:
			StartCoroutine(CanEnterGame(UserData.GameStyle));
			break;
		case Bt_FrameSelect.EType.Milavia_EnterChainGame:
			StartCoroutine(CanEnterGame(UserData.GameStyle));
			break;
		case Bt_FrameSelect.EType.Milavia_FiveYuanBuyYuanBaoAndChangeCard:
			BC_Saver.setYuanbao(BC_Saver.getYuanbao()+100);
			// Adds 100 yuanbao, then runs the change-card coroutine on the scene Manager, so it
			// stops if that manager is destroyed.
			Manager.StartCoroutine(Manager.ChangeCardDirectly());
			break;
		// Sets the first player's money to a fixed value: 500 for Normal1, 3000 for Normal2, 10000
		// for Normal3. Other styles get nothing.
		case Bt_FrameSelect.EType.Milavia_TwoYuanContinue:
			switch(UserData.GameStyle)
			{
			case GameStyleDataAsset.Style.Normal1:
				((BCplayer)Manager.m_players[0]).Money = 500;
				break;
			case GameStyleDataAsset.Style.Normal2:
				((BCplayer)Manager.m_players[0]).Money = 3000;
				break;
			case GameStyleDataAsset.Style.Normal3:
				((BCplayer)Manager.m_players[0]).Money = 10000;
				break;
			}
			break;
		}
	}
	public void onError(string Msg)
	{
		switch(m_IPAType)
		{
		case IPAType.UnlockNormal2:
			break;
		case IPAType.UnlockNormal3:
			break;
		case IPAType.UnlockCombo2:
			break;
		case IPAType.UnlockCombo3:
			break;
		case IPAType.YuanBao10:
			break;
		case IPAType.YuanBao20:
			break;
		case IPAType.YuanBao100:
			break;
		case IPAType.Gift:
			break;
		case IPAType.UnlockBeauty:
			break;
		case IPAType.EnterNormalGame:
			break;
		case IPAType.EnterChainGame:
			break;
		case IPAType.BuyYuanBaoAndChangeCard:
			break;
		case IPAType.Continue:
			break;
		}
	}
	public void onStart(string Msg)
	{
		// Purchase start shows an OK-only notice through the shared frame.
		ShowSelectFrame(Bt_FrameSelect.EType.InfoStartBuy,"Start Buying...");
	}
	public void onResult(string Msg)
	{
		switch(m_IPAType)
		{
		case IPAType.UnlockNormal2:
			break;
		case IPAType.UnlockNormal3:
			break;
		case IPAType.UnlockCombo2:
			break;
		case IPAType.UnlockCombo3:
			break;
		case IPAType.YuanBao10:
			break;
		case IPAType.YuanBao20:
			break;
		case IPAType.YuanBao100:
			break;
		case IPAType.Gift:
			break;
		case IPAType.UnlockBeauty:
			break;
		case IPAType.EnterNormalGame:
			break;
		case IPAType.EnterChainGame:
			break;
		case IPAType.BuyYuanBaoAndChangeCard:
			break;
		case IPAType.Continue:
			break;
		}
	}

	/// <summary>
	/// Replaces "#1", "#2", … with the arguments in order. Each argument is cast to string, so a
	/// non-string argument throws InvalidCastException. For example, text "Reach level #1" with
	/// ("5") becomes "Reach level 5".
	/// </summary>
	public string GetTextData(int index, params object[] paramlist)
	{
		string value = m_textdata.m_data[index].m_value;
		for (int i = 1; i <= paramlist.Length; i++)
		{
			value = value.Replace("#" + i, (string)paramlist[i - 1]);
		}
		return value;
	}

	public string GetTextData(TextType type, params object[] paramlist)
	{
		return GetTextData((int)type, paramlist);
	}

	public LevelDataAsset.data GetLevelData(int lv)
	{
		return m_leveldata.m_data[lv];
	}

	/// <summary>
	/// The length minus one leaves entry 0 out, which fits first-run setup unlocking beauty 1.
	/// </summary>
	public int GetBeautyCount()
	{
		return m_beautydata.m_data.Length-1;
	}

	/// <summary>
	/// Returns null when id is past the end; a negative id still throws.
	/// </summary>
	public BeautyDataAsset.Data GetBeautyData(int id)
	{
		if(m_beautydata.m_data.Length > id)
		{
			return m_beautydata.m_data[id];
		}
		return null;
	}

	public BounsDataAsset.Data GetBounsData(int id)
	{
		return m_bounsdata.m_data[id];
	}

	/// <summary>
	/// Indexes by the enum's numeric value, so the asset's entries must follow Style's order.
	/// </summary>
	public GameStyleDataAsset.Data GetGameStyleData(GameStyleDataAsset.Style gamestyle)
	{
		return m_gamestyledata.m_data[(int)gamestyle];
	}

	/// <summary>
	/// Records the style first so later dialogs and onSuccess know the target. bought is true only
	/// when the style's unlock flag is set; Normal1 and Combo1 have no flag and always face the
	/// level check. On success the cost is deducted before the fade, then the coroutine waits 0.5 s
	/// and loads the scene.
	/// </summary>
	public IEnumerator CanEnterGame(GameStyleDataAsset.Style gameStyle)
	{
		GameStyleDataAsset.Data gameStyleData = GetGameStyleData(gameStyle);
		UserData.GameStyle = gameStyle;
		bool bought = (gameStyle == GameStyleDataAsset.Style.Normal2 && BC_Saver.getNoGame2Limit() > 0) || (gameStyle == GameStyleDataAsset.Style.Normal3 && BC_Saver.getNoGame3Limit() > 0)
			|| (gameStyle == GameStyleDataAsset.Style.Combo2 && BC_Saver.getNoCmoboGame2Limit() > 0) || (gameStyle == GameStyleDataAsset.Style.Combo3 && BC_Saver.getNoCmoboGame3Limit() > 0);

		switch(gameStyle)
		{
		case GameStyleDataAsset.Style.Normal1:
		case GameStyleDataAsset.Style.Normal2:
		case GameStyleDataAsset.Style.Normal3:
			// Either a bought unlock or a high enough level passes; otherwise the frame is shown
			// as UnlockLevelLimit, so a purchase from it routes to the unlock branch of onSuccess.
			if(!bought && BC_Saver.getLevel() < gameStyleData.m_requireLevel)
			{
				ShowSelectFrame(Bt_FrameSelect.EType.UnlockLevelLimit,GetTextData(74,gameStyleData.m_requireLevel.ToString(),"1"));
			}
			else
			{
				// Entry requires at least m_imoneyInitMax money. With 2000 money and a cost of
				// 1500, the check passes and 500 remains.
				if(BC_Saver.getMoney() < gameStyleData.m_imoneyInitMax)
				{
					ShowSelectFrame(Bt_FrameSelect.EType.MoneyLess,GetTextData(16,gameStyleData.m_imoneyInitMax.ToString()));
				}
				else
				{
					BC_Saver.setMoney(BC_Saver.getMoney()-gameStyleData.m_imoneyInitMax);
					// m_bs comes from SetBS, which must run in this scene before entry.
					m_bs.ChangeColor(true);
					yield return new WaitForSeconds(0.5f);
					Application.LoadLevel("playcommon");
				}
			}
			break;
		case GameStyleDataAsset.Style.Combo1:
		case GameStyleDataAsset.Style.Combo2:
		case GameStyleDataAsset.Style.Combo3:
			if(!bought && BC_Saver.getLevel() < gameStyleData.m_requireLevel)
			{
				ShowSelectFrame(Bt_FrameSelect.EType.UnlockLevelLimit,GetTextData(74,gameStyleData.m_requireLevel.ToString(),"1"));
			}
			else
			{
				// Combo styles charge m_yuanbaoFixUsed yuanbao instead of money; the checks
				// otherwise mirror the normal branch.
				if(BC_Saver.getYuanbao() < gameStyleData.m_yuanbaoFixUsed)
				{
					ShowSelectFrame(Bt_FrameSelect.EType.YuanbaoLess,GetTextData(17,gameStyleData.m_yuanbaoFixUsed.ToString()));
				}
				else
				{
					BC_Saver.setYuanbao(BC_Saver.getYuanbao()-gameStyleData.m_yuanbaoFixUsed);
					m_bs.ChangeColor(true);
					yield return new WaitForSeconds(0.5f);
					Application.LoadLevel("playcombo");
				}
			}
			break;
		}
	}
	/// <summary>
	/// A null argument keeps the previously stored frame but still hides it.
	/// </summary>
	public void SetSelFrame(Transform t)	//msgbox
	{
		if(t != null)
		{
			m_selFrame = t;
		}
		if(m_selFrame != null)
		{
			m_selFrame.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Stores the panel and starts it hidden; ShowContinueUI later shows it.
	/// </summary>
	public void SetContinueUI(Transform value)
	{
		m_ContinueUI = value;
		if(m_ContinueUI != null)
		{
			m_ContinueUI.gameObject.SetActive(false);
		}
	}

	public void SetShopUI(Transform value)
	{
		m_ShopUI = value;
		if(m_ShopUI != null)
		{
			m_ShopUI.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Looks up EffectBS on the passed component's own GameObject.
	/// </summary>
	public void SetBS(EffectBS bs)
	{
		m_bs = bs.GetComponent<EffectBS>();
	}

	/// <summary>
	/// Pauses by setting timeScale to 0, fills the two labels and sets CurSelectFunc so the panel's
	/// buttons know the pending action. It always returns true.
	/// </summary>
	public bool ShowContinueUI(int consumeYuanbao, int totalYuanbao)
	{
		Time.timeScale = 0;
		m_ContinueUI.gameObject.SetActive(true);
		m_ContinueUI.FindChild("Label_consume").GetComponent<UILabel>().text = consumeYuanbao.ToString();
		m_ContinueUI.FindChild("Label_total").GetComponent<UILabel>().text = totalYuanbao.ToString();
		UserData.CurSelectFunc = Bt_FrameSelect.EType.ContinueGameByYuanbao;
		return true;
	}

	/// <summary>
	/// Shows the frame, sets its label and records eType in CurSelectFunc, which onSuccess reads.
	/// Notice types show only OK; the other listed types show YES and NO. MoneyLess, YuanbaoLess,
	/// the continue types, IOSOpenShop, ForceQuitGame and the change-card purchase also pause time.
	/// Types not listed keep the previous button state and return false.
	/// </summary>
	public bool ShowSelectFrame(Bt_FrameSelect.EType eType, string text)
	{
		m_selFrame.gameObject.SetActive(true);
		m_selFrame.FindChild("Label").GetComponent<UILabel>().text = text;
		UserData.CurSelectFunc = eType;
		
		switch(eType)
		{
		case Bt_FrameSelect.EType.Back:
		case Bt_FrameSelect.EType.SucessBuyYuanbao:
		case Bt_FrameSelect.EType.SucessBuyMoney:
		case Bt_FrameSelect.EType.SucessBuyTip:
		case Bt_FrameSelect.EType.SuccessBuyGift:
		case Bt_FrameSelect.EType.CancelShop:
		case Bt_FrameSelect.EType.InfoStartBuy:
			m_selFrame.FindChild("BT_YES").gameObject.SetActive(false);
			m_selFrame.FindChild("BT_NO").gameObject.SetActive(false);
			m_selFrame.FindChild("BT_OK").gameObject.SetActive(true);
			return false;
		case Bt_FrameSelect.EType.MoneyLess:
		case Bt_FrameSelect.EType.YuanbaoLess:
		case Bt_FrameSelect.EType.Milavia_FiveYuanBuyYuanBaoAndChangeCard:
			Time.timeScale =0;
			m_selFrame.FindChild("BT_YES").gameObject.SetActive(true);
			m_selFrame.FindChild("BT_NO").gameObject.SetActive(true);
			m_selFrame.FindChild("BT_OK").gameObject.SetActive(false);
			return false;
		case Bt_FrameSelect.EType.ContinueGameByYuanbao:
		case Bt_FrameSelect.EType.ContinueGameByShop:
		case Bt_FrameSelect.EType.IOSOpenShop:
			Time.timeScale =0;
			m_selFrame.FindChild("BT_YES").gameObject.SetActive(true);
			m_selFrame.FindChild("BT_NO").gameObject.SetActive(true);
			m_selFrame.FindChild("BT_OK").gameObject.SetActive(false);
			return true;
		case Bt_FrameSelect.EType.SelBullNull:
			m_selFrame.FindChild("BT_YES").gameObject.SetActive(true);
			m_selFrame.FindChild("BT_NO").gameObject.SetActive(true);
			m_selFrame.FindChild("BT_OK").gameObject.SetActive(false);
			return true;
		case Bt_FrameSelect.EType.ForceQuitGame:
			Time.timeScale =0;
			m_selFrame.FindChild("BT_YES").gameObject.SetActive(true);
			m_selFrame.FindChild("BT_NO").gameObject.SetActive(true);
			m_selFrame.FindChild("BT_OK").gameObject.SetActive(false);
			return true;
		case Bt_FrameSelect.EType.BuyBeautyPhoto:
			m_selFrame.FindChild("BT_YES").gameObject.SetActive(true);
			m_selFrame.FindChild("BT_NO").gameObject.SetActive(true);
			m_selFrame.FindChild("BT_OK").gameObject.SetActive(false);
			return true;
		case Bt_FrameSelect.EType.NoMoneyBuyBeauty:
		case Bt_FrameSelect.EType.ChargeMoney:
		case Bt_FrameSelect.EType.ChargeTip:
		case Bt_FrameSelect.EType.BuyYuanBao10:
		case Bt_FrameSelect.EType.BuyYuanBao20:
		case Bt_FrameSelect.EType.BuyYuanBao100:
		case Bt_FrameSelect.EType.BuyGift:
		case Bt_FrameSelect.EType.Milavia_UnlockBeauty:
			m_selFrame.FindChild("BT_YES").gameObject.SetActive(true);
			m_selFrame.FindChild("BT_NO").gameObject.SetActive(true);
			m_selFrame.FindChild("BT_OK").gameObject.SetActive(false);
			return true;
		case Bt_FrameSelect.EType.UnlockLevelLimit:
			m_selFrame.FindChild("BT_YES").gameObject.SetActive(true);
			m_selFrame.FindChild("BT_NO").gameObject.SetActive(true);
			m_selFrame.FindChild("BT_OK").gameObject.SetActive(false);
			return true;
		}
		return false;
	}

	public delegate void EventHandler(bool result,Bt_FrameSelect.EType t);

	/// <summary>
	/// Forwards to the OnShopSuccess subscribers with the result flag and frame type.
	/// </summary>
	public void ShopSuccess(bool result,Bt_FrameSelect.EType t)
	{
		OnShopSuccess(result,t);
	}
}
