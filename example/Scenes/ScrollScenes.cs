using System.Collections.Generic;
using UnityEngine;
using static SceneParts;

/// <summary>
/// Trays as a view's scene holds them, on the UI layer: a circular tray of items round a pivot,
/// turned by dragging its touch area (e.g. "drag ColourTrayArea"), an item chosen by tapping it
/// (e.g. "tap RedBottle"). The polish view's colour tray fans out of the screen's bottom-left corner:
/// its parent sits at the corner of the GUI camera's view, (-512, -384), with a radius of 300.
/// </summary>
public static class ScrollScenes
{
	/// <summary>
	/// A tray under parent, whose origin is the pivot: the selected item rests at angle (45 degrees
	/// unless given) on the circle, items 20 degrees apart, hidden beyond 60 degrees. Build it while
	/// its scene is put together (or under an inactive object), so the tray wakes with its fields set.
	/// </summary>
	public static CircularScrollItemController BuildTray(string name, Transform parent, ScrollData data, float radius, bool loopable, float angle = 45f)
	{
		GameObject pivot = Child(name + "Pivot", parent);
		GameObject controllerObject = Child(name, parent);
		controllerObject.transform.localPosition = Quaternion.Euler(0f, 0f, angle) * new Vector3(radius, 0f, 0f);

		// The touch area covers the circle, centred on the pivot.
		GameObject area = Child(name + "Area", controllerObject.transform);
		area.transform.localPosition = -controllerObject.transform.localPosition;
		area.AddComponent<BoxCollider>().size = new Vector3(2.2f * radius, 2.2f * radius, 1f);
		area.AddComponent<ScrollTouchController>();

		CircularScrollItemController controller = controllerObject.AddComponent<CircularScrollItemController>();
		controller.m_PivotPoint = pivot.transform;
		controller.m_InitialScrollData = data;
		controller.m_HiddenZoneAngle = 60f;
		controller.m_IsLoopable = loopable;
		controller.m_ScrollVelocity = radius * 0.1f;
		controller.m_MaximumScrollVelocity = radius * 0.2f;
		return controller;
	}

	/// <summary>
	/// Polish bottles named by their colour id, each with its tinted bottle and its cap; an id
	/// holding "Glitter" is a glitter polish. Bottles of a LockableScrollData carry their lock.
	/// </summary>
	public static T BuildColourData<T>(Transform parent, IEnumerable<string> colourIds) where T : ScrollData
	{
		T data = Child("ColourData", parent).AddComponent<T>();
		foreach (string colourId in colourIds)
		{
			ColorScrollDataItem colour = Child(colourId, data.transform).AddComponent<ColorScrollDataItem>();
			colour.m_ItemId = colourId;
			colour.m_NailPolishType = colourId.Contains("Glitter") ? ColorScrollDataItem.eNailPolishType.GLITTER : ColorScrollDataItem.eNailPolishType.MATTE;
			colour.m_ToBeDisplayed = Child(colourId + "Bottle", colour.transform);
			colour.m_SpritesToTint = new[] { Sprite(colour.m_ToBeDisplayed, "PolishBottle") };
			colour.m_BottleCap = Sprite(Child(colourId + "Cap", colour.transform), "PolishBottleCap");
			if (data is LockableScrollData)
			{
				colour.gameObject.AddComponent<NorleRiaLockableItem>();
			}
		}
		return data;
	}
}
