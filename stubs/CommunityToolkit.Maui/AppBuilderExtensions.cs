// Stand-in for the CommunityToolkit.Maui package's UseMauiCommunityToolkit builder extension: only the members this repository calls.
namespace CommunityToolkit.Maui;

public static class AppBuilderExtensions
{
    /// <summary>The toolkit's behaviors need no services here, so the builder is handed back as it is.</summary>
    public static MauiAppBuilder UseMauiCommunityToolkit(this MauiAppBuilder builder) => builder;
}
