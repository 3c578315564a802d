using CrossPromotion;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Shows the cross-promotion (more apps) button in a scene and takes it away; a tap on it opens the
/// more-apps page.
/// </summary>
public class MoreAppsManager : SingletonComponent<MoreAppsManager>
{
	private const float HIDE_DURATION = 0.25f;

	private GameObject m_Button;

	/// <summary>
	/// Puts the button prefab in the named scene, under its root so it leaves with the scene; a
	/// button already showing stays.
	/// </summary>
	public void ShowMoreAppsButton(string sceneName, string prefabPath)
	{
		if (m_Button == null)
		{
			m_Button = (GameObject)Instantiate(Resources.Load(prefabPath, typeof(GameObject)));
			m_Button.transform.SetParent(SceneManager.GetSceneByName(sceneName).GetRootGameObjects()[0].transform, false);
			m_Button.GetComponent<UIButton>().ButtonFiredResponse += CrossPromotionService.ShowMoreApps;
		}
	}

	/// <summary>
	/// Shrinks the button away.
	/// </summary>
	public void HideMoreAppsButton()
	{
		if (m_Button != null)
		{
			iTween.ScaleTo(m_Button, Vector3.zero, HIDE_DURATION);
			Destroy(m_Button, HIDE_DURATION);
			m_Button = null;
		}
	}

	public void HideMoreAppsButtonImmediately()
	{
		if (m_Button != null)
		{
			Destroy(m_Button);
			m_Button = null;
		}
	}
}
