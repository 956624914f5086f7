// Stand-in for the vendor's SfIconButton (Syncfusion.Maui.Core.Internals): only the members this repository calls.
namespace Syncfusion.Maui.Core.Internals
{
    /// <summary>
    /// A button that hosts an icon view (an SfIconView or a template's view); a tap raises Clicked.
    /// There are no hover or ripple effects here, so enableHover and enableRipple change nothing.
    /// </summary>
    public class SfIconButton : SfView, ITapGestureListener
    {
        protected SfIconButton(View content, bool enableHover = true, bool enableRipple = true, bool isRounded = true)
        {
            Add(content);
            IsClippedToBounds = isRounded;
            this.AddGestureListener(this);
        }

        public event Action<string>? Clicked;

        public void UpdateIconColor(Color color)
        {
            foreach (var child in Children)
            {
                if (child is SfIconView iconView)
                {
                    iconView.IconColor = color;
                }
            }
        }

        void ITapGestureListener.OnTap(TapEventArgs e)
        {
            if (IsEnabled)
            {
                Clicked?.Invoke(string.Empty);
            }
        }
    }
}
