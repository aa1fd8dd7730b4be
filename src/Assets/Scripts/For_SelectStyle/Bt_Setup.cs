/*
 * Handles the setup panel's buttons during play. Each click first sets timeScale back to 1,
 * undoing the pause set when the panel opened. In a Normal style, Quit returns the table money and
 * loads the select scene only when the manager's AutoStartCount is 0; otherwise it asks with a
 * ForceQuitGame frame and hides this panel. In a Combo style, Quit loads select without returning
 * money. The other buttons open help or setup subpanels, close the panel, or (Shop) only play a
 * sound.
 */
using UnityEngine;

public class Bt_Setup : MonoBehaviour {
	public enum Function{
		Quit,
		Setup,
		HelpCard,
		HelpGame,
		Shop,
		Back,
	}
	public Function			m_func;
	
	// Use this for initialization
	void Start () {
	}
	
	//---------------------------------------- Loop -------------------------------------------
	
	void OnClick()
	{
		Time.timeScale=1;
		switch(m_func)
		{
		case Function.Quit:
			SoundManager.GetIns().PlaySound(SoundType.btplay);
			
			switch(UserData.GameStyle)
			{
			case GameStyleDataAsset.Style.Normal1:
			case GameStyleDataAsset.Style.Normal2:
			case GameStyleDataAsset.Style.Normal3:
				if(GameManager.GetIns().Manager.AutoStartCount==0 )
				{
					BC_Saver.setMoney(BC_Saver.getMoney()+(GameManager.GetIns().Manager.m_players[0] as BCplayer).Money);
					Application.LoadLevel("select");
				}
				else 
				{
					GameManager.GetIns().ShowSelectFrame(Bt_FrameSelect.EType.ForceQuitGame,GameManager.GetIns().GetTextData(TextType.queryquit));

					transform.parent.gameObject.SetActive(false);
				}
				break;
			case GameStyleDataAsset.Style.Combo1:
			case GameStyleDataAsset.Style.Combo2:
			case GameStyleDataAsset.Style.Combo3:
				Application.LoadLevel("select");
				break;
			}
			break;
		case Function.Setup:
			SoundManager.GetIns().PlaySound(SoundType.btplay);
			GameManager.GetIns().Manager.m_UIFrameSetup.gameObject.SetActive(true);
			break;
		case Function.HelpCard:
			SoundManager.GetIns().PlaySound(SoundType.btplay);
			GameManager.GetIns().Manager.m_UIHelpPai.gameObject.SetActive(true);
			break;
		case Function.HelpGame:
			SoundManager.GetIns().PlaySound(SoundType.btplay);
			GameManager.GetIns().Manager.m_UIHelp.gameObject.SetActive(true);
			break;
		case Function.Back:
			SoundManager.GetIns().PlaySound(SoundType.btplay);
			transform.parent.gameObject.SetActive(false);
			break;
		case Function.Shop:
			SoundManager.GetIns().PlaySound(SoundType.btplay);
			break;
		}
	}
}
