/*
 * Handles the help panel's buttons: paging back and forward through help text with wraparound,
 * opening two external pages, and closing the panel. The current page is kept in the shared
 * UserData.CurHelpPageIndex, so it is still there when the panel is hidden and shown again.
 */
using UnityEngine;

public class Bt_Help : MonoBehaviour {
	public enum Function {
		Pre,
		Next,
		Back,
		DorvaRix,
		Forum,
	}
	public Function			m_func;
	
	//---------------------------------------- Loop -------------------------------------------
		
	void OnGUI ()
	{
		Event e = Event.current;
		// Escape hides the parent panel, the same as the Back button but without a sound.
		if(e.isKey && e.keyCode==KeyCode.Escape)
		{
			transform.parent.gameObject.SetActive(false);
		}
	}
	
	void OnClick()
	{
		// Each click sets the time scale back to 1, undoing the pause (timeScale 0) that the
		// in-play code sets before it opens panels.
		Time.timeScale=1;
		switch (m_func) {
		case Function.Pre:
			SoundManager.GetIns().PlaySound(SoundType.btplay);
			
			// Pages run from 1 to HelpMaxPage. Going back from page 1 wraps to the last page, so
			// with 5 pages, 1 becomes 5.
			if(UserData.CurHelpPageIndex==1)
			{
			 	UserData.CurHelpPageIndex=UserData.HelpMaxPage;
			}
			else
			{
				UserData.CurHelpPageIndex--;
			}
			// The text entry is help0 plus the page number, so page 3 shows entry help0+3.
			transform.parent.FindChild("Label").GetComponent<UILabel>().text=GameManager.GetIns().GetTextData((int)TextType.help0+UserData.CurHelpPageIndex);
			break;
		case Function.Next:
			SoundManager.GetIns().PlaySound(SoundType.btplay);
			// Going forward from the last page wraps to page 1.
			if(UserData.CurHelpPageIndex==UserData.HelpMaxPage)
			{
				UserData.CurHelpPageIndex=1;
			}
			else
			{
				UserData.CurHelpPageIndex++;
			}

			transform.parent.FindChild("Label").GetComponent<UILabel>().text=GameManager.GetIns().GetTextData((int)TextType.help0+UserData.CurHelpPageIndex);
			break;
		case Function.DorvaRix:
			UnityEngine.Application.OpenURL("http://portal.example/");
			break;
		case Function.Forum:
			UnityEngine.Application.OpenURL("http://forum.example/");
			break;
			
		case Function.Back:
			SoundManager.GetIns().PlaySound(SoundType.btplay);
			transform.parent.gameObject.SetActive(false);
			break;
		}
	}
}
