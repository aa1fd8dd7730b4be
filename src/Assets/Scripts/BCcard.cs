/*
 * A card on the table: Setup decodes its id and deals it face down, turning it up after the deal
 * only if CanSel is set by then. ShowResult reveals it, and a tap during play hands it to the
 * manager's PopCard.
 */
using UnityEngine;
using System.Collections;

public class BCcard : MonoBehaviour
{
	public int			point;			// 1..13
	public int			score;			// J Q K count 10
	public bool			Selected;
	public bool			CanSel;

	private int			m_id;
	private float		m_dealTime = 0.5f;

	public IEnumerator Setup(int cardPoint, Vector3 pos)
	{
		m_id = cardPoint;
		// Four consecutive ids share a point: id 45 gives point 45/4+1 = 12, score 10 and face
		// sprite "card45".
		point = cardPoint / 4 + 1;
		score = point > 10 ? 10 : point;
		Selected = false;
		Turn(false);
		iTween.MoveTo(gameObject, pos, m_dealTime);
		yield return new WaitForSeconds(m_dealTime);
		transform.eulerAngles = Vector3.zero;
		transform.localScale = Vector3.one;
		Turn(CanSel);
	}

	public void ShowResult(bool self)
	{
		Turn(true);
		if (!self && Selected)
		{
			transform.localPosition += new Vector3(0, 10, 0);
		}
	}

	private void Turn(bool faceUp)
	{
		GetComponent<UISprite>().spriteName = faceUp ? "card" + m_id : "cardback";
	}

	private void OnClick()
	{
		ManagerBase manager = GameManager.GetIns().Manager;
		if (CanSel && manager.gameState == ManagerBase.State.Inplay)
		{
			SoundManager.GetIns().PlaySound(SoundType.selectpoker);
			manager.PopCard(this);
		}
	}
}
