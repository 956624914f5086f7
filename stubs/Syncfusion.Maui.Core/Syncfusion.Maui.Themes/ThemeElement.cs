// Stand-in for the vendor's ThemeElement (Syncfusion.Maui.Themes): only the members this repository calls.
namespace Syncfusion.Maui.Themes
{
    /// <summary>
    /// Loads a control's theme resources into the application once per theme key.
    /// </summary>
    public static class ThemeElement
    {
        static readonly HashSet<string> loadedThemes = new HashSet<string>();

        public static void InitializeThemeResources(VisualElement element, string themeKey)
        {
            if (element is not IParentThemeElement parent || Application.Current is not Application application)
            {
                return;
            }

            lock (loadedThemes)
            {
                if (!loadedThemes.Add(themeKey))
                {
                    return;
                }
            }

            application.Resources.MergedDictionaries.Add(parent.GetThemeDictionary());
        }
    }
}
