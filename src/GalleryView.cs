using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// The kids' album (GALLERY) or the parents' (PARENTS_GALLERY): a button per album photo, oldest
/// first, row by row from the template's place. A tap opens that photo in the album's full view.
/// </summary>
public class GalleryView : View
{
	/// <summary>
	/// Hidden; each photo's button is a copy, showing the photo on its renderer.
	/// </summary>
	public UIButton m_PhotoTemplate;
	public int m_Columns;
	public Vector3 m_ColumnSpacing;
	public Vector3 m_RowSpacing;
	private readonly List<UIButton> m_PhotoButtons = new List<UIButton>();

	public override void OnViewLoaded(Dictionary<string, object> parameters)
	{
		base.OnViewLoaded(parameters);
		m_PhotoTemplate.gameObject.SetActive(false);
		string[] photos = GalleryItemManager.Instance.Photos;
		for (int i = 0; i < photos.Length; i++)
		{
			UIButton button = Instantiate(m_PhotoTemplate, m_PhotoTemplate.transform.parent);
			button.name = "Photo" + (i + 1);
			button.transform.localPosition = m_PhotoTemplate.transform.localPosition + m_ColumnSpacing * (i % m_Columns) + m_RowSpacing * (i / m_Columns);
			button.GetComponent<Renderer>().material.mainTexture = ImageManager.LoadTextureFromDisk(GalleryItemManager.GalleryPath, Path.GetFileName(photos[i]));
			button.gameObject.SetActive(true);
			m_PhotoButtons.Add(button);
			m_SubjectsList.Add(button);
		}
	}

	public override void OnNotify(ISubject subject, object args)
	{
		base.OnNotify(subject, args);

		int index = m_PhotoButtons.FindIndex(button => button.IsFired(subject, args));
		if (index >= 0)
		{
			Dictionary<string, object> parameters = new Dictionary<string, object>();
			parameters["HIGH_RES_PHOTO_KEY"] = m_PhotoButtons[index].GetComponent<Renderer>().material.mainTexture;
			parameters["ITEM_INDEX_KEY"] = index;
			// GO_TO_GALLERY_FULL_VIEW or GO_TO_PARENTS_GALLERY_FULL_VIEW.
			FlowManager.Instance.TriggerAction("GO_TO_" + Key + "_FULL_VIEW", parameters);
		}
	}
}
