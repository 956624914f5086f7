namespace VelbeDex.Interfaces
{
    /// <summary>
    /// Asks the platform to lay the window out again around the system bars (Android's insets).
    /// </summary>
    public interface IWindowInsetsService
    {
        void RequestApplyInsets();
    }
}
