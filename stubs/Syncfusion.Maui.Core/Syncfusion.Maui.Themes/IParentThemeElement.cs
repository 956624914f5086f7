// Stand-in for the vendor's IParentThemeElement (Syncfusion.Maui.Themes): only the members this repository calls.
namespace Syncfusion.Maui.Themes
{
    /// <summary>
    /// A control that brings its own theme resources.
    /// </summary>
    public interface IParentThemeElement : IThemeElement
    {
        ResourceDictionary GetThemeDictionary();
    }
}
