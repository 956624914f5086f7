// Stand-in for the vendor's SfPopup (Syncfusion.Maui.Popup): only the members this repository calls.
namespace Syncfusion.Maui.Popup
{
    /// <summary>
    /// A popup that shows the view made from ContentTemplate while IsOpen. It is a view of its own: where
    /// it sits in a layout it is hidden until opened, and ShowRelativeToView places it beside another view
    /// of the same tree (AlignBottom: below it, left edges in line), moved by the offsets given. There are
    /// no header, footer, overlay or animations here.
    /// </summary>
    public class SfPopup : ContentView
    {
        public static readonly BindableProperty IsOpenProperty =
            BindableProperty.Create(nameof(IsOpen), typeof(bool), typeof(SfPopup), false, propertyChanged: (b, o, n) => ((SfPopup)b).OnIsOpenChanged((bool)n));

        DataTemplate? contentTemplate;
        View? relativeView;
        PopupRelativePosition relativePosition;
        Point offset;

        public SfPopup()
        {
            IsVisible = false;
        }

        public bool IsOpen
        {
            get => (bool)GetValue(IsOpenProperty);
            set => SetValue(IsOpenProperty, value);
        }

        public bool ShowHeader { get; set; } = true;

        public bool ShowFooter { get; set; }

        public bool StaysOpen { get; set; }

        public bool ShowCloseButton { get; set; }

        public bool ShowOverlayAlways { get; set; } = true;

        public PopupAnimationMode AnimationMode { get; set; }

        public PopupStyle PopupStyle { get; set; } = new PopupStyle();

        /// <summary>
        /// Gets or sets the template of the popup's content; a new template drops the content made from the old one.
        /// </summary>
        public DataTemplate? ContentTemplate
        {
            get => contentTemplate;
            set
            {
                contentTemplate = value;
                Content = null;
            }
        }

        public void ShowRelativeToView(View relativeView, PopupRelativePosition position, double absoluteX, double absoluteY)
        {
            this.relativeView = relativeView;
            relativePosition = position;
            offset = new Point(absoluteX, absoluteY);
            IsOpen = true;
            InvalidateMeasure();
        }

        protected override Size ArrangeOverride(Rect bounds)
        {
            if (relativeView != null)
            {
                var anchor = Origin(relativeView);
                var origin = Origin(Parent as VisualElement);
                var x = anchor.X - origin.X;
                var y = anchor.Y - origin.Y;
                var size = DesiredSize;
                (x, y) = relativePosition switch
                {
                    PopupRelativePosition.AlignTop => (x, y - size.Height),
                    PopupRelativePosition.AlignLeft => (x - size.Width, y),
                    PopupRelativePosition.AlignRight => (x + relativeView.Width, y),
                    _ => (x, y + relativeView.Height),
                };
                bounds = new Rect(x + offset.X, y + offset.Y, size.Width, size.Height);
            }

            return base.ArrangeOverride(bounds);
        }

        void OnIsOpenChanged(bool isOpen)
        {
            if (isOpen)
            {
                Content ??= ContentTemplate?.CreateContent() as View;
                Background = PopupStyle.PopupBackground;
                Shadow = PopupStyle.HasShadow ? new Shadow { Radius = 8, Opacity = 0.3f } : null!;
            }

            IsVisible = isOpen;
        }

        // Where a view sits in the coordinates of the top of its tree.
        static Point Origin(VisualElement? view)
        {
            double x = 0, y = 0;
            for (; view != null; view = view.Parent as VisualElement)
            {
                x += view.Frame.X;
                y += view.Frame.Y;
            }

            return new Point(x, y);
        }
    }
}
