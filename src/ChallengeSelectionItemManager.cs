/*
 * Keeps an arrow object lined up with the selected challenge item by copying the x of that item's
 * star object, found in m_StarMapping by item id. Scroll selection and TweenArrowToItem animate
 * the move with iTween, while a snap stops that named tween and places the arrow at once.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class ChallengeSelectionItemManager : ItemManager
{
	private const float ARROW_TWEEN_TIME = 0.35f;
	private const string ARROW_TWEEN_NAME = "ArrowTween";
	
	private enum eArrowMode
	{
		Snap,
		Tween
	};

	public GameObject m_Arrow;
	
	/// <summary>
	/// Maps item ids to star GameObjects. A missing id throws KeyNotFoundException on lookup, and a
	/// value that is not a GameObject becomes null through the cast.
	/// </summary>
	public Dictionary<string, object> m_StarMapping = new Dictionary<string, object>();
	
	public void TweenArrowToItem(string item)
	{
		MoveArrowToItem(item, eArrowMode.Tween);
	}

	protected override void OnScrollSelectItem(ScrollDataItem dataItem)
	{
		base.OnScrollSelectItem(dataItem);
		
		MoveArrowToItem(dataItem.m_ItemId);
	}
	
	protected override void OnItemSnap(ScrollDataItem dataItem)
	{
		base.OnItemSnap(dataItem);
		
		MoveArrowToItem(dataItem.m_ItemId, eArrowMode.Snap);
	}
	
	private void MoveArrowToItem(string item, eArrowMode mode = eArrowMode.Tween)
	{
		GameObject starObject = m_StarMapping[item] as GameObject;
		
		Vector3 arrowPos = m_Arrow.transform.localPosition;
		arrowPos.x = starObject.transform.localPosition.x;
		
		if (mode == eArrowMode.Snap)
		{
			iTween.StopByName(m_Arrow, ARROW_TWEEN_NAME);
			m_Arrow.transform.localPosition = arrowPos;
		}
		else if (mode == eArrowMode.Tween)
		{
			Hashtable tweenParams = new Hashtable();
			tweenParams.Add("name", ARROW_TWEEN_NAME);
			tweenParams.Add("islocal", true);
			tweenParams.Add("time", ARROW_TWEEN_TIME);
			tweenParams.Add("position", arrowPos);
		
			iTween.MoveTo(m_Arrow, tweenParams);
		}
	}
}
