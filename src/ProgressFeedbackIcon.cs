using UnityEngine;

/// <summary>
/// The preview window's icon for one nail activity; it keeps the last feedback the player's
/// choices gave for that activity.
/// </summary>
public class ProgressFeedbackIcon : MonoBehaviour
{
	/// <summary>
	/// A change the player made: the item or colour id, the activity, what changed and, for some
	/// changes, the new value (a colour id, a slider ratio).
	/// </summary>
	public class FeedbackData
	{
		public string m_ItemId;
		public GameEnums.eNailViewActivity m_Activity;
		public GameEnums.eNailActivityChange m_Change;
		public object m_Value;

		public FeedbackData(string itemId, GameEnums.eNailViewActivity activity, GameEnums.eNailActivityChange change, object value = null)
		{
			m_ItemId = itemId;
			m_Activity = activity;
			m_Change = change;
			m_Value = value;
		}
	}

	public GameEnums.eNailViewActivity m_Activity;

	/// <summary>
	/// The last feedback, null after a reset.
	/// </summary>
	public FeedbackData Feedback { get; set; }
}
