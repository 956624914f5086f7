// Stand-in for the CommunityToolkit.Maui package's StatusBarStyle: only the members this repository calls.
namespace CommunityToolkit.Maui.Behaviors;

/// <summary>The colour of the status bar's text and icons.</summary>
public enum StatusBarStyle
{
    Default,
    LightContent
}
