/*
 * Handles the select screen's buttons. The Game1–3 buttons ask GameManager.CanEnterGame for a
 * Normal style. The combo buttons set UserData.GameStyle and refresh the combo panel, and
 * ComboStart enters whichever combo style is stored. Bonus hands out timed rewards from the
 * current level's data, and RandomGame picks the highest Normal style the level and saved money
 * allow. OnClick is a coroutine so that the Bonus branch can wait before ManagerSelect.ProcBonus
 * starts.
 */
using UnityEngine;
using System.Collections;

public class Bt_Select : MonoBehaviour {	
	public enum Function{
		Game1,
		Game2,
		Game3,
		Game4,
		
		Bonus,
		Shop,
		Photo,
		Help,
		Setup,
		Back,
		
		ComboStart,
		CmoboGame1,
		CmoboGame2,
		CmoboGame3,
		
		RandomGame,
	}
	public Function			m_func;
	
	//---------------------------------------- Loop -------------------------------------------
	// Use this for initialization
	void Start () {
	}
		
	/// <summary>
	/// Returns IEnumerator so the Bonus branch can yield; every other branch finishes in the same
	/// frame.
	/// </summary>
	IEnumerator OnClick()
	{
		SoundManager.GetIns().PlaySound(SoundType.btselect);
		switch(m_func)
		{
		case Function.Game1:
			StartCoroutine(GameManager.GetIns().CanEnterGame(GameStyleDataAsset.Style.Normal1));
			break;
		case Function.Game2:
			StartCoroutine(GameManager.GetIns().CanEnterGame(GameStyleDataAsset.Style.Normal2));
			break;
		case Function.Game3:
			StartCoroutine(GameManager.GetIns().CanEnterGame(GameStyleDataAsset.Style.Normal3));
			break;
		case Function.Game4:
			UserData.GameStyle=GameStyleDataAsset.Style.Combo1;
			ManagerSelect.GetIns().UpdateUICombo();
			ManagerSelect.GetIns().m_UIComboGame.gameObject.SetActive(true);
			break;
			
		case Function.Bonus:

			// Bonus acts only while the tip indicator is visible. If it is hidden, the click just
			// plays the sound.
			if(ManagerSelect.GetIns().m_UItip.gameObject.activeSelf)
			{
				//get time;
				System.DateTime oldTime = System.DateTime.FromBinary(BC_Saver.getBonusTime());
				System.DateTime curTime=System.DateTime.Now;
				System.TimeSpan elapseTime= curTime-oldTime;
				LevelDataAsset.data leveldata=GameManager.GetIns().GetLevelData(BC_Saver.getLevel());

				if(elapseTime.TotalSeconds>=leveldata.m_bonustimer)
				{
					// The new time is saved before rewards are granted, so the next wait is
					// measured from this claim.
					BC_Saver.setBonusTime(curTime.ToBinary());
					for(int i=0;i<leveldata.m_bonus.Length;i++)
					{
						int val=0;
						// Random.Range(1,101) on ints gives 1 to 100, so m_chance works as a
						// percentage: with 30, rolls 1 to 30 grant m_bonus and other rolls grant
						// m_bonusdefault. A result of zero or less grants nothing.
						if(leveldata.m_bonus[i].m_chance>=UnityEngine.Random.Range(1,101))
						{
							val=leveldata.m_bonus[i].m_bonus;
						}
						else
						{
							val=leveldata.m_bonus[i].m_bonusdefault;
						}
						if(val>0)
						{
							switch(leveldata.m_bonus[i].m_typeBouns)
							{
							case TypeBonus.Money:
								StartCoroutine(ManagerSelect.GetIns().SetMoney(val));
								break;
							case TypeBonus.Yuanbao:
								StartCoroutine(ManagerSelect.GetIns().SetYuanbao(val));
								break;
							case TypeBonus.Tip:
								StartCoroutine(ManagerSelect.GetIns().SetTip(val));
								break;
							case TypeBonus.Exp:
								StartCoroutine(ManagerSelect.GetIns().SetExp(val));
								break;
							}
						}
					}
				}

				
				// The tip and the bonus button's blinking are turned off even when the timer has
				// not run out; ProcBonus then starts on ManagerSelect 2.5 seconds later.
				ManagerSelect.GetIns().m_UItip.gameObject.SetActive(false);
				ManagerSelect.GetIns().m_UIbonus.GetComponent<EffectBling>().enabled=false;

				yield return new WaitForSeconds(2.5F);
				ManagerSelect.GetIns().StartCoroutine(ManagerSelect.GetIns().ProcBonus());
			}
			break;
		case Function.Shop:
			ManagerSelect.GetIns().m_UIShop.gameObject.SetActive(true);
			break;
		case Function.Photo:
			ManagerSelect.GetIns().m_UIPhoto.gameObject.SetActive(true);
			break;
		case Function.Help:
			ManagerSelect.GetIns().m_UIHelp.gameObject.SetActive(true);
			break;
		case Function.Setup:
			ManagerSelect.GetIns().m_UISetup.gameObject.SetActive(true);
			break;
			
		case Function.Back:
			transform.parent.gameObject.SetActive(false);
			break;
		case Function.ComboStart:
			StartCoroutine(GameManager.GetIns().CanEnterGame(UserData.GameStyle));
			break;
		case Function.CmoboGame1:
			UserData.GameStyle=GameStyleDataAsset.Style.Combo1;
			ManagerSelect.GetIns().UpdateUICombo();
			break;
			
		case Function.CmoboGame2:
			UserData.GameStyle=GameStyleDataAsset.Style.Combo2;
			ManagerSelect.GetIns().UpdateUICombo();
			break;
			
		case Function.CmoboGame3:
			UserData.GameStyle=GameStyleDataAsset.Style.Combo3;
			ManagerSelect.GetIns().UpdateUICombo();
			break;
		case Function.RandomGame:
			// Tries Normal3 if the level is above 3, then Normal2 if above 1, then Normal1. Each
			// style needs saved money of at least its m_imoneyInitMax, which is deducted and saved
			// before playcommon loads. Example: level 4, money 500, Normal3 needs 800, so it is
			// skipped; Normal2 needs 300, so money becomes 200 and Normal2 starts. If none is
			// affordable, nothing happens.
			if(BC_Saver.getLevel()>3)
			{
				GameStyleDataAsset.Data gamestyle3 = GameManager.GetIns().GetGameStyleData(GameStyleDataAsset.Style.Normal3);
				int iMoney3=BC_Saver.getMoney()-gamestyle3.m_imoneyInitMax;
				if(iMoney3>=0)
				{
					UserData.GameStyle=GameStyleDataAsset.Style.Normal3;
					BC_Saver.setMoney(iMoney3);
					Application.LoadLevel("playcommon");
					// The break leaves the switch, so lower styles are not tried.
					break;
				}
			}
			
			if(BC_Saver.getLevel()>1)
			{
				GameStyleDataAsset.Data gamestyle2 = GameManager.GetIns().GetGameStyleData(GameStyleDataAsset.Style.Normal2);
				int iMoney2=BC_Saver.getMoney()-gamestyle2.m_imoneyInitMax;
				if(iMoney2>=0)
				{
					UserData.GameStyle=GameStyleDataAsset.Style.Normal2;
					BC_Saver.setMoney(iMoney2);
					Application.LoadLevel("playcommon");
					break;
				}
			}
			
			GameStyleDataAsset.Data gamestyle1 = GameManager.GetIns().GetGameStyleData(GameStyleDataAsset.Style.Normal1);
			int iMoney1=BC_Saver.getMoney()-gamestyle1.m_imoneyInitMax;
			if(iMoney1>=0)
			{
				UserData.GameStyle=GameStyleDataAsset.Style.Normal1;
				BC_Saver.setMoney(iMoney1);
				Application.LoadLevel("playcommon");
			}
			break;
		}

		yield return null;
	}	
}
