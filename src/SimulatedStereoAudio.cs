using UnityEngine;
 
public class SimulatedStereoAudio : MonoBehaviour
{
	protected float[] m_Buffer;
	protected float[] m_TempBuffer;

	[SerializeField] protected bool m_IsEnabled = true;
	
	public bool IsEnabled {
		get { 
				return m_IsEnabled; 
			}
		set { 
				m_IsEnabled = value; 
		}
	}
	
	/// <summary>
	/// Delays the odd-index samples by one audio block, taking them from the previous call's copy
	/// held in m_Buffer.
	/// </summary>
	protected void OnAudioFilterRead (float[] data, int channels) {
		if (m_IsEnabled){
			// The first enabled call only allocates both buffers, so that block passes through
			// unchanged.
			if (m_Buffer == null)
			{
				m_Buffer = new float[data.Length];
				m_TempBuffer = new float[data.Length];
			}
		else
		{
			for (int i=0; i<data.Length; i++)
			{
				m_TempBuffer[i] = data[i];
			}
			// With two interleaved channels, odd indices hold the second channel.
			for (int i=1; i<data.Length; i=i+2)
			{
				data[i] = m_Buffer[i];
			}
			for (int i=0; i<data.Length; i++)
			{
				m_Buffer[i] = m_TempBuffer[i];
			}
		}
		}
		
	}
}
