/*
 * Hand shown for photo taking. It mirrors the hand container and nail anchors to match the
 * HandData handedness and friend-hand flags kept in PersistantObjectManager. It swaps in the
 * player's photo and sizes the picture container to the screen ratio. The flip methods update
 * HandData first and then call RefreshHandedness, which derives scale and position signs only from
 * those flags.
 */
using UnityEngine;
using TelraTia.Extensions;

public class PictureHand : BaseHand
{
	public GameObject m_ToFlipContainer;
	public GameObject m_Outline;
	public GameObject m_PictureContainer;
	public Texture2D m_PictureTaken;

	public void FlipHand(bool isLeft)
	{
		if(isLeft != PersistantObjectManager.Instance.HandController.HandData.IsLeft)
		{
			PersistantObjectManager.Instance.HandController.HandData.IsLeft = isLeft;
		}
		
		//if needed invert nails scale and rotation
		if(isLeft != (m_NailAnchors[0].transform.localPosition.x > 0f))
		{
			foreach(GameObject nail in m_NailAnchors)
			{
				//Invert nail rotation
				Vector3 nailRotation = nail.transform.localEulerAngles;
				nailRotation.z *= -1f;
				nail.transform.localEulerAngles = nailRotation;
				
				//Invert nail position
				Vector3 nailPosition = nail.transform.localPosition;
				nailPosition.x *= -1f;
				nail.transform.localPosition = nailPosition;
			}
		}
		
		RefreshHandedness();
	}
	
	public void FlipHand()
	{
		FlipHand(!PersistantObjectManager.Instance.HandController.HandData.IsLeft);
	}
	
	public void FlipHandToFriendHandOutline(bool isFlipped)
	{		
		if(isFlipped != PersistantObjectManager.Instance.HandController.HandData.IsFriendHand)
		{
			PersistantObjectManager.Instance.HandController.HandData.IsFriendHand = isFlipped;
		}
		RefreshHandedness();
	}
	
	public void FlipHandToFriendHandOutline()
	{
		FlipHandToFriendHandOutline(!PersistantObjectManager.Instance.HandController.HandData.IsFriendHand);
	}
	
	public void RefreshHandedness()
	{
		// The x sign is 1 for left-and-own or right-and-friend, and -1 for the other two cases.
		float scaleX = PersistantObjectManager.Instance.HandController.HandData.IsLeft ? 
			(PersistantObjectManager.Instance.HandController.HandData.IsFriendHand ? -1f : 1f) :
            (PersistantObjectManager.Instance.HandController.HandData.IsFriendHand ? 1f : -1f);

		// Only signs change, because each existing magnitude is kept through Abs.
		scaleX *= Mathf.Abs(m_ToFlipContainer.transform.localScale.x);

        float scaleY = PersistantObjectManager.Instance.HandController.HandData.IsFriendHand ? -1f : 1f;
        scaleY *= Mathf.Abs(m_ToFlipContainer.transform.localScale.y);

        m_ToFlipContainer.transform.localScale = new Vector3(scaleX, scaleY, m_ToFlipContainer.transform.localScale.z);
		
		// A friend hand is turned upside down and moved to the positive side of its y position.
		float positionY = PersistantObjectManager.Instance.HandController.HandData.IsFriendHand ? 1f : -1f;
		positionY *= Mathf.Abs(m_ToFlipContainer.transform.localPosition.y);
		m_ToFlipContainer.transform.localPosition = new Vector3(m_ToFlipContainer.transform.localPosition.x, positionY, m_ToFlipContainer.transform.localPosition.z);
	}
	
	public void ShowOutline(bool show)
	{
		m_Outline.SetActive(show);
	}
	
	
	public void ShowPlayerHandPicture(bool show = true)
	{
		if(show)
		{
			Texture2D photoTexture = m_PictureTaken;
			if(photoTexture == null)
			{
				// If no photo is held in memory, the saved HandPhoto.png is loaded instead.
				photoTexture = ImageManager.LoadTextureFromDisk(GameConstants.TEXTURES_SAVE_PATH, "HandPhoto.png");
			}
			
			m_UserHand.material.mainTexture = photoTexture;
			
			m_UserHand.gameObject.SetActive(true);
			float sign = PersistantObjectManager.Instance.HandController.HandData.IsFriendHand ? -1f : 1f;
			m_UserHand.transform.localScale = new Vector3(sign, sign, m_UserHand.transform.localScale.z);
			// Here the x sign follows only the friend flag, not IsLeft as in RefreshHandedness.
			m_ToFlipContainer.transform.localScale = new Vector3(sign * Mathf.Abs(m_ToFlipContainer.transform.localScale.x), sign * Mathf.Abs(m_ToFlipContainer.transform.localScale.y), m_ToFlipContainer.transform.localScale.z);
		}
		else
		{
			m_UserHand.gameObject.SetActive(false);
		}
	}
	
	public void ResetPictureTransform()
	{
		// Height is fixed at 768 and width is set from the ratio: 1024 for 4:3, about 1365.3 for
		// 16:9 and 1152 for 3:2.
		Vector3 newGlobalScale = new Vector3(0, 768, 1);

		//adjust sticker container based on current device aspect ratio
		switch(GenericFunctions.ScreenRatio())
		{
		case GameEnums.eScreenRatio.iPad_4_3:
			newGlobalScale.x = newGlobalScale.y*4/3;
			break;
		case GameEnums.eScreenRatio.iPhone_16_9:
			newGlobalScale.x = newGlobalScale.y*16/9;
			break;
		case GameEnums.eScreenRatio.iPhone_3_2:
			newGlobalScale.x = newGlobalScale.y*3/2;
			break;
		}
		
		// An unrecognised ratio leaves x at 0, and the container is then left untouched.
		if(newGlobalScale.x != 0f)
		{
			m_PictureContainer.transform.SetLossyScale(newGlobalScale);
			Vector3 newPosition = m_PictureContainer.transform.localPosition;
			// The hand's local offset is negated and divided by its scale. A hand at (100, -50)
			// with scale 2 gives (-50, 25).
			newPosition.x = -this.transform.localPosition.x / this.transform.localScale.x;
			newPosition.y = -this.transform.localPosition.y / this.transform.localScale.y;
			m_PictureContainer.transform.localPosition = newPosition;
		}
	}
}
