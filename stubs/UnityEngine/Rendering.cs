// Stand-in for the Unity engine: Shader, Material, Renderer, MeshRenderer, TextMesh, LineRenderer.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class Shader : Object
	{
		static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();

		public static Shader Find(string name)
		{
			Shader s;
			if (!s_Shaders.TryGetValue(name, out s))
			{
				s = s_Shaders[name] = new Shader { name = name };
			}
			return s;
		}

	}

	/// <summary>Properties by name; "_Color" and "_MainTex" are what color and mainTexture name.</summary>
	public class Material : Object
	{
		Dictionary<string, object> m_Properties = new Dictionary<string, object>();

		public Material(Shader shader)
		{
			this.shader = shader;
			name = shader != null ? shader.name : "";
			color = Color.white;
		}

		public Material(Material source)
		{
			shader = source.shader;
			name = source.name;
			m_Properties = new Dictionary<string, object>(source.m_Properties);
		}

		internal override Object CloneObject() { return new Material(this); }

		public Shader shader { get; set; }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

		T Get<T>(string key, T fallback) { object v; return m_Properties.TryGetValue(key, out v) && v is T t ? t : fallback; }

		public void SetColor(string name, Color value) { m_Properties[name] = value; }
		public Color GetColor(string name) { return Get(name, Color.clear); }
		public void SetTexture(string name, Texture value) { m_Properties[name] = value; }
		public Texture GetTexture(string name) { return Get<Texture>(name, null); }
		public void SetTextureScale(string name, Vector2 value) { m_Properties[name + "_ST.scale"] = value; }
		public void SetTextureOffset(string name, Vector2 value) { m_Properties[name + "_ST.offset"] = value; }
		public Vector2 GetTextureOffset(string name) { return Get(name + "_ST.offset", Vector2.zero); }
	}

	public class Renderer : Component
	{
		/// <summary>A renderer starts with a plain material, as a scene's would have one.</summary>
		Material[] m_Shared = { new Material(Shader.Find("Standard")) { name = "Default-Material" } };
		internal bool m_Instanced;

		/// <summary>As Unity: the first read makes this renderer its own copies of the shared materials.</summary>
		public Material[] materials
		{
			get
			{
				if (!m_Instanced)
				{
					m_Shared = m_Shared.Select(m => m == null ? null : new Material(m) { name = m.name + " (Instance)" }).ToArray();
					m_Instanced = true;
				}
				return (Material[])m_Shared.Clone();
			}
			set { m_Shared = (Material[])value.Clone(); m_Instanced = true; }
		}

		public Material material
		{
			get { return materials.FirstOrDefault(); }
			set { m_Shared = new[] { value }; m_Instanced = true; }
		}

		/// <summary>World box of the object's text when it has a TextMesh, else of a unit mesh centred on it (a quad or cube).</summary>
		public Bounds bounds
		{
			get
			{
				TextMesh text = GetComponent<TextMesh>();
				return WorldBounds(transform, text != null ? text.LocalBounds() : new Bounds(Vector3.zero, Vector3.one));
			}
		}

		internal static Bounds WorldBounds(Transform t, Bounds local)
		{
			Vector3 mn = local.min, mx = local.max;
			var b = new Bounds(t.TransformPoint(mn), Vector3.zero);
			for (int i = 1; i < 8; i++)
			{
				b.Encapsulate(t.TransformPoint(new Vector3((i & 1) != 0 ? mx.x : mn.x, (i & 2) != 0 ? mx.y : mn.y, (i & 4) != 0 ? mx.z : mn.z)));
			}
			return b;
		}
	}

	public class MeshRenderer : Renderer { }

	[RequireComponent(typeof(MeshRenderer))]
	public class TextMesh : Component
	{
		public string text { get; set; } = "";
		public int fontSize { get; set; }
		public float characterSize { get; set; } = 1f;

		/// <summary>An estimate, anchored upper left: a line is 0.1 x characterSize x font size high, a character half as wide.</summary>
		internal Bounds LocalBounds()
		{
			string[] lines = (text ?? "").Split('\n');
			float lineHeight = 0.1f * characterSize * (fontSize > 0 ? fontSize : 16);
			float w = lines.Max(l => l.Length) * lineHeight * 0.5f, h = lines.Length * lineHeight;
			return new Bounds(new Vector3(w * 0.5f, -h * 0.5f, 0f), new Vector3(w, h, 0f));
		}
	}

	public class LineRenderer : Renderer
	{
		Vector3[] m_Positions = new Vector3[2];

		public float startWidth { get; set; } = 1f;
		public float endWidth { get; set; } = 1f;
		public bool useWorldSpace { get; set; } = true;

		public int positionCount
		{
			get { return m_Positions.Length; }
			set { System.Array.Resize(ref m_Positions, value); }
		}

		public void SetPosition(int index, Vector3 position) { m_Positions[index] = position; }
		public Vector3 GetPosition(int index) { return m_Positions[index]; }
	}
}
