// Stand-in for UnityEngine's Material (Unity engine, not available here): keeps a shader and its named
// properties (colours, textures, texture offsets); nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

		public Material(Shader shader)
		{
			this.shader = shader;
			name = shader != null ? shader.name : "";
		}

		public Material(Material source)
		{
			shader = source.shader;
			name = source.name;
			renderQueue = source.renderQueue;
			foreach (var p in source.colors) colors[p.Key] = p.Value;
			foreach (var p in source.textures) textures[p.Key] = p.Value;
			foreach (var p in source.offsets) offsets[p.Key] = p.Value;
		}

		public Shader shader { get; set; }
		public int renderQueue { get; set; } = 2000;

		public Texture mainTexture
		{
			get => GetTexture("_MainTex");
			set => SetTexture("_MainTex", value);
		}

		public Vector2 mainTextureOffset
		{
			get => offsets.TryGetValue("_MainTex", out var o) ? o : Vector2.zero;
			set => SetTextureOffset("_MainTex", value);
		}

		public void SetColor(string propertyName, Color color) => colors[propertyName] = color;
		public void SetTexture(string propertyName, Texture texture) => textures[propertyName] = texture;
		Texture GetTexture(string propertyName) => textures.TryGetValue(propertyName, out var t) ? t : null;
		public void SetTextureOffset(string propertyName, Vector2 offset) => offsets[propertyName] = offset;
	}
}
