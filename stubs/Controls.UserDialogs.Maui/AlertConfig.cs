// Stand-in for the Controls.UserDialogs.Maui package's AlertConfig: only the members this repository calls.
namespace Controls.UserDialogs.Maui;

/// <summary>Defaults for alerts, set once at start.</summary>
public static class AlertConfig
{
    public static Color? DefaultBackgroundColor { get; set; }

    public static string? DefaultMessageFontFamily { get; set; }
}
