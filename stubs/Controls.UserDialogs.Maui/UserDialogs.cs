// Stand-in for the Controls.UserDialogs.Maui package's UserDialogs: only the members this repository calls.
namespace Controls.UserDialogs.Maui;

/// <summary>
/// The loading HUD and alerts. The HUD has no window of its own: its text is kept in
/// <see cref="CurrentLoading"/> for the platform host to show. Alerts go to the first window's page.
/// </summary>
public sealed class UserDialogs
{
    public static UserDialogs Instance { get; } = new UserDialogs();

    readonly object gate = new object();
    object? shownBy;

    /// <summary>The text of the loading HUD on screen, or null when none is shown.</summary>
    public string? CurrentLoading { get; private set; }

    /// <summary>Shows the HUD; disposing the result hides it, unless another HUD has replaced it.</summary>
    public IDisposable Loading(string? title = null, Action? onCancel = null, bool show = true)
    {
        var hud = new Hud(this);
        if (show)
        {
            Show(hud, title);
        }
        return hud;
    }

    public void ShowLoading(string? title = null) => Show(new object(), title);

    public void HideHud()
    {
        lock (gate)
        {
            shownBy = null;
            CurrentLoading = null;
        }
    }

    /// <summary>Shows the message on the page of the first window, with one button.</summary>
    public Task Alert(string message, string? title = null, string? okText = null)
    {
        var page = Application.Current?.Windows.FirstOrDefault()?.Page;
        if (page == null)
        {
            return Task.CompletedTask;
        }
        return page.Dispatcher.DispatchAsync(() => page.DisplayAlertAsync(title, message, okText ?? "OK"));
    }

    void Show(object owner, string? title)
    {
        lock (gate)
        {
            shownBy = owner;
            CurrentLoading = title ?? string.Empty;
        }
    }

    void Hide(object owner)
    {
        lock (gate)
        {
            if (shownBy == owner)
            {
                HideHud();
            }
        }
    }

    sealed class Hud : IDisposable
    {
        readonly UserDialogs dialogs;

        public Hud(UserDialogs dialogs) => this.dialogs = dialogs;

        public void Dispose() => dialogs.Hide(this);
    }
}
