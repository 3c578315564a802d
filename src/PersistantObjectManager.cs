using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Holds what lives across views: the game and hand modes, the hand controller, the picture of
/// the finished hand, the preview window of the game UI and the transition controller.
/// </summary>
public class PersistantObjectManager : SingletonComponent<PersistantObjectManager>
{
	public const string CONTROLLERS_PREFAB_PATH = "Prefabs/Controllers";
	public const string GAME_UI_SCENE = "GameUI";
	/// <summary>
	/// The preview nail of a finger, which scroll items show a challenge's nails with, e.g.
	/// "Prefabs/Challenges/PreviewWindows/Nails/THUMB".
	/// </summary>
	public const string PREVIEW_NAILS_PATH = "Prefabs/Challenges/PreviewWindows/Nails/";

	private TransitionController m_TransitionController;
	private readonly List<GameObject> m_ScrollItemAssets = new List<GameObject>();

	public GameEnums.eActivityId GameMode { get; set; }
	public GameEnums.eHandType HandMode { get; set; }
	public Texture2D HandPicture { get; set; }
	/// <summary>
	/// Set by the preview window itself while it exists.
	/// </summary>
	public PreviewWindow PreviewWindow { get; set; }

	public HandController HandController { get; set; }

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

	/// <summary>
	/// Creates the hand controller, which loads and saves the hand and its nails, from its prefab
	/// when there is none yet.
	/// </summary>
	public void LoadControllers()
	{
		if(HandController == null)
		{
			HandController = Instantiate(Resources.Load(CONTROLLERS_PREFAB_PATH) as GameObject, transform).GetComponent<HandController>();
		}
	}

	/// <summary>
	/// Loads what the hand views play on: the controllers, the hand of the hand mode unless one is
	/// loaded, and the scene of the game UI (preview window, home, ok and cancel buttons) unless it
	/// is loaded.
	/// </summary>
	public void LoadGameUI()
	{
		LoadControllers();
		if(HandController.HandInstance == null)
		{
			HandController.LoadHand(HandMode);
		}
		if(!SceneManager.GetSceneByName(GAME_UI_SCENE).isLoaded)
		{
			SceneManager.LoadScene(GAME_UI_SCENE, LoadSceneMode.Additive);
		}
	}

	/// <summary>
	/// Unloads the game UI and, when asked, the hand too.
	/// </summary>
	public void UnloadGameUI(bool unloadHand)
	{
		SceneManager.UnloadScene(GAME_UI_SCENE);
		if(unloadHand && HandController != null && HandController.HandInstance != null)
		{
			Destroy(HandController.HandInstance.gameObject);
		}
	}

	/// <summary>
	/// Loads the preview nail of each finger and holds it while scroll items are built.
	/// </summary>
	public void LoadScrollItemAssetManager()
	{
		foreach(GameEnums.eFingerType fingerType in Enum.GetValues(typeof(GameEnums.eFingerType)))
		{
			m_ScrollItemAssets.Add(Resources.Load(PREVIEW_NAILS_PATH + fingerType) as GameObject);
		}
	}

	/// <summary>
	/// Lets go of the preview nails and frees the assets nothing uses any more.
	/// </summary>
	public void UnloadScrollItemAssetManager()
	{
		m_ScrollItemAssets.Clear();
		Resources.UnloadUnusedAssets();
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
