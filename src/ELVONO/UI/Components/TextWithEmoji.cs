using UnityEngine;
using UnityEngine.UI;

using System.Collections;
using System.Collections.Generic;
using System;

namespace ELVONO.UI.Components
{
	/// <summary>
	/// Text that strips emoji codes via Utils.SanitizeText and draws each emoji as a child
	/// RawImage placed over its character's quad.
	/// </summary>
	public class TextWithEmoji : Text
	{
		public override string text
		{
			get
			{
				return base.text;
			}
			set
			{
				SetTextWithEmoji (value);
			}
		}

		bool applyText;
		string textToBeApplied = string.Empty;
		protected override void OnEnable()
		{
			base.OnEnable ();
			// A value set while disabled is held until enable, because a coroutine cannot start on
			// an inactive object.
			if(applyText)
			{
				ResetText ();
				StartCoroutine (FindEmojis (textToBeApplied));				
			}
		}

		public void ResetText()
		{			
			// Every child is treated as an emoji overlay, so any other child object is destroyed
			// as well.
			foreach(Transform  child in transform)
			{
				Destroy(child.gameObject);
			}
			base.text = string.Empty;
		}

		void SetTextWithEmoji(string text)
		{
			// With no helper in the scene, the text is shown as given and no emoji images are
			// added.
			if(UIEmojiHelper.Instance == null)
			{
				base.text = text;
				return;
			}
			if(isActiveAndEnabled)
			{
				ResetText ();
				StartCoroutine (FindEmojis (text));
			}
			else
			{
				applyText = true;
				textToBeApplied = string.IsNullOrEmpty (text) ? string.Empty : text;
			}
		}

		IEnumerator FindEmojis(string text)
		{
			string outputText = string.Empty;
			List<UIEmojiHelper.PosStringTuple> emojiReplacements = Utils.SanitizeText (text, ref outputText);

			base.text = outputText;
			// Waits one frame so the text generator holds vertices for the new text before
			// positions are read.
			yield return null;

			UpdateGeometry ();
			ReplaceEmojis (emojiReplacements);
			applyText = false;
		}

		void ReplaceEmojis(IList<UIEmojiHelper.PosStringTuple> emojiReplacements)
		{
			try {
				Vector2 textOriginPos = rectTransform.position;
				TextGenerator textGenerator = cachedTextGenerator;

				for (int i = 0; i < emojiReplacements.Count; ++i) {
					int pos = emojiReplacements [i].pos;
					// Each character owns four vertices, so character 3 starts at vertex 12. The
					// image is centred between that vertex and vertex pos*4+7, the last vertex of
					// the following character, or its own vertex pos*4+2 when that one is missing.
					if (UIEmojiHelper.Instance.EmojiRects.ContainsKey (emojiReplacements [i].emoji)
					    && textGenerator.vertexCount > pos * 4 + 2) {
						// Instantiate emoji
						GameObject emojiObj = Instantiate (UIEmojiHelper.Instance.EmojiSprite.gameObject);
						emojiObj.transform.SetParent (transform, false);
						emojiObj.transform.localScale = Vector3.one;

						// Calculate emoji pos
						Vector2 tl = new Vector2 (textGenerator.verts [pos * 4].position.x, textGenerator.verts [pos * 4].position.y);
						Vector2 br = Vector2.zero;
						int last = textGenerator.vertexCount > pos * 4 + 7 ? pos * 4 + 7 : pos * 4 + 2;
						br = new Vector2 (textGenerator.verts [last].position.x, textGenerator.verts [last].position.y);

						Vector2 emojiCenter = (tl + br) / 2;
						emojiCenter.x = emojiCenter.x > float.MaxValue ? 0 : emojiCenter.x;
						emojiCenter.y = emojiCenter.y > float.MaxValue ? 0 : emojiCenter.y;
						emojiObj.transform.position = emojiCenter + textOriginPos;
						RawImage image = emojiObj.GetComponent<RawImage> ();
						image.uvRect = UIEmojiHelper.Instance.EmojiRects [emojiReplacements [i].emoji];
						// Emoji is square and two points under the font size, e.g. 24 gives 22x22.
						image.GetComponent<RectTransform> ().sizeDelta = Vector2.one * (fontSize - 2);
					}
				}
			} catch (Exception e) {
				Debug.Log ("Text with emoji " + e.Message);
			}
		}
	}
}
