// Stand-in for the DevExpress.Maui.Controls package's builder extension: only the calls this repository makes.
namespace DevExpress.Maui.Controls;

/// <summary>No control of this package is placed on a page, so there is nothing to register.</summary>
public static class ControlsHosting
{
    public static MauiAppBuilder UseDevExpressControls(this MauiAppBuilder builder) => builder;
}
