/*
 * Turns drag and momentum into rotations of the controller's item containers about its pivot
 * point, so the items travel along an arc of fixed Radius. Touch input is read in the parent's
 * local space, filtered by drag angle and passed to the inherited MoveUpwards and MoveDownwards.
 * The overrides rotate every container, limit travel for non-loopable lists and recycle end
 * containers for loopable ones. m_TopIndex and m_BottomIndex hold the container indices at the two
 * ends of the arc and are shared by CanMove and SwitchItemContainers.
 */
using UnityEngine;

public class CircularScrollBehaviour : MomentumScrollBehaviour
{
    /// <summary>
    /// Both the constructor and Initialize cast the given ScrollItemController to this type, so any
    /// other controller type throws InvalidCastException.
    /// </summary>
    private CircularScrollItemController m_CircularScrollItemController = null;

    public CircularScrollBehaviour(ScrollItemController scrollCtrl) : base(scrollCtrl)
    {
        m_CircularScrollItemController = (CircularScrollItemController)scrollCtrl;

        // Speeds are copied from the controller so that momentum starts from its configured
        // ScrollVelocity and SnapSpeed.
        ScrollVelocity = scrollCtrl.ScrollVelocity;
        m_CurrentVelocity = ScrollVelocity;
        SnapSpeed = scrollCtrl.SnapSpeed;
    }

    ~CircularScrollBehaviour()
    {
        m_CircularScrollItemController = null;
    }

    public override void Initialize(ScrollItemController scrollItemController)
    {
        // Initialize acts only once, and later calls keep the first controller. ResetBounds
        // re-reads the end indices without this guard.
        if (!m_IsInitialized)
        {
            m_IsInitialized = true;
            m_CircularScrollItemController = (CircularScrollItemController)scrollItemController;

            ResetScrollState();

            m_TopIndex = m_CircularScrollItemController.GetTopIndex();
            m_BottomIndex = m_CircularScrollItemController.GetBottomIndex();
        }
    }

    public override void ResetBounds()
    {
        m_TopIndex = m_CircularScrollItemController.GetTopIndex();
        m_BottomIndex = m_CircularScrollItemController.GetBottomIndex();
    }

    public override bool OnScrollTouchStart(ScrollTouchController scrollTouchCtrl)
    {
        ResetScrollState();

        // The drag point is converted into the parent's local space, so every delta below is
        // measured in the scroll's own coordinates. The start and previous samples are made equal,
        // so a release with no movement gives zero distance and StartScrollMomentum returns
        // without momentum.
        m_PreviousPosition = scrollTouchCtrl.transform.parent.InverseTransformPoint(scrollTouchCtrl.DragPositionOffSet);
        m_PreviousTime = Time.time;
        m_ScrollStartPosition = m_PreviousPosition;
        m_ScrollStartTime = m_PreviousTime;

        m_CircularScrollItemController.NotifyObservers(scrollTouchCtrl);

        return true;
    }

    public override void OnScrollTouchMoved(ScrollTouchController scrollTouchCtrl)
    {
        Vector3 newPosition = scrollTouchCtrl.transform.parent.InverseTransformPoint(scrollTouchCtrl.DragPositionOffSet);
        // Cleared on every move, so it is true only when this step passed the angle filter.
        m_IsWithinDragAngle = false;

        if (m_IsScrollable && scrollTouchCtrl.TouchSubState != ScrollTouchController.eState.NONE)
        {
            float xDirection = m_PreviousPosition.x - newPosition.x;
            float yDirection = m_PreviousPosition.y - newPosition.y;

            // This is the steepness of the drag as abs(dy/dx). A step of dx 10 and dy 3 gives 0.3
            // and moves only if MaxScrollableAngleRatio is above 0.3. With dx 0, the float
            // division gives infinity, or NaN when dy is also 0. Both fail the comparison, so a
            // purely vertical or still step never moves.
            float angle = Mathf.Abs(yDirection / xDirection);

            if (angle < m_CircularScrollItemController.MaxScrollableAngleRatio)
            {
                // xDirection is previous minus new, so dragging left gives a positive value and
                // moves upwards. The x sign alone picks the direction, for vertical scrolls as
                // well.
                if (xDirection > 0)
                {
                    m_IsWithinDragAngle = true;
                    MoveUpwards(new Vector3(xDirection, yDirection, 0f));
                }
                else if (xDirection < 0)
                {
                    m_IsWithinDragAngle = true;
                    MoveDownwards(new Vector3(xDirection, yDirection, 0f));
                }
            }
        }

        // The start sample trails one step behind, so StartScrollMomentum measures only the last
        // drag step and not the whole gesture.
        m_ScrollStartPosition = m_PreviousPosition;
        m_ScrollStartTime = m_PreviousTime;
        m_PreviousPosition = newPosition;
        m_PreviousTime = Time.time;

        m_CircularScrollItemController.FindSelectedComponent();

        // Observers hear about a move only after MoveItemContainersByPositionOffset has set
        // m_IsScrollControllerMoved.
        if (m_IsScrollControllerMoved)
        {
            m_CircularScrollItemController.NotifyObservers(scrollTouchCtrl);
        }
    }

    /// <summary>
    /// For loopable lists, recycles the end container once it has turned past m_HiddenZoneAngle
    /// from the starting direction. Going upwards, the top container moves to one
    /// m_AngleBetweenItems past the bottom one, takes the data index next to the bottom's and
    /// becomes the new bottom. Going downwards mirrors this with the top.
    /// </summary>
    public override void SwitchItemContainers(Vector3 positionOffset, bool upwards)
    {
        if (m_CircularScrollItemController.IsLoopable)
        {
            Vector3 startpos = m_CircularScrollItemController.GetStartingAngle();

            //Logic for switching top with closest to bottom, and vice versa
            int index = upwards ? m_TopIndex : m_BottomIndex;

            if (m_CircularScrollItemController.ItemContainers[index] != null)
            {
                Vector3 containerDirection = m_CircularScrollItemController.ItemContainers[index].transform.position;
                // Vector3.Angle is unsigned, from 0 to 180, so it cannot tell which side of the
                // starting direction a container is on. The screen-side switch below supplies that
                // side.
                float containerDirectionAngle = Vector3.Angle(containerDirection - m_CircularScrollItemController.m_PivotPoint.position, startpos);

                if (containerDirectionAngle > m_CircularScrollItemController.m_HiddenZoneAngle)
                {
                    if (upwards)
                    {
                        int newDataIndex = 0;
                        float newAngle = 0;
                        float angleBottom = Vector3.Angle(m_CircularScrollItemController.ItemContainers[m_BottomIndex].transform.position - m_CircularScrollItemController.m_PivotPoint.position, startpos);

                        // Because the measured angle has no sign, RIGHT and TOP add the spacing to
                        // the bottom's angle, while LEFT and BOTTOM mirror it as 360 minus the
                        // sum. With the bottom at 40 degrees and 20 degree spacing, RIGHT and TOP
                        // place the container at 60 degrees, and LEFT and BOTTOM place it at 300,
                        // which is 60 degrees the other way.
                        switch (m_CircularScrollItemController.CircleScreenSide)
                        {
                            case CircularScrollItemController.eScreenSide.LEFT:
                                newDataIndex = m_CircularScrollItemController.GetPreviousDataIndex(m_CircularScrollItemController.ScrollItemReferenceIndex[m_BottomIndex]);
                                // The new top is the container next to the one being recycled,
                                // taken before index is reassigned as the bottom.
                                m_TopIndex = m_CircularScrollItemController.GetPreviousIndex(index);
                                newAngle = 360 - (angleBottom + m_CircularScrollItemController.m_AngleBetweenItems);
                                break;

                            case CircularScrollItemController.eScreenSide.RIGHT:
                                newDataIndex = m_CircularScrollItemController.GetNextDataIndex(m_CircularScrollItemController.ScrollItemReferenceIndex[m_BottomIndex]);
                                m_TopIndex = m_CircularScrollItemController.GetNextIndex(index);
                                newAngle = angleBottom + m_CircularScrollItemController.m_AngleBetweenItems;
                                break;

                            case CircularScrollItemController.eScreenSide.BOTTOM:
                                newDataIndex = m_CircularScrollItemController.GetPreviousDataIndex(m_CircularScrollItemController.ScrollItemReferenceIndex[m_BottomIndex]);
                                m_TopIndex = m_CircularScrollItemController.GetPreviousIndex(index);
                                newAngle = 360 - (angleBottom + m_CircularScrollItemController.m_AngleBetweenItems);
                                break;

                            case CircularScrollItemController.eScreenSide.TOP:
                                newDataIndex = m_CircularScrollItemController.GetNextDataIndex(m_CircularScrollItemController.ScrollItemReferenceIndex[m_BottomIndex]);
                                m_TopIndex = m_CircularScrollItemController.GetNextIndex(index);
                                newAngle = angleBottom + m_CircularScrollItemController.m_AngleBetweenItems;
                                break;
                        }

                        // The data index is stored before UpdateContainerImage so that the
                        // refreshed image matches the container's new slot. The position is the
                        // pivot plus the rotated starting direction, scaled by Radius.
                        m_CircularScrollItemController.ScrollItemReferenceIndex[index] = newDataIndex;
                        m_CircularScrollItemController.UpdateContainerImage(index);
                        containerDirection = m_CircularScrollItemController.m_PivotPoint.position + Quaternion.Euler(0f, 0f, newAngle) * startpos * m_CircularScrollItemController.Radius;
                        m_CircularScrollItemController.ItemContainers[index].transform.position = containerDirection;
                        // With the new top already set above, the recycled container becomes the
                        // bottom end.
                        m_BottomIndex = index;
                    }
                    else
                    {
                        int newDataIndex = 0;
                        float newAngle = 0;
                        // The angle of the top container, the end opposite the one being recycled.
                        float angleTop = Vector3.Angle(m_CircularScrollItemController.ItemContainers[m_TopIndex].transform.position - m_CircularScrollItemController.m_PivotPoint.position, startpos);

                        // This mirrors the upwards case. The data index follows the top's and the
                        // side choice is reversed, so LEFT and BOTTOM add the spacing while RIGHT
                        // and TOP use 360 minus the sum.
                        switch (m_CircularScrollItemController.CircleScreenSide)
                        {
                            case CircularScrollItemController.eScreenSide.LEFT:
                                newDataIndex = m_CircularScrollItemController.GetNextDataIndex(m_CircularScrollItemController.ScrollItemReferenceIndex[m_TopIndex]);
                                m_BottomIndex = m_CircularScrollItemController.GetNextIndex(index);
                                newAngle = angleTop + m_CircularScrollItemController.m_AngleBetweenItems;
                                break;

                            case CircularScrollItemController.eScreenSide.RIGHT:
                                newDataIndex = m_CircularScrollItemController.GetPreviousDataIndex(m_CircularScrollItemController.ScrollItemReferenceIndex[m_TopIndex]);
                                m_BottomIndex = m_CircularScrollItemController.GetPreviousIndex(index);
                                newAngle = 360 - (angleTop + m_CircularScrollItemController.m_AngleBetweenItems);
                                break;

                            case CircularScrollItemController.eScreenSide.BOTTOM:
                                newDataIndex = m_CircularScrollItemController.GetNextDataIndex(m_CircularScrollItemController.ScrollItemReferenceIndex[m_TopIndex]);
                                m_BottomIndex = m_CircularScrollItemController.GetNextIndex(index);
                                newAngle = angleTop + m_CircularScrollItemController.m_AngleBetweenItems;
                                break;

                            case CircularScrollItemController.eScreenSide.TOP:
                                newDataIndex = m_CircularScrollItemController.GetPreviousDataIndex(m_CircularScrollItemController.ScrollItemReferenceIndex[m_TopIndex]);
                                m_BottomIndex = m_CircularScrollItemController.GetPreviousIndex(index);
                                newAngle = 360 - (angleTop + m_CircularScrollItemController.m_AngleBetweenItems);
                                break;
                        }

                        // Same refresh and placement as the upwards case, after which the recycled
                        // container is the new top.
                        m_CircularScrollItemController.ScrollItemReferenceIndex[index] = newDataIndex;
                        m_CircularScrollItemController.UpdateContainerImage(index);
                        containerDirection = m_CircularScrollItemController.m_PivotPoint.position + Quaternion.Euler(0, 0, newAngle) * startpos * m_CircularScrollItemController.Radius;
                        m_CircularScrollItemController.ItemContainers[index].transform.position = containerDirection;
                        m_TopIndex = index;
                    }
                }
            }
        }
    }

	/// <summary>
	/// Returns the sign of the offset's x as 1, -1 or 0. A zero x makes the rotation in
	/// MoveItemContainersByPositionOffset zero even when y is not zero.
	/// </summary>
	protected virtual int GetDirection(Vector3 positionOffset)
	{
		if (positionOffset.x > 0)
		{
			return 1;
		}
		else if (positionOffset.x < 0)
		{
			return -1;
		}
		
		return 0;
	}
	
    /// <summary>
    /// Turns the offset into an angle and rotates each container about the pivot by it. The angle
    /// is the unsigned angle between the pivot-to-controller vector and that same vector moved by
    /// the offset along the scroll axis, and its sign comes from GetDirection. With the controller
    /// 100 units from the pivot and a perpendicular offset of 10, the angle is about 5.7 degrees.
    /// </summary>
    protected override void MoveItemContainersByPositionOffset(Vector3 positionOffset)
    {
        // Marks that the containers moved, which OnScrollTouchMoved checks before notifying
        // observers.
        m_IsScrollControllerMoved = true;

		int direction = GetDirection(positionOffset);

        for (int i = 0; i < m_CircularScrollItemController.ItemContainers.Count; ++i)
        {
            if (m_CircularScrollItemController.ItemContainers[i] != null)
            {
                Vector3 referencePoint = m_CircularScrollItemController.ItemContainers[i].transform.position - m_CircularScrollItemController.m_PivotPoint.position;

                if (m_CircularScrollItemController.IsVertical)
                {
					float angle = Vector3.Angle(m_CircularScrollItemController.transform.position - m_CircularScrollItemController.m_PivotPoint.position, m_CircularScrollItemController.transform.position + new Vector3(0, positionOffset.y, m_CircularScrollItemController.transform.position.z) - m_CircularScrollItemController.m_PivotPoint.position);

                    // The rotated direction is normalized and scaled back to Radius, so every
                    // container sits exactly on the circle after each step, whatever its previous
                    // distance.
                    referencePoint = (Quaternion.Euler(new Vector3(0, 0, angle * direction)) * referencePoint).normalized;
                    referencePoint = m_CircularScrollItemController.m_PivotPoint.position + referencePoint * m_CircularScrollItemController.Radius;
                }
                else
                {
					float angle = Vector3.Angle(m_CircularScrollItemController.transform.position - m_CircularScrollItemController.m_PivotPoint.position, m_CircularScrollItemController.transform.position + new Vector3(positionOffset.x, 0, m_CircularScrollItemController.transform.position.z) - m_CircularScrollItemController.m_PivotPoint.position);
                    referencePoint = (Quaternion.Euler(new Vector3(0, 0, angle * direction)) * referencePoint).normalized;
                    referencePoint = m_CircularScrollItemController.m_PivotPoint.position + referencePoint * m_CircularScrollItemController.Radius;
                }

                m_CircularScrollItemController.ItemContainers[i].transform.position = referencePoint;

                // When aiming is on, each container is turned by the Atan2 angle of its direction
                // minus the starting direction, less 90 degrees. Its item's local rotation is
                // reset to zero so that the item turns with the container.
                if (m_CircularScrollItemController.m_AimContainersToPivot)
                {
                    Vector3 targetDir = (m_CircularScrollItemController.ItemContainers[i].transform.position - m_CircularScrollItemController.m_PivotPoint.transform.position).normalized;
                    Vector3 startDir = m_CircularScrollItemController.GetStartingAngle();
                    float angle = Mathf.Atan2(targetDir.y - startDir.y, targetDir.x - startDir.x) * Mathf.Rad2Deg - 90f;
                    ItemContainer container = m_CircularScrollItemController.ItemContainers[i].GetComponent<ItemContainer>();
                    m_CircularScrollItemController.ItemContainers[i].transform.rotation = Quaternion.Euler(new Vector3(0, 0, angle));
                    if (container != null && container.Item != null)
                    {
                        container.Item.transform.localRotation = Quaternion.Euler(Vector3.zero);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Momentum speed is the absolute last-step distance along the scroll axis, capped at
    /// m_MaximumScrollVelocity, and time is used only to reject a zero interval. A step of 12 with
    /// a cap of 8 gives a velocity of 8, and a positive distance sets the direction modifier to 1.
    /// </summary>
    protected override void StartScrollMomentum(ScrollTouchController scrollTouchCtrl)
    {
        // The distance along the scroll's axis: y for vertical scrolls, x for horizontal ones.
        float distance = m_ScrollItemController.IsVertical ? scrollTouchCtrl.transform.parent.InverseTransformPoint(scrollTouchCtrl.DragPositionOffSet).y - m_ScrollStartPosition.y : scrollTouchCtrl.transform.parent.InverseTransformPoint(scrollTouchCtrl.DragPositionOffSet).x - m_ScrollStartPosition.x;
        float time = Time.time - m_ScrollStartTime;

        // No distance or no elapsed time means no fling, and the scroll state is left unchanged.
        if (distance == 0 || time == 0)
        {
            return;
        }

        m_StartVelocity = Mathf.Min(Mathf.Abs(distance), m_CircularScrollItemController.m_MaximumScrollVelocity);
        m_CurrentVelocity = m_StartVelocity;
        if (distance > 0)
        {
            m_ScrollDirectionModifier = 1;
        }
        else
        {
            m_ScrollDirectionModifier = -1;
        }

        m_IsScrollingMomentum = true;
        m_IsScrolling = true;
    }

    /// <summary>
    /// Feeds one frame of momentum into the inherited moves, then lets CheckScrollEnd decelerate or
    /// stop.
    /// </summary>
    protected override void Scroll()
    {
        if (m_CircularScrollItemController.IsVertical)
        {
            // Velocity sign is flipped against the direction modifier so momentum continues the
            // drag's direction.
            // Only the x sign turns the containers, so it carries the direction.
            Vector3 velocity = new Vector3(m_ScrollDirectionModifier * m_CurrentVelocity, -m_ScrollDirectionModifier * m_CurrentVelocity, m_PreviousPosition.z);
            if (velocity.y < 0.0f)
            {
                MoveUpwards(velocity);
            }
            else if (velocity.y > 0.0f)
            {
                MoveDownwards(velocity);
            }
        }
        else
        {
            // A rightward fling has a distance above 0 and a modifier of 1, so x is negative and
            // MoveDownwards runs. This matches a rightward drag in OnScrollTouchMoved, where
            // xDirection is also negative.
            Vector3 velocity = new Vector3(-m_ScrollDirectionModifier * m_CurrentVelocity, m_PreviousPosition.y, m_PreviousPosition.z);
            if (velocity.x < 0.0f)
            {
                MoveDownwards(velocity);
            }
            else if (velocity.x > 0.0f)
            {
                MoveUpwards(velocity);
            }
        }

        CheckScrollEnd();
    }

    /// <summary>
    /// While momentum lasts, only deceleration happens. After that, once the selected container
    /// holds m_ScrollingToIndex and no loop is pending, the scroll stops as soon as that
    /// container's angle has crossed the target in the current direction. The target is 0 degrees
    /// for vertical scrolls, 90 for horizontal BOTTOM and -90 for the other horizontal sides.
    /// </summary>
    protected override void CheckScrollEnd()
    {
        if (m_IsScrollingMomentum)
        {
            Deccelerate();
        }
        else
        {
            if (!m_IsScrollLooping && m_CircularScrollItemController.ScrollItemReferenceIndex[m_CircularScrollItemController.SelectedIndex] == m_ScrollingToIndex)
            {
                Vector3 startpos = m_CircularScrollItemController.GetStartingAngle();

                Vector3 containerDirection = (m_CircularScrollItemController.ItemContainers[m_CircularScrollItemController.SelectedIndex].transform.position - m_CircularScrollItemController.m_PivotPoint.transform.position).normalized;
                // Atan2 of the difference between the unit direction and the starting direction
                // gives degrees from -180 to 180. Unlike Vector3.Angle, it keeps a sign.
                float angle = Mathf.Atan2(containerDirection.y - startpos.y, containerDirection.x - startpos.x) * Mathf.Rad2Deg;

                if (m_CircularScrollItemController.IsVertical)
                {
                    if (m_ScrollDirectionModifier > 0 && angle > 0)
                    {
                        m_IsScrolling = false;
                    }
                    else if (m_ScrollDirectionModifier < 0 && angle < 0)
                    {
                        m_IsScrolling = false;
                    }
                }
                else
                {
                    if (m_CircularScrollItemController.CircleScreenSide == CircularScrollItemController.eScreenSide.BOTTOM)
                    {
                        if (m_ScrollDirectionModifier > 0 && angle < 90)
                        {
                            m_IsScrolling = false;
                        }
                        else if (m_ScrollDirectionModifier < 0 && angle > 90)
                        {
                            m_IsScrolling = false;
                        }
                    }
                    else
                    {
                        if (m_ScrollDirectionModifier > 0 && angle > -90)
                        {
                            m_IsScrolling = false;
                        }
                        else if (m_ScrollDirectionModifier < 0 && angle < -90)
                        {
                            m_IsScrolling = false;
                        }
                    }
                }
            }

            // The selection is re-evaluated each frame, whether or not the scroll stopped.
            m_CircularScrollItemController.FindSelectedComponent();

            if (!m_IsScrolling)
            {
                OnScrollFinished();
            }
        }
    }

    /// <summary>
    /// Snaps in one step. Every container turns about the pivot by the unsigned angle between the
    /// selected container and the starting direction, signed by m_ScrollDirectionModifier. For LEFT
    /// and TOP screens, CheckScrollDirection(false) runs first, before the modifier is read. With
    /// SnapSpeed at 0 or below, nothing moves and OnSnapped is not called.
    /// </summary>
    protected override void SnapToSelectedComponent()
    {
        if (m_CircularScrollItemController.SnapSpeed > 0.0f)
        {
            if (m_CircularScrollItemController.CircleScreenSide == CircularScrollItemController.eScreenSide.LEFT || m_CircularScrollItemController.CircleScreenSide == CircularScrollItemController.eScreenSide.TOP)
            {
                CheckScrollDirection(false);
            }

            Vector3 startpos = m_CircularScrollItemController.GetStartingAngle();
            Vector3 containerDirection = (m_CircularScrollItemController.ItemContainers[m_CircularScrollItemController.SelectedIndex].transform.position - m_CircularScrollItemController.m_PivotPoint.transform.position).normalized;
            float containerDirectionAngle = Vector3.Angle(containerDirection, startpos);

            // A selection that is already aligned skips the rotation but still reports OnSnapped.
            if (containerDirectionAngle != 0)
            {
                for (int i = 0; i < m_CircularScrollItemController.ItemContainers.Count; ++i)
                {
                    containerDirection = m_CircularScrollItemController.ItemContainers[i].transform.position - m_CircularScrollItemController.m_PivotPoint.transform.position;

                    // Rotating the offset from the pivot keeps each container's distance, unlike
                    // the move step, which rescales to Radius.
                    Vector3 newPosition = m_CircularScrollItemController.m_PivotPoint.transform.position + Quaternion.Euler(new Vector3(0, 0, containerDirectionAngle * m_ScrollDirectionModifier)) * containerDirection;
                    m_CircularScrollItemController.ItemContainers[i].transform.position = newPosition;

                    if (m_CircularScrollItemController.m_AimContainersToPivot)
                    {
                        containerDirection = (newPosition - m_CircularScrollItemController.m_PivotPoint.transform.position).normalized;
                        float angle = Mathf.Atan2(containerDirection.y - startpos.y, containerDirection.x - startpos.x) * Mathf.Rad2Deg - 90;
                        ItemContainer container = m_CircularScrollItemController.ItemContainers[i].GetComponent<ItemContainer>();
                        m_CircularScrollItemController.ItemContainers[i].transform.rotation = Quaternion.Euler(new Vector3(0, 0, angle));
                        if (container != null && container.Item != null)
                        {
                            container.Item.transform.localRotation = Quaternion.Euler(Vector3.zero);
                        }
                    }
                }
            }

            OnSnapped();
        }
    }

    /// <summary>
    /// Loopable lists can always move. Otherwise, the end container in the direction of travel must
    /// stay within m_HiddenZoneAngle after adding the angle this offset would turn; that is the top
    /// going upwards and the bottom going downwards. A top at 50 degrees with an 8 degree step and
    /// a 55 degree hidden zone gives 58, so the move is refused.
    /// </summary>
    protected override bool CanMove(Vector3 positionOffset, bool upwards)
    {
        if (!m_CircularScrollItemController.IsLoopable)
        {
            GameObject container = null;
            Vector3 startpos = m_CircularScrollItemController.GetStartingAngle();

            if (upwards)
            {
                container = m_CircularScrollItemController.ItemContainers[m_TopIndex];
                if (m_CircularScrollItemController.IsVertical)
                {
                    float pivotPointAngle = Vector3.Angle(m_CircularScrollItemController.transform.position - m_CircularScrollItemController.m_PivotPoint.position, m_CircularScrollItemController.transform.position + new Vector3(0, positionOffset.y, m_CircularScrollItemController.transform.position.z) - m_CircularScrollItemController.m_PivotPoint.position);
                    if (Vector3.Angle(container.transform.position - m_CircularScrollItemController.m_PivotPoint.transform.position, startpos) + pivotPointAngle > m_CircularScrollItemController.m_HiddenZoneAngle)
                    {
                        return false;
                    }
                }
                else
                {
                    float pivotPointAngle = Vector3.Angle(m_CircularScrollItemController.transform.position - m_CircularScrollItemController.m_PivotPoint.position, m_CircularScrollItemController.transform.position + new Vector3(positionOffset.x, 0, m_CircularScrollItemController.transform.position.z) - m_CircularScrollItemController.m_PivotPoint.position);
                    if (Vector3.Angle(container.transform.position - m_CircularScrollItemController.m_PivotPoint.transform.position, startpos) + pivotPointAngle > m_CircularScrollItemController.m_HiddenZoneAngle)
                    {
                        return false;
                    }
                }
            }

            if (!upwards)
            {
                container = m_CircularScrollItemController.ItemContainers[m_BottomIndex];
                if (m_CircularScrollItemController.IsVertical)
                {
                    float pivotPointAngle = Vector3.Angle(m_CircularScrollItemController.transform.position - m_CircularScrollItemController.m_PivotPoint.position, m_CircularScrollItemController.transform.position + new Vector3(0, positionOffset.y, m_CircularScrollItemController.transform.position.z) - m_CircularScrollItemController.m_PivotPoint.position);
                    if (Vector3.Angle(container.transform.position - m_CircularScrollItemController.m_PivotPoint.transform.position, startpos) + pivotPointAngle > m_CircularScrollItemController.m_HiddenZoneAngle)
                    {
                        return false;
                    }
                }
                else
                {
                    float pivotPointAngle = Vector3.Angle(m_CircularScrollItemController.transform.position - m_CircularScrollItemController.m_PivotPoint.position, m_CircularScrollItemController.transform.position + new Vector3(positionOffset.x, 0, m_CircularScrollItemController.transform.position.z) - m_CircularScrollItemController.m_PivotPoint.position);
                    if (Vector3.Angle(container.transform.position - m_CircularScrollItemController.m_PivotPoint.transform.position, startpos) + pivotPointAngle > m_CircularScrollItemController.m_HiddenZoneAngle)
                    {
                        return false;
                    }
                }
            }
        }

        // Reached when the list loops or when neither end check refused the move.
        return true;
    }
}
