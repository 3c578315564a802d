using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Trays on a circle of radius 100 round the world origin with the selection at 45 degrees, seen
/// one world unit a pixel through the GUI camera (screen centre = world origin).
/// </summary>
public class ScrollTests : GameTest
{
	/// <summary>
	/// The root stays inactive while the data and tray are built, so nothing on them wakes until
	/// everything, m_IsVertical included, is set. One Step after activation lets the tray lay out.
	/// </summary>
	private CircularScrollItemController BuildTray(bool loopable, int itemCount, bool vertical = false)
	{
		// The GUI camera must exist before the tray wakes, so screen touches can map through it
		// onto the circle.
		BootScenes.AddCamera(new GameObject("Cameras").AddComponent<CameraManager>().gameObject, CameraManager.GUI_CAMERA_NAME, 0f, -1);
		Assert.NotNull(TouchManager.Instance);

		GameObject root = new GameObject("Tray");
		root.SetActive(false);
		ScrollData data = ScrollScenes.BuildColourData<ScrollData>(root.transform, GameConstants.GAME_COLORS.Keys.Take(itemCount));
		CircularScrollItemController tray = ScrollScenes.BuildTray("ColourTray", root.transform, data, 100f, loopable);
		tray.m_IsVertical = vertical;
		root.SetActive(true);
		EngineHost.Step();
		return tray;
	}

	private static void Touch(TouchPhase phase, float x, float y)
	{
		// Offsets are taken from the screen centre (512, 384), which is the world origin. So
		// Touch(…, 0, 100) presses world point (0, 100), on the circle 45 degrees past the start.
		EngineHost.Touch(0, phase, new Vector2(512f + x, 384f + y));
		EngineHost.Step();
	}

	/// <summary>
	/// Signed angle (counter-clockwise) of a point round the pivot from the starting angle.
	/// </summary>
	private static float AngleOf(Transform t)
	{
		// Atan2 gives -180 to 180, so results run from -225 to 135. For example, (0, 100) gives 90
		// - 45 = 45.
		return Mathf.Atan2(t.position.y, t.position.x) * Mathf.Rad2Deg - 45f;
	}

	private static float[] Angles(ScrollItemController tray)
	{
		return tray.ItemContainers.Select(c => AngleOf(c.transform)).ToArray();
	}

	private static void AssertOnCircle(ScrollItemController tray)
	{
		Assert.All(tray.ItemContainers, c => Assert.Equal(100f, c.transform.position.magnitude, 2));
	}

	/// <summary>
	/// The selected container rests on the starting angle, the others a whole spacing from it.
	/// </summary>
	private static void AssertSnapped(CircularScrollItemController tray)
	{
		AssertOnCircle(tray);
		Assert.Equal(0f, AngleOf(tray.ItemContainers[tray.SelectedIndex].transform), 2);
		// Repeat(a + 10, 20) - 10 is a's offset from the nearest multiple of 20. For a = 40:
		// Repeat(50, 20) = 10, giving 0. For a = -20: Repeat(-10, 20) = 10, also 0.
		Assert.All(Angles(tray), a => Assert.Equal(0f, Mathf.Abs(Mathf.Repeat(a + 10f, 20f) - 10f), 2));
	}

	[Fact]
	public void SidewaysDragTurnsContainersOnTheCircleAndVerticalDragDoesNothing()
	{
		CircularScrollItemController tray = BuildTray(false, 3);
		// Containers start a 20 degree spacing apart, counter-clockwise from the selection.
		Assert.Equal(new[] { 0f, 20f, 40f }, Angles(tray).Select(a => Mathf.Round(a)));

		Touch(TouchPhase.Began, 0f, 100f);
		Touch(TouchPhase.Moved, 15f, 100f);
		Touch(TouchPhase.Moved, 25f, 100f);
		float[] turned = Angles(tray);
		// Dragging right over the top of the circle turns clockwise, so angles fall, and the
		// spacing of 20 holds.
		Assert.True(turned[0] < -5f);
		Assert.All(turned.Select((a, i) => a - 20f * i), a => Assert.Equal(turned[0], a, 2));
		AssertOnCircle(tray);

		// This move is almost all vertical (x changes by 2, y by 60), and a horizontal tray
		// ignores it.
		Touch(TouchPhase.Moved, 27f, 160f);
		Assert.Equal(turned, Angles(tray));
	}

	[Fact]
	public void LoopingTrayMovesTheContainerPastTheHiddenZoneToTheOtherEnd()
	{
		CircularScrollItemController tray = BuildTray(true, 10);
		// Ten items share seven containers. Item 0 sits in the middle container, with three items
		// either side.
		Assert.Equal(7, tray.ItemContainers.Count);
		Assert.Equal(new[] { 7, 8, 9, 0, 1, 2, 3 }, tray.ScrollItemReferenceIndex);

		Touch(TouchPhase.Began, 0f, 100f);
		Touch(TouchPhase.Moved, 15f, 100f);
		Touch(TouchPhase.Moved, 30f, 100f);
		// A 30 pixel clockwise turn carries container 0 past the hidden zone. It comes back a
		// spacing beyond container 6, now showing item 4 (the one after 3), and item 7's object is
		// switched off.
		float[] angles = Angles(tray);
		ItemContainer recycled = tray.ItemContainers[0].GetComponent<ItemContainer>();
		Assert.Equal(4, tray.ScrollItemReferenceIndex[0]);
		Assert.Same(tray.ScrollData.m_ComponentList[4], recycled.ScrollDataItem);
		Assert.Same(recycled.transform, recycled.Item.transform.parent);
		Assert.Equal(angles[6] + 20f, angles[0], 2);
		Assert.False(tray.ScrollData.m_ComponentList[7].gameObject.activeSelf);
		AssertOnCircle(tray);
	}

	[Fact]
	public void BoundedTrayRefusesToMovePastItsEnd()
	{
		CircularScrollItemController tray = BuildTray(false, 3);
		Touch(TouchPhase.Began, 0f, 100f);
		// Twenty 10 pixel steps left would turn far past the end. Instead the last container,
		// resting at 40, stops 15 to 20 degrees beyond it, and the spacing holds.
		for (int i = 1; i <= 20; ++i)
		{
			Touch(TouchPhase.Moved, -10f * i, 100f);
		}
		float top = AngleOf(tray.ItemContainers[2].transform);
		Assert.InRange(top, 55f, 60f);
		Assert.Equal(top - 40f, AngleOf(tray.ItemContainers[0].transform), 2);
	}

	[Fact]
	public void ReleaseCarriesMomentumThatSlowsThenSnapsTheSelectedItemOntoTheStartingAngle()
	{
		CircularScrollItemController tray = BuildTray(true, 10);
		tray.m_AimContainersToPivot = true;
		Transform first = tray.ScrollData.m_ComponentList[0].transform;
		foreach (float direction in new[] { 1f, -1f })
		{
			Touch(TouchPhase.Began, 0f, 100f);
			Touch(TouchPhase.Moved, 15f * direction, 100f);
			Touch(TouchPhase.Moved, 30f * direction, 100f);
			Touch(TouchPhase.Ended, 30f * direction, 100f);
			float a0 = AngleOf(first);
			EngineHost.Step();
			float a1 = AngleOf(first);
			EngineHost.Step();
			float a2 = AngleOf(first);
			// Each later step moves less than the one before, but still in the drag's direction.
			// Multiplying by direction covers both clockwise (angle falling) and counter-clockwise
			// drags.
			Assert.True((a0 - a1) * direction > (a1 - a2) * direction && (a1 - a2) * direction > 0f);

			// Two seconds is enough for the momentum to die and the snap to finish.
			EngineHost.Run(2f);
			AssertSnapped(tray);
			// Aimed as a drag aims it: the container 20 degrees on faces half way between it and the start.
			Assert.Equal(55f, tray.ItemContainers.Single(c => Mathf.Abs(AngleOf(c.transform) - 20f) < 1f).transform.rotation.eulerAngles.z, 1);
		}
	}

	[Fact]
	public void ScrollToIndexTurnsTheShortWayAndStopsOnTheItem()
	{
		CircularScrollItemController tray = BuildTray(true, 10);
		// Higher indices come on clockwise: 3 from 0, then 1 back, then 8 back through 0 and 9.
		foreach (int target in new[] { 3, 1, 8 })
		{
			// The container is captured before the call, so its angle is followed even after the
			// selection moves elsewhere.
			Transform selected = tray.ItemContainers[tray.SelectedIndex].transform;
			float before = AngleOf(selected);
			tray.ScrollToIndex(target);
			EngineHost.Step();
			// Only the step to 3 turns clockwise. Going to 1 and to 8 turns counter-clockwise,
			// since that is the short way.
			Assert.Equal(target == 3, AngleOf(selected) < before);
			EngineHost.Run(3f);
			Assert.Equal(target, tray.ScrollItemReferenceIndex[tray.SelectedIndex]);
			AssertSnapped(tray);
		}
	}

	[Fact]
	public void VerticalTrayMomentumTurnsOnAsTheDragDid()
	{
		CircularScrollItemController tray = BuildTray(true, 10, true);
		Transform first = tray.ScrollData.m_ComponentList[0].transform;
		Touch(TouchPhase.Began, 0f, 100f);
		Touch(TouchPhase.Moved, -15f, 105f);
		Touch(TouchPhase.Moved, -30f, 110f);
		float dragged = AngleOf(first);
		Touch(TouchPhase.Ended, -30f, 110f);
		EngineHost.Step();
		// On a vertical tray, a drag left and up turns counter-clockwise, and the release keeps
		// turning the same way.
		Assert.True(dragged > 0f && AngleOf(first) > dragged);
	}

	[Fact]
	public void ChallengeArrowTweensUnderTheSelectedStarAndMovesAtOnceOnSnap()
	{
		CircularScrollItemController tray = BuildTray(false, 3);
		ChallengeSelectionItemManager manager = new GameObject("Challenges").AddComponent<ChallengeSelectionItemManager>();
		manager.m_SubjectsList.Add(tray);
		manager.m_Arrow = new GameObject("Arrow");
		manager.m_Arrow.transform.localPosition = new Vector3(0f, -50f, 2f);
		for (int i = 0; i < 3; ++i)
		{
			GameObject star = new GameObject("Star" + i);
			// Star i stands at x = 100 × (i + 1), so item 1's star is at x = 200.
			star.transform.localPosition = new Vector3(100f * (i + 1), 30f, 0f);
			manager.m_StarMapping[tray.ScrollData.m_ComponentList[i].m_ItemId] = star;
		}

		Vector3 second = tray.ItemContainers[1].transform.position;
		// World and screen offsets coincide, so tapping the container's position taps the
		// container itself.
		Touch(TouchPhase.Began, second.x, second.y);
		Touch(TouchPhase.Ended, second.x, second.y);
		EngineHost.Step();
		// One frame after the tap the arrow is part way between 0 and 200. Half a second later it
		// is under the star, with its own y and z kept.
		Assert.InRange(manager.m_Arrow.transform.localPosition.x, 1f, 199f);
		EngineHost.Run(0.5f);
		Assert.Equal(new Vector3(200f, -50f, 2f), manager.m_Arrow.transform.localPosition);

		// A short drag held still before release snaps the tray back onto the first item.
		Touch(TouchPhase.Began, 0f, 100f);
		Touch(TouchPhase.Moved, 15f, 100f);
		Touch(TouchPhase.Moved, 15f, 100f);
		Touch(TouchPhase.Ended, 15f, 100f);
		// No extra Step is run here, so the snap moves the arrow in the same frame, without a
		// tween.
		Assert.Equal(new Vector3(100f, -50f, 2f), manager.m_Arrow.transform.localPosition);
	}

	[Fact]
	public void ColourItemTakesItsPaletteAndTintsItsSpritesWhileAnUnknownIdKeepsTheDefaults()
	{
		ScrollData data = ScrollScenes.BuildColourData<ScrollData>(new GameObject("Tray").transform, new[] { "RedGlitter", "Rainbow" });
		ColorScrollDataItem glitter = (ColorScrollDataItem)data.GetComponentsInChildren<ScrollDataItem>()[0];
		ColorScrollDataItem unknown = (ColorScrollDataItem)data.GetComponentsInChildren<ScrollDataItem>()[1];
		EngineHost.Step();

		ColorPalette red = GameConstants.GAME_COLORS["Red"];
		Material material = glitter.m_SpritesToTint[0].GetComponent<Renderer>().material;
		Assert.Equal("TelraTia/Colouring", material.shader.name);
		// The base colour fills both m_MainColor and _BaseColor.
		Assert.Equal(new[] { red.m_ColourBase, red.m_ColourHighlight, red.m_ColourBase, red.m_ColourOutline },
			new[] { glitter.m_MainColor, material.GetColor("_HighlightColor"), material.GetColor("_BaseColor"), material.GetColor("_OutlineColor") });
		// An id with no palette keeps white, white, gray and black.
		Assert.Equal(new[] { Color.white, Color.white, Color.gray, Color.black },
			new[] { unknown.m_MainColor, unknown.m_ShaderHighlightColor, unknown.m_ShaderBaseColor, unknown.m_ShaderOutlineColor });
	}
}
