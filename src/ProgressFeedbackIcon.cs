using UnityEngine;

/// <summary>
/// The preview window's icon for one nail activity; it keeps the last feedback the player's
/// choices gave for that activity.
/// </summary>
public class ProgressFeedbackIcon : MonoBehaviour
{
	/// <summary>
	/// A change the player made: the item or colour id, the activity and what changed; the new value
	/// some changes pass (a colour id, a slider ratio) is not kept.
	/// </summary>
	public class FeedbackData
	{
		public string m_ItemId;
		public GameEnums.eNailViewActivity m_Activity;
		public GameEnums.eNailActivityChange m_Change;

		public FeedbackData(string itemId, GameEnums.eNailViewActivity activity, GameEnums.eNailActivityChange change, object value = null)
		{
			m_ItemId = itemId;
			m_Activity = activity;
			m_Change = change;
		}
	}

	public GameEnums.eNailViewActivity m_Activity;

	/// <summary>
	/// The last feedback, null after a reset.
	/// </summary>
	public FeedbackData Feedback { get; set; }
}
