/*
 * Tweens a Transform's position, rotation and local scale from start values to target values over
 * a duration, with one coroutine per Transform. Each anchor overload of Reposition passes its
 * values to the explicit-values overload. That overload records a RepositionCoroutineData in the
 * shared list and starts RepositionTransform for it. A new request for a Transform that is already
 * moving replaces the old request and starts from the Transform's current state. The coroutine
 * eases the values each frame, snaps to the target, then calls RemoveRepositionData, which stops
 * the coroutine, drops the entry from the list and fires the completion callback once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TelraTia.Extensions;

public class TransitionController : MonoBehaviour
{
	/// <summary>
	/// Receives the eased ratio on each animated frame, then 1.0 once the exact target values are
	/// applied.
	/// </summary>
	public delegate void RepositionUpdateDelegate(float completionRatio);
	public delegate void RepositionCompleteDelegate();

	/// <summary>
	/// Per-component threshold below which a move is snapped instead of animated; it is compared
	/// against world units for position, degrees for Euler angles and raw values for scale.
	/// </summary>
	public const float REPOSITION_DATA_DELTA = 0.1f;

	/// <summary>
	/// Active requests, at most one per Transform, because Reposition removes any existing entry
	/// for the same Transform before adding a new one.
	/// </summary>
	private List<RepositionCoroutineData> m_RepositionCoroutines = new List<RepositionCoroutineData>();

	/// <summary>
	/// Stops every running tween without invoking any completion callbacks, then empties the list.
	/// </summary>
	private void OnDestroy()
	{
		if (m_RepositionCoroutines != null)
		{
			foreach (RepositionCoroutineData repositionCoroutine in m_RepositionCoroutines)
			{
				if (repositionCoroutine.m_StoppableCoroutine != null)
				{
					repositionCoroutine.m_StoppableCoroutine.Stop();
				}
			}
			m_RepositionCoroutines.Clear();
		}
	}

	/// <summary>
	/// The anchor overloads read world position and rotation but local scale from the anchors; this
	/// one takes all three from them.
	/// </summary>
	public void Reposition(Transform thisTransform, Transform fromAnchor, Transform toAnchor, float duration, RepositionUpdateDelegate repositionUpdateDelegate = null, RepositionCompleteDelegate repositionCompleteDelegate = null, InterpolationAnimation.EaseInOutType easeType = InterpolationAnimation.EaseInOutType.Quad)
	{
		Reposition(thisTransform, fromAnchor.position, toAnchor.position, fromAnchor.rotation, toAnchor.rotation, fromAnchor.localScale, toAnchor.localScale, duration, repositionUpdateDelegate, repositionCompleteDelegate, easeType);
	}
	public void Reposition(Transform thisTransform, Transform fromAnchor, Transform toAnchor, Quaternion fromQuaternion, Quaternion toQuaternion, float duration, RepositionUpdateDelegate repositionUpdateDelegate = null, RepositionCompleteDelegate repositionCompleteDelegate = null, InterpolationAnimation.EaseInOutType easeType = InterpolationAnimation.EaseInOutType.Quad)
	{
		Reposition(thisTransform, fromAnchor.position, toAnchor.position, fromQuaternion, toQuaternion, fromAnchor.localScale, toAnchor.localScale, duration, repositionUpdateDelegate, repositionCompleteDelegate, easeType);
	}
	public void Reposition(Transform thisTransform, Transform fromAnchor, Transform toAnchor, Vector3 fromScale, Vector3 toScale, float duration, RepositionUpdateDelegate repositionUpdateDelegate = null, RepositionCompleteDelegate repositionCompleteDelegate = null, InterpolationAnimation.EaseInOutType easeType = InterpolationAnimation.EaseInOutType.Quad)
	{
		Reposition(thisTransform, fromAnchor.position, toAnchor.position, fromAnchor.rotation, toAnchor.rotation, fromScale, toScale, duration, repositionUpdateDelegate, repositionCompleteDelegate, easeType);
	}
	public void Reposition(Transform thisTransform, Vector3 fromPosition, Vector3 toPosition, Quaternion fromQuaternion, Quaternion toQuaternion, Vector3 fromScale, Vector3 toScale, float duration, RepositionUpdateDelegate repositionUpdateDelegate = null, RepositionCompleteDelegate repositionCompleteDelegate = null, InterpolationAnimation.EaseInOutType easeType = InterpolationAnimation.EaseInOutType.Quad)
	{
		if (m_RepositionCoroutines != null)
		{
			RepositionCoroutineData repositionDataUsingTransform = FindExistingRepositionData(thisTransform);
			// This interrupts a running tween: the new tween starts from wherever the Transform is
			// now, and removing the old entry fires its completion callback before the new entry
			// is created.
			if (repositionDataUsingTransform != null)
			{
				fromPosition = repositionDataUsingTransform.m_FocusTransform.position;
				fromQuaternion = repositionDataUsingTransform.m_FocusTransform.rotation;
				fromScale = repositionDataUsingTransform.m_FocusTransform.localScale;
				RemoveRepositionData(repositionDataUsingTransform);
			}

			// The coroutine handle is null here and is filled in once the start call returns.
			RepositionCoroutineData newRepositionCoroutineData = new RepositionCoroutineData(null, thisTransform, fromPosition, toPosition, fromQuaternion, toQuaternion, fromScale, toScale, duration, easeType, repositionUpdateDelegate, repositionCompleteDelegate);
			// Added first: a snap to the target runs and removes the data before the start returns.
			m_RepositionCoroutines.Add(newRepositionCoroutineData);
			newRepositionCoroutineData.m_StoppableCoroutine = this.StartStoppableCoroutine(RepositionTransform(newRepositionCoroutineData), true);
		}
	}

	/// <summary>
	/// Matches by reference to the focus Transform and returns the first match, or null.
	/// </summary>
	private RepositionCoroutineData FindExistingRepositionData(Transform transformToCheck)
	{
		if (m_RepositionCoroutines != null)
		{
			foreach (RepositionCoroutineData repositionCoroutine in m_RepositionCoroutines)
			{
				if (repositionCoroutine.m_FocusTransform == transformToCheck)
				{
					return repositionCoroutine;
				}
			}
		}
		return null;
	}
	/// <summary>
	/// Stops the stored coroutine, drops the entry, and invokes the completion callback only while
	/// the Transform and its GameObject still exist; clearing the delegate afterwards keeps a
	/// second removal from firing it again.
	/// </summary>
	private void RemoveRepositionData(RepositionCoroutineData repositionData)
	{
		if (repositionData.m_StoppableCoroutine != null)
		{
			repositionData.m_StoppableCoroutine.Stop();
			repositionData.m_StoppableCoroutine = null;
		}

		if (m_RepositionCoroutines != null)
		{
			m_RepositionCoroutines.Remove(repositionData);
		}

		if (repositionData.m_FocusTransform != null && repositionData.m_FocusTransform.gameObject != null)
		{
			if (repositionData.m_RepositionCompleteDelegate != null)
			{
				repositionData.m_RepositionCompleteDelegate();
			}
		}
		repositionData.m_RepositionCompleteDelegate = null;
	}

	/// <summary>
	/// Example: with a duration of 0.5 and steady 0.2 s frames, ratios are applied for elapsed 0,
	/// 0.2 and 0.4; elapsed then reaches 0.6, the loop exits and the target is snapped.
	/// </summary>
	private IEnumerator RepositionTransform(RepositionCoroutineData repositionData)
	{
		float currentDuration = 0.0f;
		float ratio = 0.0f;

		// Small moves or a non-positive duration skip the loop entirely, so the coroutine runs
		// straight to the snap without yielding.
		if (AreRepositionDataDeltasSignificant(repositionData, REPOSITION_DATA_DELTA) && repositionData.m_Duration > 0)
		{
			// Waits one frame before the first interpolated step.
			yield return null;
			while (currentDuration < repositionData.m_Duration)
			{
				// A destroyed Transform ends the loop; the snap below is skipped, and removal runs
				// without firing the completion callback.
				if (repositionData.m_FocusTransform == null)
				{
					break;
				}

				ratio = InterpolationAnimation.GetInterpolationRatio(0.0f, repositionData.m_Duration, currentDuration, repositionData.m_EaseType);
				repositionData.m_FocusTransform.position = Vector3.Lerp(repositionData.m_FromPosition, repositionData.m_ToPosition, ratio);
				repositionData.m_FocusTransform.rotation = Quaternion.Lerp(repositionData.m_FromQuaternion, repositionData.m_ToQuaternion, ratio);
				repositionData.m_FocusTransform.localScale = Vector3.Lerp(repositionData.m_FromScale, repositionData.m_ToScale, ratio);

				if (repositionData.m_RepositionUpdateDelegate != null)
				{
					repositionData.m_RepositionUpdateDelegate(ratio);
				}

				// Elapsed time is advanced after the values are applied, so the first frame always
				// uses the ratio for zero elapsed time.
				currentDuration += Time.deltaTime;
				yield return null;
			}
		}

		// Forces the exact targets, since the last loop frame used a ratio for an elapsed time
		// below the duration.
		if (repositionData.m_FocusTransform != null)
		{
			repositionData.m_FocusTransform.position = repositionData.m_ToPosition;
			repositionData.m_FocusTransform.rotation = repositionData.m_ToQuaternion;
			repositionData.m_FocusTransform.localScale = repositionData.m_ToScale;
			if (repositionData.m_RepositionUpdateDelegate != null)
			{
				repositionData.m_RepositionUpdateDelegate(1.0f);
			}
		}
		RemoveRepositionData(repositionData);

		yield break;
	}

	/// <summary>
	/// True if any component of position, Euler angles or scale differs by more than delta; false
	/// for null data or a missing Transform. Example: if only x moves from 0 to 0.05, the result is
	/// false, so the move is snapped.
	/// </summary>
	private bool AreRepositionDataDeltasSignificant(RepositionCoroutineData repositionData, float delta = REPOSITION_DATA_DELTA)
	{
		if (repositionData != null && repositionData.m_FocusTransform != null)
		{
			if (Mathf.Abs(repositionData.m_FromPosition.x - repositionData.m_ToPosition.x) > delta || Mathf.Abs(repositionData.m_FromPosition.y - repositionData.m_ToPosition.y) > delta || Mathf.Abs(repositionData.m_FromPosition.z - repositionData.m_ToPosition.z) > delta ||
				Mathf.Abs(repositionData.m_FromQuaternion.eulerAngles.x - repositionData.m_ToQuaternion.eulerAngles.x) > delta || Mathf.Abs(repositionData.m_FromQuaternion.eulerAngles.y - repositionData.m_ToQuaternion.eulerAngles.y) > delta || Mathf.Abs(repositionData.m_FromQuaternion.eulerAngles.z - repositionData.m_ToQuaternion.eulerAngles.z) > delta ||
				Mathf.Abs(repositionData.m_FromScale.x - repositionData.m_ToScale.x) > delta || Mathf.Abs(repositionData.m_FromScale.y - repositionData.m_ToScale.y) > delta || Mathf.Abs(repositionData.m_FromScale.z - repositionData.m_ToScale.z) > delta)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Per-request state shared between Reposition, the coroutine and RemoveRepositionData.
	/// </summary>
	public class RepositionCoroutineData
	{
		/// <summary>
		/// Handle used to stop the tween; it is assigned after the coroutine starts and set to null
		/// on removal.
		/// </summary>
		public StoppableCoroutine m_StoppableCoroutine;

		public Transform m_FocusTransform;
		public Vector3 m_FromPosition = Vector3.zero;
		public Vector3 m_ToPosition = Vector3.zero;
		public Quaternion m_FromQuaternion = Quaternion.Euler(Vector3.zero);
		public Quaternion m_ToQuaternion = Quaternion.Euler(Vector3.zero);
		public Vector3 m_FromScale = Vector3.zero;
		public Vector3 m_ToScale = Vector3.zero;
		public float m_Duration;
		public InterpolationAnimation.EaseInOutType m_EaseType = InterpolationAnimation.EaseInOutType.Quad;
		public RepositionUpdateDelegate m_RepositionUpdateDelegate;
		public RepositionCompleteDelegate m_RepositionCompleteDelegate;

		public RepositionCoroutineData(StoppableCoroutine stoppableCoroutine, Transform focusTransform, Vector3 fromPosition, Vector3 toPosition, Quaternion fromQuaternion, Quaternion toQuaternion, Vector3 fromScale, Vector3 toScale, float duration, InterpolationAnimation.EaseInOutType easeType, RepositionUpdateDelegate repositionUpdateDelegate, RepositionCompleteDelegate repositionCompleteDelegate)
		{
			m_StoppableCoroutine = stoppableCoroutine;

			m_FocusTransform = focusTransform;
			m_FromPosition = fromPosition;
			m_ToPosition = toPosition;
			m_FromQuaternion = fromQuaternion;
			m_ToQuaternion = toQuaternion;
			m_FromScale = fromScale;
			m_ToScale = toScale;
			m_Duration = duration;
			m_EaseType = easeType;
			m_RepositionUpdateDelegate = repositionUpdateDelegate;
			m_RepositionCompleteDelegate = repositionCompleteDelegate;
		}
	}
}
