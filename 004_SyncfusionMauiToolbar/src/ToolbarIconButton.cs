/*
 * An icon button for the toolbar's own navigation and overflow controls that forwards Enter key
 * presses and long presses to its owning toolbar. The text passed at construction is used only as
 * a key that picks which toolbar handler Enter calls.
 */
using Microsoft.Maui.Controls;
using Syncfusion.Maui.Core;
using Syncfusion.Maui.Core.Internals;

namespace Syncfusion.Maui.Toolbar
{
    internal class ToolbarIconButton : SfIconButton, IKeyboardListener, ILongPressGestureListener
    {
        private string buttonText;

        private IToolbar toolbar;

        internal ToolbarIconButton(View view, string text, IToolbar toolbar, bool enableHover = true, bool enableRipple = true, bool isRounded = true) : base(view, enableHover, enableRipple, isRounded)
        {
            this.buttonText = text;
            this.toolbar = toolbar;
            this.AddKeyboardListener(this);
            this.AddGestureListener(this);
        }

        void IKeyboardListener.OnKeyDown(KeyEventArgs args)
        {
            // Only Enter is handled, and a text other than the four listed makes the key press do
            // nothing.
            if (args.Key == KeyboardKey.Enter)
            {
                if (this.buttonText == "MoreItems")
                {
                    this.toolbar.MoreButtonOnEnterClick();
                }
                else if (this.buttonText == "BackwardButton")
                {
                    this.toolbar.BackwardButtonOnEnterClick();
                }
                else if (this.buttonText == "ForwardButton")
                {
                    this.toolbar.ForwardButtonOnEnterClick();
                }
                else if(this.buttonText == "OverlayButton")
                {
                    this.toolbar.OverlayButtonOnEnterClick();
                }
            }
        }

        void IKeyboardListener.OnKeyUp(KeyEventArgs args)
        {
        }

        void ILongPressGestureListener.OnLongPress(LongPressEventArgs args)
        {
            // A long press opens the tooltip popup only on an overlay toolbar that is visible and
            // has no tooltip open yet; any other toolbar ignores it.
            if (this.toolbar is SfOverlayToolbar overlayToolbar)
            {
                if (!overlayToolbar.IsTooltipOpen && overlayToolbar.IsVisible)
                {
                    overlayToolbar.UpdatePopup(true);
                }
            }
        }
    }
}
