namespace Syncfusion.Maui.Toolbar
{
    /// <summary>
    /// Specifies the position of dismiss button beside the toolbar.
    /// </summary>
    public enum OverlayToolbarBackIconPosition
    {
        /// <summary>
        /// Back button will be placed at start position of the toolbar.
        /// </summary>
        Start,

        /// <summary>
        /// Back button will be placed at end position of the toolbar.
        /// </summary>
        End
    }
}
