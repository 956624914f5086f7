// Stand-in for the Controls.UserDialogs.Maui package's UseUserDialogs builder extension: only the members this repository calls.
namespace Controls.UserDialogs.Maui;

public static class MauiAppBuilderExtensions
{
    /// <summary>Runs the app's configuration of the dialog defaults.</summary>
    public static MauiAppBuilder UseUserDialogs(this MauiAppBuilder builder, Action? configure = null)
    {
        configure?.Invoke();
        return builder;
    }
}
