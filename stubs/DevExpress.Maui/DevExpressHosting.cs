// Stand-in for the DevExpress.Maui packages' builder extensions: only the calls this repository makes.
namespace DevExpress.Maui;

/// <summary>
/// The app registers the vendor's controls at start but places none of them on a page, so there
/// is nothing to register: each call hands the builder back.
/// </summary>
public static class DevExpressHosting
{
    public static MauiAppBuilder UseDevExpress(this MauiAppBuilder builder, bool useLocalization = true) => builder;

    public static MauiAppBuilder UseDevExpressCollectionView(this MauiAppBuilder builder) => builder;

    public static MauiAppBuilder UseDevExpressDataGrid(this MauiAppBuilder builder) => builder;

    public static MauiAppBuilder UseDevExpressEditors(this MauiAppBuilder builder) => builder;
}
