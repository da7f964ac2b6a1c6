namespace ELVONO.UI.Components
{
    /// <summary>
    /// A tab of a UIButtonBar: its label and the key its owner tells tabs apart by.
    /// </summary>
    public class UIButtonBarItemModel
    {
        public string text;
        public string data;
    }
}
