/*
 * Builds a map from emoji strings to atlas rects out of the "Emojis/info" text resource. It also
 * keeps the child RawImage tagged ELVONO_EmojiRaw as the template to copy. The first instance
 * becomes the static Instance. PosStringTuple pairs a character position in text with one of the
 * map's keys.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

using UnityEngine;
using UnityEngine.UI;

namespace ELVONO.UI.Components
{
	public class UIEmojiHelper : MonoBehaviour
	{
		private TextAsset emojiInfo;
		private RawImage emojiSprite;

		Dictionary<string, Rect> _emojiRects = new Dictionary<string, Rect>();
		public Dictionary<string, Rect> EmojiRects {
			get {
				return _emojiRects;
			}
		}

		public RawImage EmojiSprite {
			get {
				return emojiSprite;
			}
		}

		static UIEmojiHelper _instance = null;
		public static UIEmojiHelper Instance {
			get {
				return _instance;
			}
		}

		void Awake()
		{
			if (_instance == null) {
				_instance = this;
			}
			else if(_instance != this)
			{
				// Destroy is deferred, so the rest of Awake still runs on this duplicate, which
				// fills its own map and sprite.
				Destroy (gameObject);
			}
			emojiInfo = Resources.Load ("Emojis/info") as TextAsset;
			if (emojiInfo != null) {
				ParseEmojiInfo (emojiInfo.text);
			}
			foreach (Transform child in transform)
			{
				if(child.CompareTag("ELVONO_EmojiRaw")) {
					emojiSprite = child.GetComponent<RawImage> ();
				}
			}
		}

		static string GetConvertedString(string inputString)
		{
			// Hex code points are joined by '-', and each one becomes one or two chars; for
			// example, "41-42" becomes "AB".
			string[] pieces = inputString.Split ('-');
			for (int i = 0; i < pieces.Length; ++i) {
				pieces [i] = char.ConvertFromUtf32 (Convert.ToInt32 (pieces [i], 16));
			}
			return String.Join (string.Empty, pieces);
		}

		private void ParseEmojiInfo(String inputString) {
			using (StringReader stringReader = new StringReader (inputString)) {
				string line = stringReader.ReadLine ();
				// A line has the form "key x y w h", and floats parse with '.' whatever the
				// culture. Reading stops at the first empty or one-character line, not only at the
				// end, and a repeated key overwrites the earlier rect.
				while (line != null && line.Length > 1) {
					string[] pieces = line.Split (' ');
					string name = GetConvertedString (pieces [0]);
					float x = float.Parse (pieces [1], CultureInfo.InvariantCulture);
					float y = float.Parse (pieces [2], CultureInfo.InvariantCulture);
					float w = float.Parse (pieces [3], CultureInfo.InvariantCulture);
					float h = float.Parse (pieces [4], CultureInfo.InvariantCulture);
					_emojiRects [name] = new Rect (x, y, w, h);
					line = stringReader.ReadLine ();
				}
			}
		}
			
		public struct PosStringTuple
		{
			public int pos;
			public string emoji;
			public PosStringTuple(int pos, string emoji)
			{
				this.pos = pos;
				this.emoji = emoji;
			}
		}
	}
}
