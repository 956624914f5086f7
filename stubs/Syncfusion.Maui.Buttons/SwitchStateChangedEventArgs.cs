// Stand-in for the vendor's SwitchStateChangedEventArgs (Syncfusion.Maui.Buttons): only the members this repository calls.
namespace Syncfusion.Maui.Buttons
{
    /// <summary>
    /// The state an SfSwitch has just taken.
    /// </summary>
    public class SwitchStateChangedEventArgs : EventArgs
    {
        public SwitchStateChangedEventArgs(bool? newValue) => NewValue = newValue;

        public bool? NewValue { get; }
    }
}
