namespace Syncfusion.Maui.ProgressBar
{
    /// <summary>
    /// The theme resources of the <see cref="SfStepProgressBar"/>. The bar's defaults are set in code, so it holds no keys.
    /// </summary>
    internal class SfStepProgressBarTheme : ResourceDictionary
    {
    }
}
