/*
 * Shows a fixed "join group" entry whose title and description come from localization once in
 * Awake, and reports presses through the parameterless onCellPressed action while enabled.
 */
using System;
using ELVONO.UI.Core;
using UnityEngine;
using UnityEngine.UI;

namespace ELVONO.UI.Components
{
    public class UIGroupJoinCellView : UIComponent
    {
        #region Public Variables

        [SerializeField] Text titleText;
        [SerializeField] Text messageText;
        public Action onCellPressed;

        #endregion

        #region Private Variables

        private Button _button;

        #endregion

        #region Unitt Methods

        protected override void Awake()
        {
            base.Awake();

            Initialize();
        }

        #endregion

        #region Private Methods
        
        void Initialize()
        {
            // Must be set in Awake, since OnEnable adds the click listener to it right after.
            _button = GetComponent<Button>();

            Localization();
        }

        void Localization()
        {
            // These texts are set only here, so this class does not update them again after Awake.
            titleText.text = Registry.localization.GetText("Group_TitleJoinGroup");
            messageText.text = Registry.localization.GetText("Group_DescJoinGroup");
        }

        private void OnEnable()
        {
            _button.onClick.AddListener(OnCellPressed);
        }

        private void OnDisable()
        {
            _button.onClick.RemoveListener(OnCellPressed);
        }

        private void OnCellPressed()
        {
            onCellPressed?.Invoke();
        }


        #endregion
    }
}
