/*
 * Hand view button that, in MATCH_THIS mode, may fill the polish canvas before doing its usual
 * action.
 */
using UnityEngine;
using System.Collections;

public class PolishHandViewButton : HandViewButton {

	public override void OnButtonFire()
	{
		if(PersistantObjectManager.Instance.GameMode == GameEnums.eActivityId.MATCH_THIS)
		{
			GlitterCanvas glitterCanvas = PersistantObjectManager.Instance.HandController.CurrentNailInstance.m_NailGlitterLayer.m_Canvas as GlitterCanvas;
			if(glitterCanvas != null)
			{
				// The canvas is filled only when the evaluation's highest point value is below 1.5
				// and the challenge's polish requirement holds for the current nail.
				if(glitterCanvas.m_Evaluation.GetHighestPointValue().Value < 1.5f && ChallengeManager.Instance.CheckPolishRequirement(PersistantObjectManager.Instance.HandController.NailInstance, PersistantObjectManager.Instance.HandController.CurrentNailType))
				{
					PersistantObjectManager.Instance.HandController.FillCanvas(GameEnums.eNailViewActivity.POLISH);
				}
			}

			// In this mode the base action is deferred to the end of the frame, after any fill has
			// been issued.
			StartCoroutine(TriggerActionEndOfFrame());
		}
		else
		{
			base.OnButtonFire();
		}
	}
	
	private IEnumerator TriggerActionEndOfFrame()
	{
		yield return new WaitForEndOfFrame();
		base.OnButtonFire();
	}
}
