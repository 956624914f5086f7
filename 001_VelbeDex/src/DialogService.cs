/*
 * Shows a one-button alert on the current main page, always dispatching to the main thread first.
 */
namespace VelbeDex;

public class DialogService : IDialogService
{
    public Task ShowDialogAsync(string title, string message, string cancel)
    {
        return MainThread.InvokeOnMainThreadAsync(async () =>
        {
            await Application.Current!.MainPage!.DisplayAlert(title, message, cancel);
        });
    }
}
