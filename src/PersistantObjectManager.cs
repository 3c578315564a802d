using UnityEngine;

/// <summary>
/// Holds what lives across views: the game and hand modes, the hand controller, the picture of
/// the finished hand, the preview window of the game UI and the transition controller.
/// </summary>
public class PersistantObjectManager : SingletonComponent<PersistantObjectManager>
{
	public HandController m_HandController;
	private TransitionController m_TransitionController;

	public GameEnums.eActivityId GameMode { get; set; }
	public GameEnums.eHandType HandMode { get; set; }
	public Texture2D HandPicture { get; set; }
	/// <summary>
	/// Set by the preview window itself while it exists.
	/// </summary>
	public PreviewWindow PreviewWindow { get; set; }

	public HandController HandController
	{
		get { return m_HandController; }
		set { m_HandController = value; }
	}

	/// <summary>
	/// Runs on this object, so transitions outlive the views that start them.
	/// </summary>
	public TransitionController TransitionController
	{
		get
		{
			if(m_TransitionController == null)
			{
				m_TransitionController = gameObject.AddComponent<TransitionController>();
			}
			return m_TransitionController;
		}
	}

	public void UnloadHandPicture()
	{
		if(HandPicture != null)
		{
			Destroy(HandPicture);
			HandPicture = null;
		}
	}
}
