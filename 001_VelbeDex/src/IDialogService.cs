namespace VelbeDex;

public interface IDialogService
{
    Task ShowDialogAsync(string title, string message, string cancel);
}
