/*
 * Handles a click on a popup button. m_func says whether the button is OK, YES or NO, and
 * UserData.CurSelectFunc says which dialog is open. YES runs that dialog's action: spending
 * yuanbao or money stored through BC_Saver, starting a purchase through GameManager.BuyProduct,
 * opening a follow-up dialog, or changing scene. NO hides the popup, and it leaves the table only
 * for ContinueGameByYuanbao. Every click ends by setting Time.timeScale to 1.
 */
using UnityEngine;

public class Bt_FrameSelect : MonoBehaviour
{
	#region Enum Types
	
	/// <summary>
	/// These are the values of UserData.CurSelectFunc that choose the YES action; follow-up dialogs
	/// are opened by passing one of them to ShowSelectFrame.
	/// </summary>
	public enum EType
	{
		Back,						// 返回主面板

		MoneyLess,					// 钱太少了
		YuanbaoLess,				// 元宝太少

		ContinueGameByYuanbao,		// 元宝复活
		ContinueGameByShop,			// 充值复活
		SelBullNull,				// 玩家全部没牛
		ForceQuitGame,				// 强退


		BuyBeautyPhoto,				// 购买美女图片
		NoMoneyBuyBeauty,			// 购买中钱太少


		ChargeMoney,				// 充值金钱
		ChargeTip,					// 充值提示牌
		SucessBuyYuanbao,			// 充值成功
		SucessBuyMoney,				// 购买金币成功
		SucessBuyTip,				// 购买提示牌成功
		SuccessBuyGift,				// 购买礼包成功
		CancelShop,					// 取消购买
		IOSOpenShop,				// 弹出商店
		InfoStartBuy,

		UnlockLevelLimit,			// 解禁游戏等级

		BuyYuanBao10,				// 十个元宝10块
		BuyYuanBao20,				// 二十个元宝20块
		BuyYuanBao100,				// 一百个元宝100块
		BuyGift,					// 购买礼包，送100元宝送1000金币


		Milavia_UnlockBeauty,
		Milavia_TwoYuanContinue,									// 你需要2个元宝，是否花元宝复活
		Milavia_EnterNormalGame,									// 游戏等级暂未解锁，可花600金币开启
		Milavia_EnterChainGame,										// 游戏等级暂未解锁，可花15元宝开启
		Milavia_FiveYuanBuyYuanBaoAndChangeCard						// 5元购买120元宝并更换全部牌型
	}

	/// <summary>
	/// This is the role of the button that carries this script.
	/// </summary>
	public enum Function
	{
		OK,//用于直接显示的弹出框
		YES,
		NO
	}
	
	#endregion
	
	#region Public Fields
	
	public Function m_func;
	
	#endregion
	
	#region Private Methods
	
	/// <summary>
	/// Unlocks UserData.WantBuyBeautyID without charging anything, so the caller must deduct the
	/// cost first.
	/// </summary>
	private void UnlockBeauty(){
		BC_Saver.UnLockedBeauty (UserData.WantBuyBeautyID);
		ManagerSelect.GetIns().UpdatePhoto();
		ManagerSelect.GetIns().UpdateMoney();
		transform.parent.gameObject.SetActive(false);
	}
	
	private void OnClick()
	{
		switch (m_func)
		{
		case Function.YES:
		{
			SoundManager.GetIns().PlaySound(SoundType.btconfirm);
			switch (UserData.CurSelectFunc)
			{
			case EType.ContinueGameByYuanbao:
			{
				GameStyleDataAsset.Data gamestyleData = GameManager.GetIns().GetGameStyleData(UserData.GameStyle);
				// The yuanbao are spent only when enough are held. For example, holding 5 with a
				// cost of 2 saves 3 and refills seat 0; holding 1 opens ContinueGameByShop with
				// the cost in text 17.
				int yuanbao = BC_Saver.getYuanbao() - gamestyleData.m_yuanbaoContinue;
				if(yuanbao >= 0)
				{
					BC_Saver.setYuanbao(yuanbao);
					((BCplayer)GameManager.GetIns().Manager.m_players[0]).Money = gamestyleData.m_imoneyInitMax;
				}
				else
				{
					GameManager.GetIns().ShowSelectFrame(EType.ContinueGameByShop, GameManager.GetIns().GetTextData(17, new object[]{gamestyleData.m_yuanbaoContinue.ToString() }));
				}
				transform.parent.gameObject.SetActive(false);
				break;
			}
			case EType.ContinueGameByShop:
				
				// This chains to the paid-continue offer and leaves the popup open.
				GameManager.GetIns().ShowSelectFrame(EType.Milavia_TwoYuanContinue , GameManager.GetIns().GetTextData(67));
				break;
			case EType.SelBullNull:
				// No makes ShowCard show Bull0 for the player.
				UserData.PlayerBullCtrl = BCplayer.PlayerCtrl.No;
				GameManager.GetIns().Manager.StartCoroutine(GameManager.GetIns().Manager.EnterState(ManagerBase.State.Result));
				transform.parent.gameObject.SetActive(false);
				break;
			case EType.ForceQuitGame:
				// The player keeps half of the table money, using integer division, so 1001 adds
				// 500 to the saved money.
				BC_Saver.setMoney(BC_Saver.getMoney() + ((BCplayer)GameManager.GetIns().Manager.m_players[0]).Money / 2);
				Application.LoadLevel("select");
				break;
			case EType.BuyBeautyPhoto:
			{
				BeautyDataAsset.Data beautyData = GameManager.GetIns ().GetBeautyData (UserData.WantBuyBeautyID);
				// When money is short, this opens the Milavia_UnlockBeauty offer with the cost in
				// text 66.
				if(BC_Saver.getMoney() >= beautyData.m_cost){
					BC_Saver.setMoney(BC_Saver.getMoney() - beautyData.m_cost);
					UnlockBeauty();
				}else{
					GameManager.GetIns().ShowSelectFrame(EType.Milavia_UnlockBeauty , GameManager.GetIns().GetTextData(66 , beautyData.m_cost.ToString()));
				}
			}
				
				break;
			case EType.NoMoneyBuyBeauty:
				ManagerSelect.GetIns().m_UIPhoto.gameObject.SetActive(false);
				ManagerSelect.GetIns().m_UIShop.gameObject.SetActive(true);
				transform.parent.gameObject.SetActive(false);
				break;
			case EType.ChargeMoney:
			{
				// Trades UserData.ChargeSeller yuanbao for UserData.ChargeBuyer money. When the
				// yuanbao are short, nothing happens and the popup stays open.
				int yuanbao = BC_Saver.getYuanbao() - UserData.ChargeSeller;
				if(yuanbao >= 0)
				{
					BC_Saver.setYuanbao(yuanbao);
					BC_Saver.setMoney(BC_Saver.getMoney() + UserData.ChargeBuyer);
					transform.parent.gameObject.SetActive(false);
					GameManager.GetIns().ShopSuccess(true, EType.SucessBuyMoney);
				}
			}
				break;
			case EType.ChargeTip:
			{
				// Works the same way as ChargeMoney, but adds card tips instead of money.
				int yuanbao = BC_Saver.getYuanbao() - UserData.ChargeSeller;
				if(yuanbao >= 0)
				{
					BC_Saver.setYuanbao(yuanbao);
					BC_Saver.setCardTip(BC_Saver.getCardTip() + UserData.ChargeBuyer);
					transform.parent.gameObject.SetActive(false);
					GameManager.GetIns().ShopSuccess(true, EType.SucessBuyTip);
				}
			}
				break;
				
				#region 新版本商店购买
				
			// Purchase branches only call BuyProduct and leave the popup open.
			case EType.BuyYuanBao10:
				GameManager.GetIns().BuyProduct(GameManager.IPAType.YuanBao10);
				break;
				
			case EType.BuyYuanBao20:
				GameManager.GetIns().BuyProduct(GameManager.IPAType.YuanBao20);
				break;
				
			case EType.BuyYuanBao100:
				GameManager.GetIns().BuyProduct(GameManager.IPAType.YuanBao100);
				break;
				
			case EType.BuyGift:
				GameManager.GetIns().BuyProduct(GameManager.IPAType.Gift);
				break;
				#endregion
			case EType.MoneyLess:
				GameManager.GetIns().ShowSelectFrame(EType.Milavia_EnterNormalGame , GameManager.GetIns().GetTextData(72));
				break;
			case EType.YuanbaoLess:
				GameManager.GetIns().ShowSelectFrame(EType.Milavia_EnterChainGame , GameManager.GetIns().GetTextData(73));
				
				break;
			case EType.UnlockLevelLimit:
				// Only these four styles have an unlock product; any other style does nothing.
				switch (UserData.GameStyle)
				{
				case GameStyleDataAsset.Style.Normal2:
				
					GameManager.GetIns().BuyProduct(GameManager.IPAType.UnlockNormal2);
					break;
				case GameStyleDataAsset.Style.Normal3:
				
					GameManager.GetIns().BuyProduct(GameManager.IPAType.UnlockNormal3);
					break;
				case GameStyleDataAsset.Style.Combo2:
					GameManager.GetIns().BuyProduct(GameManager.IPAType.UnlockCombo2);
					break;
				case GameStyleDataAsset.Style.Combo3:
					GameManager.GetIns().BuyProduct(GameManager.IPAType.UnlockCombo3);
					break;
				}
				break;
					

			case EType.Milavia_UnlockBeauty:// 解锁美图
			
				GameManager.GetIns().BuyProduct(GameManager.IPAType.UnlockBeauty);
			
				break;
			case EType.Milavia_TwoYuanContinue://2个元宝复活
			
				GameManager.GetIns().BuyProduct(GameManager.IPAType.Continue);
			
				break;
			case EType.Milavia_EnterNormalGame:

				GameManager.GetIns().BuyProduct(GameManager
				                                .IPAType.EnterNormalGame);
				break;
			case EType.Milavia_EnterChainGame:
				GameManager.GetIns().BuyProduct(GameManager
				                                .IPAType.EnterChainGame);
				break;
			case EType.Milavia_FiveYuanBuyYuanBaoAndChangeCard://5元购买120元宝并更换全部牌型
				GameManager.GetIns().BuyProduct(GameManager
				                                .IPAType.BuyYuanBaoAndChangeCard);
				break;
			case EType.IOSOpenShop:
				ManagerSelect.GetIns().m_UIShop.gameObject.SetActive(true);
				transform.parent.gameObject.SetActive(false);
				break;
			}
			break;
		}
		case Function.NO:
		{
			SoundManager.GetIns().PlaySound(SoundType.btcansel);
			switch (UserData.CurSelectFunc)
			{
			case EType.ContinueGameByYuanbao:
				Application.LoadLevel("select");
				break;
			}
			transform.parent.gameObject.SetActive(false);
			break;
		}
		case Function.OK:
		{
			SoundManager.GetIns().PlaySound(SoundType.btconfirm);
			transform.parent.gameObject.SetActive(false);
			break;
		}
		}
		// Normal time is restored for every button and dialog, including branches that leave the
		// popup open.
		Time.timeScale = 1;
	}
	
	#endregion
}
