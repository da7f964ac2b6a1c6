/*
 * Binds one action-menu entry to a button: SetData shows the model's text and stores a callback,
 * and each click while the object is enabled hands the stored model back to that callback.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace ELVONO.UI.Components
{
	public class UIActionMenuItemModel
	{
		public string text;
		public string id;
	}

	public class UIActionMenuItem : MonoBehaviour
	{
		[SerializeField]
		private Text text;

		private Action<UIActionMenuItemModel> _callback;
		private Button _button;
		private UIActionMenuItemModel _item;

		private void Awake()
		{
			_button = gameObject.GetComponent<Button>();
		}

		void OnEnable()
		{
			_button.onClick.AddListener(ButtonPressed);
		}

		void OnDisable()
		{
			_button.onClick.RemoveListener(ButtonPressed);
		}

		public void SetData(UIActionMenuItemModel data, Action<UIActionMenuItemModel> callback)
		{
			_item = data;
			text.text = _item.text;
			_callback = callback;
		}

		private void ButtonPressed()
		{
			// A click before SetData, or with no callback given, does nothing.
			if(_callback != null)
			{
 				_callback(_item);
			}
		}
	}	
}
