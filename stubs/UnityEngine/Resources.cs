// Stand-in for the Unity engine: Resources.Load over assets the start registers (anything else is a blank texture).
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		// A registered GameObject and its descendants become an asset: out of the scene until instantiated.
		public static void Register(string name, Object asset)
		{
			assets[name] = asset;
			if (asset is GameObject go)
				go.isAsset = true;
		}

		public static Object Load(string name)
		{
			if (assets.TryGetValue(name, out Object found))
				return found;
			return new Texture { name = name };
		}
	}
}
