/*
 * Header for a requests list that exposes its title and count labels read-only, so another view
 * can set their text.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ELVONO.UI.Components
{
    public class UIRequestHeader : Core.UIComponent
    {
        #region Public Variables

        [SerializeField] private Text titleLabel;
        [SerializeField] private Text countLabel;

        #endregion

        #region Getters & Setters

        public Text TitleLabel { get { return titleLabel; } }
        public Text CountLabel { get { return countLabel; } }

        #endregion
    }
}
