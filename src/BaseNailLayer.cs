/*
 * Base class for nail layers that report to the preview window. Subclasses override OnShapeSet and
 * ResetLayer, which are empty here. They push the shape mask into a renderer's _SrcTex through
 * SetMaskTexture. They call CheckRegisteredObserver before notifying, and the window is
 * unregistered on destroy.
 */
using UnityEngine;

public class BaseNailLayer : SubjectObserver
{
	public const string MASK_SHADER_PROPERTY = "_SrcTex";

	protected override void OnDestroy()
	{
		base.OnDestroy();
		
		if(!PersistantObjectManager.IsInstanceNull)
		{
			UnregisterObserver(PersistantObjectManager.Instance.PreviewWindow);
		}
	}

	public virtual void OnShapeSet(Texture2D shapeMask)
	{
	}

	public virtual void ResetLayer(bool notify = true)
	{
	}

	protected void SetMaskTexture(Renderer renderer, Texture2D texture)
	{
		if(renderer != null && texture != null)
		{
			renderer.material.SetTexture(MASK_SHADER_PROPERTY, texture);
		}
	}

	protected virtual bool CheckRegisteredObserver()
	{
		if(PersistantObjectManager.Instance.PreviewWindow == null)
		{
			return false;
		}
		
		// This registers on every call. It returns false when there is no preview window, so
		// callers skip notifying.
		RegisterObserver(PersistantObjectManager.Instance.PreviewWindow);
		
		return true;
	}
}
