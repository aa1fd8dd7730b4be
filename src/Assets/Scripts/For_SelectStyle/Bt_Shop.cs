/*
 * Handles the shop's buttons. Each store button opens a selection frame with its own purchase type
 * and text entry. Each game-buy button writes two amounts into UserData.ChargeSeller and
 * ChargeBuyer and opens a ChargeMoney or ChargeTip frame that shows them; no money changes hands
 * in this class. Quit and Escape close the panel.
 */
using UnityEngine;

public class Bt_Shop : MonoBehaviour {

	public enum Function{
		AppleStore1,
		AppleStore2,
		AppleStore3,
		AppleStore4,
		GameBuy1,
		GameBuy2,
		GameBuy3,
		GameBuy4,
		Quit,
	}
	public Function				m_func;
	// Use this for initialization
	void Start () {
	
	}
	
	void OnGUI ()
	{
		Event e = Event.current;
		// Escape closes the panel like Quit, but no sound plays.
		if(e.isKey && e.keyCode==KeyCode.Escape)
		{
			transform.parent.gameObject.SetActive(false);
		}
	}

	void OnClick()
	{
		SoundManager.GetIns().PlaySound(SoundType.btselect);
		switch(m_func)
		{
		case Function.AppleStore1:
			GameManager.GetIns().ShowSelectFrame(Bt_FrameSelect.EType.BuyYuanBao10,GameManager.GetIns().GetTextData(TextType.shopapple1));
			break;
			
		case Function.AppleStore2:
			GameManager.GetIns().ShowSelectFrame(Bt_FrameSelect.EType.BuyYuanBao20,GameManager.GetIns().GetTextData(TextType.shopapple2));
			break;
			
		case Function.AppleStore3:
			GameManager.GetIns().ShowSelectFrame(Bt_FrameSelect.EType.BuyYuanBao100,GameManager.GetIns().GetTextData(TextType.shopapple3));
			break;
			
		case Function.AppleStore4:
			GameManager.GetIns().ShowSelectFrame(Bt_FrameSelect.EType.BuyGift,GameManager.GetIns().GetTextData(TextType.shopapple4));
			break;
		
		case Function.GameBuy1:

			// ChargeSeller and ChargeBuyer are set before the frame opens and are passed in that
			// order to the shopbuy text: 1 and 1000 here, then 10 and 11000, and 100 and 120000
			// for the next two buttons.
			UserData.ChargeBuyer=1000;
			UserData.ChargeSeller=1;
			GameManager.GetIns().ShowSelectFrame(Bt_FrameSelect.EType.ChargeMoney,GameManager.GetIns().GetTextData(TextType.shopbuy
																														,UserData.ChargeSeller.ToString()
																														,UserData.ChargeBuyer.ToString()));
			break;
		case Function.GameBuy2:
			UserData.ChargeBuyer=11000;
			UserData.ChargeSeller=10;
			GameManager.GetIns().ShowSelectFrame(Bt_FrameSelect.EType.ChargeMoney,GameManager.GetIns().GetTextData(TextType.shopbuy
																														,UserData.ChargeSeller.ToString()
																														,UserData.ChargeBuyer.ToString()));
			break;
		case Function.GameBuy3:
			UserData.ChargeBuyer=120000;
			UserData.ChargeSeller=100;
			GameManager.GetIns().ShowSelectFrame(Bt_FrameSelect.EType.ChargeMoney,GameManager.GetIns().GetTextData(TextType.shopbuy
																														,UserData.ChargeSeller.ToString()
																														,UserData.ChargeBuyer.ToString()));
			break;
		case Function.GameBuy4:
			// GameBuy4 uses 1 and 99 with the shopbuytip text and a ChargeTip frame instead.
			UserData.ChargeBuyer=99;
			UserData.ChargeSeller=1;
			GameManager.GetIns().ShowSelectFrame(Bt_FrameSelect.EType.ChargeTip,GameManager.GetIns().GetTextData(TextType.shopbuytip
																														,UserData.ChargeSeller.ToString()
																														,UserData.ChargeBuyer.ToString()));
			break;
		case Function.Quit:
			transform.parent.gameObject.SetActive(false);
			break;
		}
	}
}
