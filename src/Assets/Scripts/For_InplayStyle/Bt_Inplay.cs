/*
 * Sends each in-game button click to the round's manager. The button's m_func picks the action,
 * and most actions play a sound and start a coroutine that moves the manager into another state
 * (Start, BankerDecide, WagerDecide, Inplay or Result). Every branch treats player 0 of the
 * manager's player list as the local BCplayer. Choices are stored in shared UserData fields such
 * as CurWager and PlayerBullCtrl before the state changes. Escape and the Setup button both pause
 * the game by setting timeScale to 0 and showing the setup panel; Bt_Setup sets it back to 1.
 */
using UnityEngine;

public class Bt_Inplay : MonoBehaviour {
	
	public enum Function {
		Ready,
	
		BankerYes,
		BankerNo,
		
		Wager10,
		Wager20,
		Wager50,
		
		BullHint,
		BullNull,
		BullShow,
		SelBullNull,
		
		Setup,
		TurOdds,
		TurNormal,
		Store,
		Back,
		Quit,
		
		TreasureBox,
		NpcInfo,
		ChangeCardYes,
		ChangeCardNo,
	}
	/// <summary>
	/// Set on each button instance to choose which branch OnClick runs.
	/// </summary>
	public Function			m_func;


	// Use this for initialization
	void Start () {

	}
		

	//---------------------------------------- Loop -------------------------------------------
		
	void OnGUI ()
	{
		Event e = Event.current;
		// Escape pauses the game and opens setup, like the Setup button but without a sound.
		if(e.isKey && e.keyCode==KeyCode.Escape)
		{
			Time.timeScale=0;
			GameManager.GetIns().Manager.m_UIsetup.gameObject.SetActive(true);
		}
	}
	
	void OnClick()
	{
		switch(m_func)
		{
		case Function.Ready:
			SoundManager.GetIns().PlaySound(SoundType.newRound);
			// The state coroutine is started on the manager rather than on this button, so it
			// keeps running if the button's object is deactivated.
			GameManager.GetIns().Manager.StartCoroutine(GameManager.GetIns().Manager.EnterState(ManagerBase.State.Start));

			break;
		case Function.BankerYes:
			SoundManager.GetIns().PlaySound(SoundType.btplay);
			(GameManager.GetIns().Manager.m_players[0] as BCplayer).WantedBanker(BCplayer.PlayerCtrl.Yes);
			GameManager.GetIns().Manager.StartCoroutine(GameManager.GetIns().Manager.EnterState(ManagerBase.State.BankerDecide));
			break;
		case Function.BankerNo:
			SoundManager.GetIns().PlaySound(SoundType.btplay);
			(GameManager.GetIns().Manager.m_players[0] as BCplayer).WantedBanker(BCplayer.PlayerCtrl.No);
			GameManager.GetIns().Manager.StartCoroutine(GameManager.GetIns().Manager.EnterState(ManagerBase.State.BankerDecide));
			break;
			
		case Function.Wager10:
			SoundManager.GetIns().PlaySound(SoundType.btplay);
			// The wager is stored in UserData.CurWager before WagerDecide starts. The three wager
			// buttons differ only in the value 10, 20 or 50.
			UserData.CurWager=10;
			GameManager.GetIns().Manager.StartCoroutine(GameManager.GetIns().Manager.EnterState(ManagerBase.State.WagerDecide));
			break;
		case Function.Wager20:
			SoundManager.GetIns().PlaySound(SoundType.btplay);
			UserData.CurWager=20;
			GameManager.GetIns().Manager.StartCoroutine(GameManager.GetIns().Manager.EnterState(ManagerBase.State.WagerDecide));
			break;
		case Function.Wager50:
			SoundManager.GetIns().PlaySound(SoundType.btplay);
			UserData.CurWager=50;
			GameManager.GetIns().Manager.StartCoroutine(GameManager.GetIns().Manager.EnterState(ManagerBase.State.WagerDecide));
			break;
			
		case Function.ChangeCardYes:
			SoundManager.GetIns().PlaySound(SoundType.btplay);
			// Both change-card answers hide the prompt first. Yes starts the manager's ChangeCard
			// coroutine; No goes straight back to the Inplay state.
			GameManager.GetIns().Manager.m_UIchangeCard.gameObject.SetActive(false);
			GameManager.GetIns().Manager.StartCoroutine(GameManager.GetIns().Manager.ChangeCard());
			break;
		case Function.ChangeCardNo:
			SoundManager.GetIns().PlaySound(SoundType.btplay);
			GameManager.GetIns().Manager.m_UIchangeCard.gameObject.SetActive(false);
			GameManager.GetIns().Manager.StartCoroutine(GameManager.GetIns().Manager.EnterState(ManagerBase.State.Inplay));
			break;
			
		case Function.BullHint:
			// In Normal1 and Combo1, cardtip equals the stored count, so no hint is used up. In
			// other styles one is subtracted: with 3 stored in Normal2, cardtip is 2, the hint
			// runs and 2 is saved. With 0 stored, cardtip is -1 and nothing happens. In Normal1 a
			// stored 0 still gives cardtip 0, so the hint runs.
			int cardtip = (UserData.GameStyle==GameStyleDataAsset.Style.Normal1 || UserData.GameStyle==GameStyleDataAsset.Style.Combo1)?BC_Saver.getCardTip():BC_Saver.getCardTip()-1;
			if(cardtip>=0)
			{
				SoundManager.GetIns().PlaySound(SoundType.btconfirm);
				StartCoroutine( (GameManager.GetIns().Manager.m_players[0] as BCplayer).Hint() );
				BC_Saver.setCardTip(cardtip);
				// The label shows the value read back from the save after it was written.
				GameManager.GetIns().Manager.m_playerTip.text=BC_Saver.getCardTip().ToString();
			}
			break;
		case Function.BullNull:
			SoundManager.GetIns().PlaySound(SoundType.btnonull);
			// Declaring no bull is accepted only when the local player's CardResult is Bull0.
			// Otherwise an error text is shown in a SelBullNull selection frame and the state does
			// not change.
			if((GameManager.GetIns().Manager.m_players[0] as BCplayer).CardResult!=BCplayer.BullResult.Bull0)
			{
				GameManager.GetIns().ShowSelectFrame(Bt_FrameSelect.EType.SelBullNull,GameManager.GetIns().GetTextData(TextType.inplaybullerr1));
			}
			else
			{
				// The player's claim is stored in PlayerBullCtrl before the Result state starts.
				UserData.PlayerBullCtrl=BCplayer.PlayerCtrl.No;
				GameManager.GetIns().Manager.StartCoroutine( GameManager.GetIns().Manager.EnterState(ManagerBase.State.Result) );
			}
			break;
		case Function.BullShow:
			SoundManager.GetIns().PlaySound(SoundType.bthavebull);
			// Showing bull succeeds in either of two cases: no cards are left to pop and the
			// pre-check ranks above Bull10 in enum order, or the local player's CheckPlayerCard
			// returns true. If neither holds, only the sound plays.
			if((GameManager.GetIns().Manager.PopCardsCount==0 && UserData.PreCheckBull>(BCplayer.BullResult.Bull10)) || (GameManager.GetIns().Manager.m_players[0] as BCplayer).CheckPlayerCard())
			{
				UserData.PlayerBullCtrl=BCplayer.PlayerCtrl.Yes;
				// Turns off the Show button's blinking; EffectBling's OnDisable then resets its
				// tint to white.
				GameManager.GetIns().Manager.m_UIbull.FindChild("Show").GetComponent<EffectBling>().enabled=false;
				GameManager.GetIns().Manager.StartCoroutine( GameManager.GetIns().Manager.EnterState(ManagerBase.State.Result) );
			}
			break;
			
		case Function.Setup:
			SoundManager.GetIns().PlaySound(SoundType.btconfirm);
			Time.timeScale=0;
			GameManager.GetIns().Manager.m_UIsetup.gameObject.SetActive(true);
			break;
		case Function.Quit:
			SoundManager.GetIns().PlaySound(SoundType.btplay);
			// Leaving adds the local player's table Money back to the saved money before the
			// select scene loads.
			BC_Saver.setMoney(BC_Saver.getMoney()+(GameManager.GetIns().Manager.m_players[0] as BCplayer).Money);
			
			Application.LoadLevel("select");
			break;
			
		case Function.TreasureBox:
			// The treasure box pays out only once its fill amount reaches 1; below that the click
			// does nothing, not even a sound.
			if(GameManager.GetIns().Manager.m_treasure.fillAmount>=1)
			{
				SoundManager.GetIns().PlaySound(SoundType.btplay);
				StartCoroutine(GameManager.GetIns().Manager.GetTreasureBonus() );
			}
			break;

		case Function.NpcInfo:
			SoundManager.GetIns().PlaySound(SoundType.btplay);
			// Shows the "info" object found under this button's parent.
			transform.parent.FindChild("info").gameObject.SetActive(true);
			break;
		}
	}
}
