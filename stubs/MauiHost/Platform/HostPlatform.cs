// Platform stand-in for running the MAUI app on Linux as text: installs what Android would
// (dispatcher, Essentials, dialogs, named font sizes) and starts the app as Android's MainApplication does.
using System.Reflection;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Dispatching;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Hosting;
using Microsoft.Maui.Media;
using Microsoft.Maui.Networking;
using Microsoft.Maui.Storage;

namespace MauiHost.Platform;

/// <summary>The running app: its window, its dialogs and the user's touches as text commands.</summary>
public sealed partial class HostPlatform : IDisposable
{
    public const string DefaultServerRoot = "http://127.0.0.1:5080/";

    /// <summary>A phone's screen, in device-independent units: the size the top page is laid out at.</summary>
    public Size ScreenSize { get; set; } = new(360, 640);

    /// <summary>How long a command may keep the app busy before the host gives up waiting.</summary>
    public TimeSpan BusyLimit { get; set; } = TimeSpan.FromSeconds(60);

    /// <summary>How long the app must have had nothing to run before it counts as idle.</summary>
    public TimeSpan QuietTime { get; set; } = TimeSpan.FromMilliseconds(60);

    HostPlatform(UiThread ui, string dataDirectory, TextWriter output)
    {
        Ui = ui;
        DataDirectory = dataDirectory;
        Output = output;
        Opener = new AddressOpener(output);
    }

    public UiThread Ui { get; }
    public string DataDirectory { get; }
    public TextWriter Output { get; }
    public Dialogs Dialogs { get; } = new();
    public AddressOpener Opener { get; }
    public Window Window { get; private set; } = null!;

    /// <summary>The dialog on top (alert, action sheet, prompt, file), or null.</summary>
    public Dialog? PendingAlert => Dialogs.Top;

    /// <summary>The addresses that the app opened (Launcher, Browser).</summary>
    public IReadOnlyList<string> OpenedAddresses
    {
        get
        {
            lock (Opener.Opened)
            {
                return Opener.Opened.ToList();
            }
        }
    }

    /// <summary>Errors that the app's code threw on the main thread.</summary>
    public IReadOnlyList<Exception> Errors => Ui.Invoke(() => Ui.Errors.ToList());

    /// <summary>
    /// Installs the platform, then starts the app: the MauiApp from <paramref name="createApp"/>
    /// (the app's <c>MauiProgram.CreateMauiApp</c>), the IApplication from its services, and its window.
    /// Waits until the app is idle.
    /// </summary>
    public static HostPlatform Start(Func<MauiApp> createApp, string serverRoot = DefaultServerRoot,
        string dataDirectory = "hostdata", TextWriter? output = null)
    {
        dataDirectory = Path.GetFullPath(dataDirectory);
        Directory.CreateDirectory(dataDirectory);
        var host = new HostPlatform(new UiThread(), dataDirectory, output ?? Console.Out);
        host.Ui.Invoke(() => host.Install(serverRoot));
        host.Ui.Invoke(() => host.Launch(createApp));
        host.WaitIdle();
        return host;
    }

    void Install(string serverRoot)
    {
        var dispatcher = new UiDispatcher(Ui);
        DispatcherProvider.SetCurrent(dispatcher);
        CallInternal(typeof(MainThread), "SetCustomImplementation",
            (Func<bool>)(() => Ui.IsCurrent), (Action<Action>)(action => dispatcher.Dispatch(action)));
        CallInternal(typeof(Preferences), "SetDefault", new FilePreferences(Path.Combine(DataDirectory, "preferences.json")));
        CallInternal(typeof(FileSystem), "SetCurrent", new FolderFileSystem(DataDirectory, AppContext.BaseDirectory));
        // Android keeps LocalApplicationData inside the app's files folder (files/.local/share): so does the host.
        var localData = Path.Combine(DataDirectory, ".local", "share");
        Directory.CreateDirectory(localData);
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", localData);
        CallInternal(typeof(Connectivity), "SetCurrent", new HostConnectivity());
        CallInternal(typeof(Launcher), "SetDefault", Opener);
        CallInternal(typeof(Browser), "SetDefault", Opener);
        CallInternal(typeof(AppInfo), "SetCurrent", new HostAppInfo());
        CallInternal(typeof(MediaPicker), "SetDefault", new PathMediaPicker(Dialogs));
        DependencyService.RegisterSingleton<Microsoft.Maui.Controls.Internals.IFontNamedSizeService>(new AndroidFontSizes());
        VelbeDex.Utiles.Variables.rutaServidor = serverRoot;
    }

    void Launch(Func<MauiApp> createApp)
    {
        var context = new MauiContext(createApp().Services);
        foreach (var service in context.Services.GetServices<IMauiInitializeScopedService>())
        {
            service.Initialize(context.Services);
        }
        var application = context.Services.GetRequiredService<IApplication>();
        ((Application)application).Handler = new ContextHandler(context);
        Window = (Window)application.CreateWindow(new ActivationState(context));
        Window.Handler = new ContextHandler(context);
        Dialogs.Install(Window);
        Window.DescendantAdded += (_, e) => Attach(e.Element);
        Attach(Window);
        ((IWindow)Window).Created();
        ((IWindow)Window).Activated();
    }

    /// <summary>
    /// A page put in the window gets a platform view on Android, which makes MAUI hand its alerts to the
    /// window at once (<c>IsPlatformEnabled</c>); here no handler is made, so the flag is set as a handler would.
    /// </summary>
    static void Attach(Element element)
    {
        if (element is View)
        {
            return;
        }
        if (element is Page page)
        {
            page.IsPlatformEnabled = true;
        }
        foreach (var child in ((IElementController)element).LogicalChildren)
        {
            Attach(child);
        }
    }

    /// <summary>MAUI 10 sets its Essentials through internal static SetDefault/SetCurrent members.</summary>
    static void CallInternal(Type type, string name, params object[] args)
    {
        var method = type.GetMethod(name, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public)
            ?? throw new MissingMethodException(type.FullName, name);
        method.Invoke(null, args);
    }

    /// <summary>Ends the app's main thread (the app's statics stay as they are).</summary>
    public void Dispose() => Ui.Stop();

    /// <summary>
    /// Lets the app run until it is idle or waits for the user, showing the pages it navigated to;
    /// false if it was still busy.
    /// </summary>
    public bool WaitIdle()
    {
        while (Ui.WaitIdle(BusyLimit, QuietTime, () => Dialogs.Top != null))
        {
            if (!Ui.Invoke(Present))
            {
                return true;
            }
        }
        return false;
    }

    // ShellContents whose page threw when it was made: not made again.
    readonly HashSet<object> failed = new(ReferenceEqualityComparer.Instance);

    /// <summary>
    /// What the platform does for the page it shows: gives it a handler, then measures and arranges it at
    /// the screen's size (views that make their parts when laid out, such as a step progress bar, make them).
    /// </summary>
    void LayOut()
    {
        if (Screen.TopPage(Window) is IView page)
        {
            if (page.Handler == null)
            {
                var handler = new HeadlessHandler();
                handler.SetMauiContext(Window.Handler!.MauiContext!);
                ((VisualElement)page).Handler = handler;
            }
            page.Measure(ScreenSize.Width, ScreenSize.Height);
            page.Arrange(new Rect(Point.Zero, ScreenSize));
        }
    }

    /// <summary>
    /// What Android's Shell renderer does when it shows a section: makes the page of the current
    /// ShellContent from its template. Returns true if a page was made.
    /// </summary>
    bool Present()
    {
        var made = false;
        var roots = Window.Navigation.ModalStack.Prepend(Window.Page);
        foreach (var shell in roots.SelectMany(Screen.Inner).OfType<Shell>())
        {
            if (shell.CurrentItem?.CurrentItem?.CurrentItem is IShellContentController { Page: null } content && failed.Add(content))
            {
                try
                {
                    content.GetOrCreateContent();
                    failed.Remove(content);
                    made = true;
                }
                catch (Exception ex)
                {
                    Ui.Errors.Add(ex);
                    Output.WriteLine("[app error] " + ex);
                }
            }
        }
        Attach(Window);
        return made;
    }
}

/// <summary>
/// The handler of the Application and of the Window, as Android sets them: it carries the MauiContext
/// that MAUI looks up through the parents of an element (e.g. a ShellContent making its page from the
/// services). It has no platform view and nothing to map.
/// </summary>
sealed class ContextHandler : IElementHandler
{
    public ContextHandler(IMauiContext context) => MauiContext = context;

    public IMauiContext? MauiContext { get; private set; }
    public IElement? VirtualView { get; private set; }
    public object? PlatformView => null;

    public void SetMauiContext(IMauiContext mauiContext) => MauiContext = mauiContext;
    public void SetVirtualView(IElement view) => VirtualView = view;
    public void UpdateValue(string property) { }
    public void Invoke(string command, object? args = null) { }
    public void DisconnectHandler() => VirtualView = null;
}
