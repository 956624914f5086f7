// Platform stand-in for running the MAUI app on Linux as text: the Essentials that the app calls
// (Preferences, FileSystem, Connectivity, Launcher, Browser, AppInfo, MediaPicker) and the named font sizes.
using System.Globalization;
using System.Reflection;
using System.Text.Json;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Media;
using Microsoft.Maui.Networking;
using Microsoft.Maui.Storage;

namespace MauiHost.Platform;

/// <summary>Preferences kept in a JSON file of the data folder, one table per shared name.</summary>
public sealed class FilePreferences : IPreferences
{
    readonly string file;
    readonly object gate = new();
    readonly Dictionary<string, Dictionary<string, string>> tables;

    public FilePreferences(string file)
    {
        this.file = file;
        tables = File.Exists(file)
            ? JsonSerializer.Deserialize<Dictionary<string, Dictionary<string, string>>>(File.ReadAllText(file)) ?? new()
            : new();
    }

    public bool ContainsKey(string key, string? sharedName = null)
    {
        lock (gate)
        {
            return Table(sharedName).ContainsKey(key);
        }
    }

    public void Remove(string key, string? sharedName = null)
    {
        lock (gate)
        {
            Table(sharedName).Remove(key);
            Save();
        }
    }

    public void Clear(string? sharedName = null)
    {
        lock (gate)
        {
            Table(sharedName).Clear();
            Save();
        }
    }

    public void Set<T>(string key, T value, string? sharedName = null)
    {
        lock (gate)
        {
            if (value == null)
            {
                Table(sharedName).Remove(key);
            }
            else
            {
                Table(sharedName)[key] = value switch
                {
                    DateTime d => d.ToBinary().ToString(CultureInfo.InvariantCulture),
                    DateTimeOffset o => o.ToString("O", CultureInfo.InvariantCulture),
                    IFormattable f => f.ToString(null, CultureInfo.InvariantCulture),
                    _ => value.ToString()!,
                };
            }
            Save();
        }
    }

    public T Get<T>(string key, T defaultValue, string? sharedName = null)
    {
        string? text;
        lock (gate)
        {
            if (!Table(sharedName).TryGetValue(key, out text))
            {
                return defaultValue;
            }
        }
        object value = typeof(T) == typeof(DateTime) ? DateTime.FromBinary(long.Parse(text, CultureInfo.InvariantCulture))
            : typeof(T) == typeof(DateTimeOffset) ? DateTimeOffset.Parse(text, CultureInfo.InvariantCulture)
            : Convert.ChangeType(text, Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T), CultureInfo.InvariantCulture);
        return (T)value;
    }

    Dictionary<string, string> Table(string? sharedName)
    {
        var name = sharedName ?? string.Empty;
        if (!tables.TryGetValue(name, out var table))
        {
            tables[name] = table = new Dictionary<string, string>();
        }
        return table;
    }

    void Save() => File.WriteAllText(file, JsonSerializer.Serialize(tables, new JsonSerializerOptions { WriteIndented = true }));
}

/// <summary>The app's data folder, and its package: the MauiAsset files beside the app's assembly.</summary>
public sealed class FolderFileSystem : IFileSystem
{
    readonly string packageDirectory;

    public FolderFileSystem(string dataDirectory, string packageDirectory)
    {
        AppDataDirectory = dataDirectory;
        CacheDirectory = Path.Combine(dataDirectory, "cache");
        this.packageDirectory = packageDirectory;
        Directory.CreateDirectory(CacheDirectory);
    }

    public string CacheDirectory { get; }

    public string AppDataDirectory { get; }

    public Task<Stream> OpenAppPackageFileAsync(string filename) =>
        Task.FromResult<Stream>(File.OpenRead(PackagePath(filename)));

    public Task<bool> AppPackageFileExistsAsync(string filename) => Task.FromResult(File.Exists(PackagePath(filename)));

    string PackagePath(string filename) => Path.Combine(packageDirectory, filename.Replace('\\', '/'));
}

/// <summary>The machine is on the network: the app's server runs on it (a test may take the internet away).</summary>
public sealed class HostConnectivity : IConnectivity
{
    /// <summary>
    /// Always a single Ethernet profile here, whereas MAUI reports the device's actual connection
    /// kinds.
    /// </summary>
    public IEnumerable<ConnectionProfile> ConnectionProfiles => new[] { ConnectionProfile.Ethernet };

    public NetworkAccess NetworkAccess { get; set; } = NetworkAccess.Internet;

    /// <summary>
    /// The event drops every handler, so changing NetworkAccess here raises no ConnectivityChanged,
    /// unlike MAUI, which raises it when the device's network changes.
    /// </summary>
    public event EventHandler<ConnectivityChangedEventArgs>? ConnectivityChanged { add { } remove { } }
}

/// <summary>Opening an address (launcher or browser): printed and kept in <see cref="Opened"/>.</summary>
public sealed class AddressOpener : ILauncher, IBrowser
{
    readonly TextWriter output;

    public AddressOpener(TextWriter output) => this.output = output;

    public List<string> Opened { get; } = new();

    public Task<bool> OpenAsync(Uri uri) => Task.FromResult(Open(uri.OriginalString));

    public Task<bool> OpenAsync(Uri uri, BrowserLaunchOptions options) => Task.FromResult(Open(uri.OriginalString));

    /// <summary>
    /// Always true here, whereas MAUI asks the system whether any app can handle the address.
    /// </summary>
    public Task<bool> CanOpenAsync(Uri uri) => Task.FromResult(true);

    public Task<bool> TryOpenAsync(Uri uri) => Task.FromResult(Open(uri.OriginalString));

    /// <summary>
    /// Throws here, whereas MAUI's launcher hands the file to another app to open.
    /// </summary>
    public Task<bool> OpenAsync(OpenFileRequest request) => throw new NotSupportedException("Not called by the app.");

    bool Open(string address)
    {
        lock (Opened)
        {
            Opened.Add(address);
        }
        output.WriteLine("[open] " + address);
        return true;
    }
}

/// <summary>Name and version of the app: those of the running Application's assembly.</summary>
public sealed class HostAppInfo : IAppInfo
{
    static Assembly AppAssembly => (Application.Current?.GetType() ?? typeof(HostAppInfo)).Assembly;

    public string PackageName => AppAssembly.GetName().Name!;

    public string Name => PackageName;

    public string VersionString =>
        AppAssembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>()?.InformationalVersion.Split('+')[0] ?? Version.ToString();

    public Version Version => AppAssembly.GetName().Version ?? new Version(1, 0);

    public string BuildString => Version.Build.ToString(CultureInfo.InvariantCulture);

    /// <summary>
    /// Always Light here, whereas MAUI reports the device's current theme.
    /// </summary>
    public AppTheme RequestedTheme => AppTheme.Light;

    public AppPackagingModel PackagingModel => AppPackagingModel.Packaged;

    public LayoutDirection RequestedLayoutDirection => LayoutDirection.LeftToRight;

    /// <summary>
    /// Throws here, whereas MAUI opens the app's page in the system settings.
    /// </summary>
    public void ShowSettingsUI() => throw new NotSupportedException("Not called by the app.");
}

/// <summary>Picking a photo: a dialog that the user (or a test) answers with a file path.</summary>
public sealed class PathMediaPicker : IMediaPicker
{
    readonly Dialogs dialogs;

    public PathMediaPicker(Dialogs dialogs) => this.dialogs = dialogs;

    /// <summary>
    /// Always false here, whereas MAUI reports whether the device can take photos.
    /// </summary>
    public bool IsCaptureSupported => false;

    public Task<FileResult?> PickPhotoAsync(MediaPickerOptions? options = null) =>
        dialogs.AskForFile(options?.Title ?? "Elegir foto");

    public Task<List<FileResult>> PickPhotosAsync(MediaPickerOptions? options = null) => throw NotCalled();

    public Task<FileResult?> CapturePhotoAsync(MediaPickerOptions? options = null) => throw NotCalled();

    public Task<FileResult?> PickVideoAsync(MediaPickerOptions? options = null) => throw NotCalled();

    public Task<List<FileResult>> PickVideosAsync(MediaPickerOptions? options = null) => throw NotCalled();

    public Task<FileResult?> CaptureVideoAsync(MediaPickerOptions? options = null) => throw NotCalled();

    static Exception NotCalled() => new NotSupportedException("Not called by the app.");
}

/// <summary>Named font sizes (<c>Device.GetNamedSize</c>), in Android's values.</summary>
public sealed class AndroidFontSizes : IFontNamedSizeService
{
    public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => size switch
    {
        NamedSize.Micro => 10,
        NamedSize.Small => 14,
        NamedSize.Medium => 17,
        NamedSize.Large => 22,
        NamedSize.Body => 16,
        NamedSize.Caption => 12,
        NamedSize.Header => 96,
        NamedSize.Subtitle => 16,
        NamedSize.Title => 24,
        _ => 14,
    };
}
