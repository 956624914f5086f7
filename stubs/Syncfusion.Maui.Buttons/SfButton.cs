// Stand-in for the vendor's SfButton (Syncfusion.Maui.Buttons): only the members this repository calls.
using Syncfusion.Maui.Core;

namespace Syncfusion.Maui.Buttons
{
    /// <summary>
    /// A MAUI Button whose corners are a CornerRadius and whose icon shows only with
    /// <see cref="ShowIcon"/>, on the side <see cref="ImageAlignment"/> names.
    /// </summary>
    public class SfButton : Button
    {
        /// <summary>
        /// Only the top-left corner of the CornerRadius reaches the MAUI Button, cut to a whole
        /// number, so every corner draws with that one radius, unlike the vendor's SfButton, which
        /// rounds each corner separately.
        /// </summary>
        public static new readonly BindableProperty CornerRadiusProperty =
            BindableProperty.Create(nameof(CornerRadius), typeof(CornerRadius), typeof(SfButton), default(CornerRadius),
                propertyChanged: (b, o, n) => ((Button)b).CornerRadius = (int)((CornerRadius)n).TopLeft);

        public static new readonly BindableProperty ImageSourceProperty =
            BindableProperty.Create(nameof(ImageSource), typeof(ImageSource), typeof(SfButton), null,
                propertyChanged: (b, o, n) => ((SfButton)b).UpdateIcon());

        public static readonly BindableProperty ShowIconProperty =
            BindableProperty.Create(nameof(ShowIcon), typeof(bool), typeof(SfButton), false,
                propertyChanged: (b, o, n) => ((SfButton)b).UpdateIcon());

        public static readonly BindableProperty ImageAlignmentProperty =
            BindableProperty.Create(nameof(ImageAlignment), typeof(Alignment), typeof(SfButton), Alignment.Left,
                propertyChanged: (b, o, n) => ((SfButton)b).ContentLayout = new ButtonContentLayout(ToImagePosition((Alignment)n), 10));

        public new CornerRadius CornerRadius
        {
            get => (CornerRadius)GetValue(CornerRadiusProperty);
            set => SetValue(CornerRadiusProperty, value);
        }

        public new ImageSource? ImageSource
        {
            get => (ImageSource?)GetValue(ImageSourceProperty);
            set => SetValue(ImageSourceProperty, value);
        }

        public bool ShowIcon
        {
            get => (bool)GetValue(ShowIconProperty);
            set => SetValue(ShowIconProperty, value);
        }

        public Alignment ImageAlignment
        {
            get => (Alignment)GetValue(ImageAlignmentProperty);
            set => SetValue(ImageAlignmentProperty, value);
        }

        void UpdateIcon() => base.ImageSource = ShowIcon ? ImageSource : null;

        static ButtonContentLayout.ImagePosition ToImagePosition(Alignment alignment) => alignment switch
        {
            Alignment.Top => ButtonContentLayout.ImagePosition.Top,
            Alignment.Right => ButtonContentLayout.ImagePosition.Right,
            Alignment.Bottom => ButtonContentLayout.ImagePosition.Bottom,
            _ => ButtonContentLayout.ImagePosition.Left,
        };
    }
}
