// Stand-in for the vendor's ConfigureSyncfusionCore builder extension (Syncfusion.Maui.Core.Hosting): only the members this repository calls.
namespace Syncfusion.Maui.Core.Hosting
{
    public static class CoreHostBuilderExtensions
    {
        /// <summary>
        /// The stand-in controls are plain MAUI views that need no handlers of their own, so the
        /// builder is handed back as it is.
        /// </summary>
        public static MauiAppBuilder ConfigureSyncfusionCore(this MauiAppBuilder builder) => builder;
    }
}
