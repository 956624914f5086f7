// Stand-in for the Controls.UserDialogs.Maui package's ToastConfig: only the members this repository calls.
namespace Controls.UserDialogs.Maui;

/// <summary>Defaults for toasts, set once at start.</summary>
public static class ToastConfig
{
    public static float DefaultCornerRadius { get; set; }
}
