/*
 * Builds, in code, a cell template that shows one bound text value centered in a single-cell grid.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace VelbeDex.Views.Programacion;

public partial class frmProgramacion : ContentPage
{
    internal static DataTemplate CreateAncladaTemplate()
    {
        // The lambda runs once for each item the template realizes, so every item gets its own
        // grid and label.
        return new DataTemplate(() =>
        {
            var grid = new Grid
            {
                ColumnDefinitions = { new ColumnDefinition { Width = GridLength.Auto } },
                RowDefinitions = { new RowDefinition { Height = GridLength.Auto } }
            };

            var anclada = new Label
            {
                StyleId = "anclada",
                TextColor = Colors.Black,
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                HorizontalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center
            };
            // The path resolves against each item's BindingContext; if that object has no such
            // property, the text stays empty.
            anclada.SetBinding(Label.TextProperty, "mat_anclada");

            // With one auto-sized row and column, cell 0,0 is the grid's only cell.
            Grid.SetColumn(anclada, 0);
            Grid.SetRow(anclada, 0);
            grid.Children.Add(anclada);

            return grid;
        });
    }
}
