// Stand-in for UnityEngine's AssetBundle (Unity engine, not available here). Bundles only come from
// the network (WWW.assetBundle), which is not here, so none is ever made; the members are those of
// an empty bundle.
using System;

namespace UnityEngine
{
	public class AssetBundle : Object
	{
		internal AssetBundle() { }

		public Object mainAsset => null;

		public Object Load(string name) => null;
		public Object Load(string name, Type type) => null;
		public Object[] LoadAll() => new Object[0];
		public Object[] LoadAll(Type type) => new Object[0];
		public bool Contains(string name) => false;
		public void Unload(bool unloadAllLoadedObjects) { }
	}
}
