// Stand-in for the vendor's SfEffectsView (Syncfusion.Maui.Core.Internals): only the members this repository calls.
// The vendor's view plays hover and ripple animations; no caller here starts one, so this view stays
// empty: Reset has nothing to clear and AnimationCompleted is never raised.
namespace Syncfusion.Maui.Core.Internals
{
    public class SfEffectsView : SfView
    {
        public event EventHandler? AnimationCompleted;

        /// <summary>
        /// Gets or sets whether touches pass through the view to the views below it.
        /// </summary>
        public bool ShouldIgnoreTouches
        {
            get => InputTransparent;
            set => InputTransparent = value;
        }

        public bool ClipToBounds
        {
            get => IsClippedToBounds;
            set => IsClippedToBounds = value;
        }

        public void Reset()
        {
        }
    }
}
