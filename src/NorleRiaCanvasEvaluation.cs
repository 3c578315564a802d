using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scores a paint canvas: checkpoints spread over the nail mask each remember the colour id of the
/// last stroke that crossed them, and a colour's score is the number of checkpoints it holds.
/// Checkpoints are kept in the renderer's local space, so they follow the nail when it moves.
/// Observers are told the colour id after each stroke that changed a checkpoint.
/// </summary>
public class NorleRiaCanvasEvaluation : SubjectObserver
{
	/// <summary>
	/// Checkpoints per side of the mask; a 64 texel mask gives one every 4 texels.
	/// </summary>
	public int m_CheckpointsPerSide = 16;

	private List<Vector2> m_Checkpoints = new List<Vector2>();
	private List<string> m_CheckpointIds = new List<string>();
	private float m_HitRadius;
	private Transform m_Space;

	/// <summary>
	/// When set, every hit is scored under this id instead of the stroke's colour id.
	/// </summary>
	public string ForcedEvaluationCheckpointPointID { get; set; } = string.Empty;

	public bool CheckpointsHaveBeenGenerated { get; private set; }

	/// <summary>
	/// Reads the mask the renderer's material holds under textureProperty and puts a checkpoint on
	/// the renderer at each sampled texel, only the opaque ones when opaqueOnly is set.
	/// </summary>
	public void GenerateReadableTextureCheckpoints(Renderer renderer, string textureProperty, bool opaqueOnly, bool clearPrevious)
	{
		if(clearPrevious)
		{
			m_Checkpoints.Clear();
			m_CheckpointIds.Clear();
		}

		m_Space = renderer.transform;
		Texture2D mask = renderer.material.GetTexture(textureProperty) as Texture2D;
		Bounds bounds = renderer.bounds;
		float step = Mathf.Max(1, mask.width / m_CheckpointsPerSide);
		// A stroke crosses a checkpoint when it passes within half a cell of it.
		m_HitRadius = (m_Space.InverseTransformPoint(bounds.min + Vector3.right * step * 0.5f * bounds.size.x / mask.width) - m_Space.InverseTransformPoint(bounds.min)).magnitude;

		for(float y = step * 0.5f; y < mask.height; y += step)
		{
			for(float x = step * 0.5f; x < mask.width; x += step)
			{
				if(!opaqueOnly || mask.GetPixel((int)x, (int)y).a > 0.5f)
				{
					m_Checkpoints.Add(m_Space.InverseTransformPoint(new Vector3(bounds.min.x + x / mask.width * bounds.size.x, bounds.min.y + y / mask.height * bounds.size.y, bounds.center.z)));
					m_CheckpointIds.Add(null);
				}
			}
		}

		CheckpointsHaveBeenGenerated = true;
	}

	/// <summary>
	/// Gives every checkpoint within reach of the segment to the point id (or the forced one); an
	/// eraser stroke clears them.
	/// </summary>
	public void TestHits(Vector3 start, Vector3 end, string pointId)
	{
		if(!CheckpointsHaveBeenGenerated)
		{
			return;
		}
		if(!string.IsNullOrEmpty(ForcedEvaluationCheckpointPointID))
		{
			pointId = ForcedEvaluationCheckpointPointID;
		}

		// An eraser stroke takes the colour off the checkpoints it crosses.
		string heldId = pointId == Canvas.eBrushMode.ERASE.ToString() ? null : pointId;
		bool changed = false;
		Vector2 from = m_Space.InverseTransformPoint(start);
		Vector2 segment = (Vector2)m_Space.InverseTransformPoint(end) - from;
		for(int i = 0; i < m_Checkpoints.Count; i++)
		{
			float along = segment.sqrMagnitude > 0f ? Mathf.Clamp01(Vector2.Dot(m_Checkpoints[i] - from, segment) / segment.sqrMagnitude) : 0f;
			if(Vector2.Distance(m_Checkpoints[i], from + segment * along) <= m_HitRadius && m_CheckpointIds[i] != heldId)
			{
				m_CheckpointIds[i] = heldId;
				changed = true;
			}
		}

		if(changed)
		{
			NotifyObservers(pointId);
		}
	}

	/// <summary>
	/// The id holding the most checkpoints and their number; a null id and 0 before any hit.
	/// </summary>
	public KeyValuePair<string, float> GetHighestPointValue()
	{
		Dictionary<string, float> scores = new Dictionary<string, float>();
		KeyValuePair<string, float> highest = new KeyValuePair<string, float>(null, 0f);
		foreach(string id in m_CheckpointIds)
		{
			if(id != null)
			{
				scores[id] = (scores.ContainsKey(id) ? scores[id] : 0f) + 1f;
				if(scores[id] > highest.Value)
				{
					highest = new KeyValuePair<string, float>(id, scores[id]);
				}
			}
		}
		return highest;
	}
}
