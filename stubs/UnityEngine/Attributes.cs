// Stand-in for UnityEngine's inspector attributes (Unity engine, not available here): markers only.
using System;

namespace UnityEngine
{
	// Marks a private field that the scene fills (the engine stand-in fills it like a public one).
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	// Adds an editor menu item; nothing here calls it.
	[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
	public sealed class ContextMenu : Attribute
	{
		public ContextMenu(string itemName) { }
	}
}
