using UnityEngine;

/// <summary>
/// A canvas painted by touch: a stroke paints from where the touch began to each point it moves
/// to while the brush visual follows the finger. When a stroke ends the canvas is Ready again and
/// tells its observers.
/// </summary>
public class TouchableCanvas : Canvas
{
	private Vector2 m_LastCanvasPosition;

	/// <summary>
	/// Whether touches paint; off until the nail polish view turns it on for the nail it works on.
	/// </summary>
	public bool IsEnabled { get; set; }

	/// <summary>
	/// True while a finger paints; the brush visual shows only then.
	/// </summary>
	public bool BrushActive { get; private set; }

	public Transform BrushVisual { get; set; }

	public override bool OnTouchBegan(TouchEvent evt)
	{
		if(!IsEnabled)
		{
			return false;
		}

		BrushActive = true;
		m_LastCanvasPosition = ScreenToCanvas(evt.position);
		RenderLine(m_LastCanvasPosition, m_LastCanvasPosition);
		UpdateBrushVisual(evt.position);
		return true;
	}

	public override void OnTouchMoved(TouchEvent evt)
	{
		Vector2 canvasPosition = ScreenToCanvas(evt.position);
		RenderLine(m_LastCanvasPosition, canvasPosition);
		m_LastCanvasPosition = canvasPosition;
		UpdateBrushVisual(evt.position);
	}

	public override void OnTouchEnded(TouchEvent evt)
	{
		EndStroke();
	}

	public override void OnTouchCanceled(TouchEvent evt)
	{
		EndStroke();
	}

	private void EndStroke()
	{
		BrushActive = false;
		if(BrushVisual != null)
		{
			BrushVisual.gameObject.SetActive(false);
		}
		NotifyObservers(TouchableComponentState.Ready);
	}

	private void UpdateBrushVisual(Vector2 screenPosition)
	{
		if(BrushVisual != null)
		{
			Vector3 worldPosition = CameraManager.Instance.MainCamera.ScreenToWorldPoint(screenPosition);
			BrushVisual.position = new Vector3(worldPosition.x, worldPosition.y, BrushVisual.position.z);
			BrushVisual.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// The canvas pixel under a screen point; the texture spans the renderer's bounds.
	/// </summary>
	private Vector2 ScreenToCanvas(Vector2 screenPosition)
	{
		Vector3 worldPosition = CameraManager.Instance.MainCamera.ScreenToWorldPoint(screenPosition);
		Bounds bounds = m_Renderer.bounds;
		return new Vector2((worldPosition.x - bounds.min.x) / bounds.size.x * CanvasTexture.width, (worldPosition.y - bounds.min.y) / bounds.size.y * CanvasTexture.height);
	}
}
