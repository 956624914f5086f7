// Stand-in for the vendor's SfTextInputLayout (Syncfusion.Maui.Core): only the members this repository calls.
namespace Syncfusion.Maui.Core
{
    /// <summary>
    /// An input (an Editor, say) with its hint written above it and a line in the stroke colour
    /// under it; the filled container puts a light background behind the three.
    /// </summary>
    public class SfTextInputLayout : Grid
    {
        public static readonly BindableProperty ContentProperty =
            BindableProperty.Create(nameof(Content), typeof(View), typeof(SfTextInputLayout), null,
                propertyChanged: (b, o, n) => ((SfTextInputLayout)b).OnContentChanged((View?)o, (View?)n));

        public static readonly BindableProperty HintProperty =
            BindableProperty.Create(nameof(Hint), typeof(string), typeof(SfTextInputLayout), string.Empty,
                propertyChanged: (b, o, n) => ((SfTextInputLayout)b).hintLabel.Text = (string)n);

        public static readonly BindableProperty StrokeProperty =
            BindableProperty.Create(nameof(Stroke), typeof(Color), typeof(SfTextInputLayout), Colors.Gray,
                propertyChanged: (b, o, n) => ((SfTextInputLayout)b).UpdateContainer());

        public static readonly BindableProperty ContainerTypeProperty =
            BindableProperty.Create(nameof(ContainerType), typeof(ContainerType), typeof(SfTextInputLayout), ContainerType.Filled,
                propertyChanged: (b, o, n) => ((SfTextInputLayout)b).UpdateContainer());

        readonly Label hintLabel;
        readonly BoxView line;

        public SfTextInputLayout()
        {
            RowDefinitions = new RowDefinitionCollection(new RowDefinition(GridLength.Auto), new RowDefinition(GridLength.Star), new RowDefinition(GridLength.Auto));
            Padding = new Thickness(8, 4);
            hintLabel = new Label { FontSize = 12 };
            line = new BoxView { HeightRequest = 1 };
            // The hint stays in the top row at all times; the vendor's control floats it instead,
            // showing it inside the input while the input is empty and unfocused and moving it up
            // on focus or text.
            this.Add(hintLabel, 0, 0);
            this.Add(line, 0, 2);
            UpdateContainer();
        }

        public View? Content
        {
            get => (View?)GetValue(ContentProperty);
            set => SetValue(ContentProperty, value);
        }

        public string Hint
        {
            get => (string)GetValue(HintProperty);
            set => SetValue(HintProperty, value);
        }

        public Color Stroke
        {
            get => (Color)GetValue(StrokeProperty);
            set => SetValue(StrokeProperty, value);
        }

        public ContainerType ContainerType
        {
            get => (ContainerType)GetValue(ContainerTypeProperty);
            set => SetValue(ContainerTypeProperty, value);
        }

        void OnContentChanged(View? oldContent, View? newContent)
        {
            if (oldContent != null)
            {
                Remove(oldContent);
            }
            if (newContent != null)
            {
                this.Add(newContent, 0, 1);
            }
        }

        void UpdateContainer()
        {
            var filled = ContainerType == ContainerType.Filled;
            // The filled background is a fixed light grey; the vendor's control takes it from a
            // ContainerBackground property, which this stub does not have.
            BackgroundColor = filled ? Color.FromArgb("#F0F0F0") : Colors.Transparent;
            line.IsVisible = filled;
            line.Color = Stroke;
            hintLabel.TextColor = Stroke;
        }
    }
}
