// Stand-in for the vendor's IThemeElement (Syncfusion.Maui.Themes): only the members this repository calls.
namespace Syncfusion.Maui.Themes
{
    /// <summary>
    /// A control that follows theme changes.
    /// </summary>
    public interface IThemeElement
    {
        void OnControlThemeChanged(string oldTheme, string newTheme);

        void OnCommonThemeChanged(string oldTheme, string newTheme);
    }
}
