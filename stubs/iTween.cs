// Stand-in for iTween (tweening library): MoveTo, ScaleTo and StopByName, eased over frames by a component on the target.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	string m_Type;
	string m_Name;
	bool m_IsLocal;
	float m_Time;
	float m_Elapsed;
	Vector3 m_From;
	Vector3 m_To;

	/// <summary>Moves to "position" in "time" seconds ("islocal": in the parent's space), known by "name".</summary>
	public static void MoveTo(GameObject target, Hashtable args)
	{
		bool isLocal = args.ContainsKey("islocal") && (bool)args["islocal"];
		Launch(target, "move", isLocal,
			args.ContainsKey("time") ? System.Convert.ToSingle(args["time"]) : 1f,
			isLocal ? target.transform.localPosition : target.transform.position, (Vector3)args["position"]).m_Name = args["name"] as string;
	}

	public static void ScaleTo(GameObject target, Vector3 scale, float time)
	{
		Launch(target, "scale", true, time, target.transform.localScale, scale);
	}

	/// <summary>Stops the target's tweens of that name where they are.</summary>
	public static void StopByName(GameObject target, string name)
	{
		foreach (iTween tween in target.GetComponents<iTween>())
		{
			if (tween.m_Name == name)
			{
				DestroyImmediate(tween);
			}
		}
	}

	/// <summary>A new tween replaces the one of the same kind already on the target.</summary>
	static iTween Launch(GameObject target, string type, bool isLocal, float time, Vector3 from, Vector3 to)
	{
		foreach (iTween old in target.GetComponents<iTween>())
		{
			if (old.m_Type == type)
			{
				DestroyImmediate(old);
			}
		}
		iTween t = target.AddComponent<iTween>();
		t.m_Type = type;
		t.m_IsLocal = isLocal;
		t.m_Time = time;
		t.m_From = from;
		t.m_To = to;
		return t;
	}

	void Update()
	{
		m_Elapsed += Time.deltaTime;
		float ratio = m_Time > 0f ? Mathf.Clamp01(m_Elapsed / m_Time) : 1f;
		// iTween's default ease, easeOutExpo.
		Apply(Vector3.LerpUnclamped(m_From, m_To, ratio >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * ratio)));
		if (ratio >= 1f)
		{
			Destroy(this);
		}
	}

	void Apply(Vector3 value)
	{
		if (m_Type == "scale")
		{
			transform.localScale = value;
		}
		else if (m_IsLocal)
		{
			transform.localPosition = value;
		}
		else
		{
			transform.position = value;
		}
	}
}
