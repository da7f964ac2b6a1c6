/*
 * Holds one process-wide string-to-Texture map. The constructor is private, so it is reached only
 * through SharedTextureCache, which creates it on first call.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ELVONO.UI.Components
{
	public class UITextureCache
	{
		private static UITextureCache instance;
		private Dictionary<string,Texture> textureCache;

		private UITextureCache()
		{
			textureCache = new Dictionary<string,Texture> ();
		}

		public static UITextureCache SharedTextureCache()
		{
			if(instance == null)
			{
				instance = new UITextureCache ();
			}
			return instance;
		}

		public bool ContainsTexture(string key)
		{
			// Null and empty keys report false instead of reaching the dictionary.
			if (!string.IsNullOrEmpty (key)) {
				return textureCache.ContainsKey (key);
			}
			return false;
		}

		public Texture GetCachedTexture(string key)
		{
			Texture texture = null;
			if (!string.IsNullOrEmpty (key) && textureCache != null) {
				textureCache.TryGetValue (key, out texture);
			}
			return texture;
		}

		/// <summary>
		/// A null key makes the indexer throw. An empty key is stored but can never be read back,
		/// because both getters reject it. An existing key is replaced.
		/// </summary>
		public void SetCachedTexture(string key, Texture texture)
		{
			if(textureCache != null)
				textureCache [key] = texture;
		}
	}
}
