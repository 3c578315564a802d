using UnityEngine;

/// <summary>
/// One slot of a tray: it shows the GameObject of the ScrollDataItem it is given.
/// </summary>
public class ItemContainer : MonoBehaviour
{
	public ScrollDataItem ScrollDataItem { get; private set; }
	public GameObject Item { get; private set; }

	/// <summary>
	/// Hides the item shown before (unless another container took it) and shows this one centred
	/// in the container.
	/// </summary>
	public void SetItem(ScrollDataItem dataItem)
	{
		if (Item != null && Item.transform.parent == transform)
		{
			Item.SetActive(false);
		}

		ScrollDataItem = dataItem;
		Item = dataItem.gameObject;
		Item.transform.parent = transform;
		Item.transform.localPosition = Vector3.zero;
		Item.SetActive(true);
	}
}
