/*
 * Handles the photo gallery buttons. Detail works out a beauty id from the names of this object
 * and its parent. If the save reports LOCK_BEAUTY_1 for that id, it shows the picture, name,
 * description and cost. Otherwise it stores the id in UserData.WantBuyBeautyID and opens a
 * BuyBeautyPhoto selection frame. Quit closes the gallery.
 */
using UnityEngine;

public class Bt_Photo : MonoBehaviour {
	//show front beauty info
	//buy more photos
	public enum Function{
		Detail,
		Quit,
	}
	public Function m_func;
	
	//---------------------------------------- Loop -------------------------------------------

	// Use this for initialization
	void Start () {
	}
		
	void OnGUI ()
	{
		Event e = Event.current;
		// Only the Quit instance reacts to Escape, so when several Bt_Photo buttons share the
		// panel, one key press is handled by one button.
		if(e.isKey && e.keyCode==KeyCode.Escape && m_func==Function.Quit)
		{
			transform.parent.gameObject.SetActive(false);
		}
	}
	
	void OnClick()
	{
		SoundManager.GetIns().PlaySound(SoundType.btselect);
		switch(m_func)
		{
		case Function.Detail:
			// The parent's name and this object's name must both be integers. Ids come in groups
			// of three per parent: parent "2" with button "1" gives 2*3+1 = 7. A non-numeric name
			// makes Convert.ToInt32 throw.
			int beautyId=System.Convert.ToInt32(transform.parent.name)*3+System.Convert.ToInt32(transform.name);
			BeautyDataAsset.Data beaudata=GameManager.GetIns().GetBeautyData(beautyId);
			if(BC_Saver.isUnLockedBeauty(beautyId)==(int)BC_Saver.ELockBeauty.LOCK_BEAUTY_1)
			{
				Transform ui=ManagerSelect.GetIns().m_UIBeauty;
				ui.gameObject.SetActive(true);
				// The picture is loaded from Resources at "UI_hold/beauty/pic" followed by the id,
				// for example pic7.
				ui.FindChild("img").GetComponent<UITexture>().mainTexture=Resources.Load("UI_hold/beauty/pic"+beautyId) as Texture;
				ui.FindChild("img").GetComponent<UITexture>().MakePixelPerfect();
				ui.FindChild("name").GetComponent<UILabel>().text=beaudata.m_name;
				ui.FindChild("des").GetComponent<UILabel>().text=beaudata.m_des;
				ui.FindChild("other").GetComponent<UILabel>().text=GameManager.GetIns().GetTextData(TextType.beautycost,beaudata.m_cost.ToString());
			}
			else
			{

				// The id is kept in UserData for the buy frame. The prompt text shows the photo's
				// cost and the current saved money.
				UserData.WantBuyBeautyID=beautyId;
				GameManager.GetIns().ShowSelectFrame(Bt_FrameSelect.EType.BuyBeautyPhoto,
													 GameManager.GetIns().GetTextData(TextType.beautybuyphoto,
													 								  beaudata.m_cost.ToString(),BC_Saver.getMoney().ToString()));
			}
			break;
		case Function.Quit:
			transform.parent.gameObject.SetActive(false);
			break;
		}
	}
}
