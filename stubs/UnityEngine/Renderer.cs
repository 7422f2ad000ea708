// Stand-in for UnityEngine's Renderer (Unity engine, not available here): whether an object is drawn
// and with which material; nothing is drawn here.
namespace UnityEngine
{
	public class Renderer : Component
	{
		Material instance;

		public bool enabled { get; set; } = true;

		// The material shared with other renderers (a blank one for placeholder art).
		public Material sharedMaterial { get; set; }

		// This renderer's own copy of the shared material, made on first use, as in Unity.
		public Material material
		{
			get
			{
				if (instance == null)
				{
					instance = sharedMaterial != null ? new Material(sharedMaterial) : new Material((Shader)null);
					instance.name = (sharedMaterial != null ? sharedMaterial.name : "Default-Material") + " (Instance)";
					sharedMaterial = instance;
				}
				return instance;
			}
			set
			{
				instance = value;
				sharedMaterial = value;
			}
		}
	}
}
