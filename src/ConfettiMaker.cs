using UnityEngine;

/// <summary>
/// Throws confetti with the particle systems under it, from Begin until End.
/// </summary>
public class ConfettiMaker : MonoBehaviour
{
	public void Begin()
	{
		foreach (ParticleSystem particles in GetComponentsInChildren<ParticleSystem>(true))
		{
			particles.Play();
		}
	}

	public void End()
	{
		foreach (ParticleSystem particles in GetComponentsInChildren<ParticleSystem>(true))
		{
			particles.Stop();
		}
	}
}
