// Stand-in for UnityEngine's Shader (Unity engine, not available here): a shader known by its name.
namespace UnityEngine
{
	public class Shader : Object
	{
		// Any shader name is found; it only names how a material would be drawn.
		public static Shader Find(string name) => new Shader { name = name };
	}
}
